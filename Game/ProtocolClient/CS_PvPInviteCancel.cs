/*
 * Request whose write adds nothing, so its frame carries only protocol number 470.
 */
using VALBEZA;

namespace ProtocolClient 
{
	public class CS_PvPInviteCancel:IWriteMessage
	{
		
		/** 
	 * Constructor
	 */ 
		public CS_PvPInviteCancel()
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
			return 470;
		}
	}
}
