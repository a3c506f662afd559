/*
 * Request with an empty body, so only protocol number 440 goes on the wire.
 */
using VALBEZA;

namespace ProtocolClient 
{
	public class CS_NotifyList:IWriteMessage
	{
		
		/** 
	 * Constructor
	 */ 
		public CS_NotifyList()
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
			return 440;
		}
	}
}
