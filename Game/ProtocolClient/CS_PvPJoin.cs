/*
 * Request with an empty body, so only protocol number 308 goes on the wire.
 */
using VALBEZA;

namespace ProtocolClient 
{
	public class CS_PvPJoin:IWriteMessage
	{
		
		/** 
	 * Constructor
	 */ 
		public CS_PvPJoin()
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
			return 308;
		}
	}
}
