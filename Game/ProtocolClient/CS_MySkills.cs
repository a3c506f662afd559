/*
 * Request with an empty body, so only protocol number 366 goes on the wire.
 */
using VALBEZA;

namespace ProtocolClient 
{
	public class CS_MySkills:IWriteMessage
	{
		
		/** 
	 * Constructor
	 */ 
		public CS_MySkills()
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
			return 366;
		}
	}
}
