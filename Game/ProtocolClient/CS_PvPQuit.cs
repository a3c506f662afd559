/*
 * Request with an empty body, so only protocol number 416 goes on the wire.
 */
using VALBEZA;

namespace ProtocolClient 
{
	public class CS_PvPQuit:IWriteMessage
	{
		
		/** 
	 * Constructor
	 */ 
		public CS_PvPQuit()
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
			return 416;
		}
	}
}
