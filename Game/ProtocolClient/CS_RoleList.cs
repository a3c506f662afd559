/*
 * Request with an empty body, so only protocol number 260 goes on the wire.
 */
using VALBEZA;

namespace ProtocolClient 
{
	public class CS_RoleList:IWriteMessage
	{
		
		/** 
	 * Constructor
	 */ 
		public CS_RoleList()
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
			return 260;
		}
	}
}
