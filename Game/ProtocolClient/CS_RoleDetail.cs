/*
 * Request with an empty body, so only protocol number 287 goes on the wire.
 */
using VALBEZA;

namespace ProtocolClient 
{
	public class CS_RoleDetail:IWriteMessage
	{
		
		/** 
	 * Constructor
	 */ 
		public CS_RoleDetail()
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
			return 287;
		}
	}
}
