/*
 * Request with an empty body, so only protocol number 424 goes on the wire.
 */
using VALBEZA;

namespace ProtocolClient 
{
	public class CS_VipInfo:IWriteMessage
	{
		
		/** 
	 * Constructor
	 */ 
		public CS_VipInfo()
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
			return 424;
		}
	}
}
