/*
 * Request with an empty body, so only protocol number 414 goes on the wire.
 */
using VALBEZA;

namespace ProtocolClient 
{
	public class CS_GameQuit:IWriteMessage
	{
		
		/** 
	 * Constructor
	 */ 
		public CS_GameQuit()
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
			return 414;
		}
	}
}
