/*
 * Empty-body request whose Message frame carries only protocol number 437.
 */
using VALBEZA;

namespace ProtocolClient 
{
	public class CS_PvPMatchReconnect:IWriteMessage
	{
		public CS_PvPMatchReconnect()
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
			return 437;
		}
	}
}
