using VALBEZA;

namespace ProtocolClient 
{
	public class CS_SESSION_HB:IWriteMessage
	{
		public long time;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_SESSION_HB()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// time is written as a long and is the only field.
			buffer.WriteLong(this.time);
		}
		public short getProtocol()
		{
			return 230;
		}
	}
}
