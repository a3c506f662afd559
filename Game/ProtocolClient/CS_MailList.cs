using VALBEZA;

namespace ProtocolClient 
{
	public class CS_MailList:IWriteMessage
	{
		public sbyte page;//<br> * from field Current page
		public sbyte pageSize;//<br> * from field Size of per page
		
		/** 
	 * Constructor
	 */ 
		public CS_MailList()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// page and pageSize are signed bytes, so each must stay within -128 to 127.
			buffer.WriteSByte(this.page);
			buffer.WriteSByte(this.pageSize);
		}
		public short getProtocol()
		{
			return 278;
		}
	}
}
