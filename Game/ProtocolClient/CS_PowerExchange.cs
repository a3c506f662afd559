/*
 * Request with an empty body, so only protocol number 344 goes on the wire.
 */
using VALBEZA;

namespace ProtocolClient 
{
	public class CS_PowerExchange:IWriteMessage
	{
		
		/** 
	 * Constructor
	 */ 
		public CS_PowerExchange()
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
			return 344;
		}
	}
}
