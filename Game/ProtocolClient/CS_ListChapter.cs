/*
 * Request with an empty body, so only protocol number 311 goes on the wire.
 */
using VALBEZA;

namespace ProtocolClient 
{
	public class CS_ListChapter:IWriteMessage
	{
		
		/** 
	 * Constructor
	 */ 
		public CS_ListChapter()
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
			return 311;
		}
	}
}
