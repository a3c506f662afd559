/*
 * Request with an empty body, so only protocol number 392 goes on the wire.
 */
using VALBEZA;

namespace ProtocolClient 
{
	public class CS_GetGuideStep:IWriteMessage
	{
		
		/** 
	 * Constructor
	 */ 
		public CS_GetGuideStep()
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
			return 392;
		}
	}
}
