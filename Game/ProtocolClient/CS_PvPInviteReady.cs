/*
 * Request whose write adds nothing, so its frame carries only protocol number 475.
 */
using VALBEZA;

namespace ProtocolClient 
{
	public class CS_PvPInviteReady:IWriteMessage
	{
		
		/** 
	 * Constructor
	 */ 
		public CS_PvPInviteReady()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
		}
		public short getProtocol()
		{
			return 475;
		}
	}
}
