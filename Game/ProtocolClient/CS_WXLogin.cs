using VALBEZA;

namespace ProtocolClient 
{
	public class CS_WXLogin:IWriteMessage
	{
		public string sid;//<br> * from field
		public string useInfoId;//<br> * from field
		public int role;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_WXLogin()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// Same layout as CS_QuickLogin: two strings, then role as an int.
			buffer.WriteString(this.sid);
			buffer.WriteString(this.useInfoId);
			buffer.WriteInt(this.role);
		}
		public short getProtocol()
		{
			return 3083;
		}
	}
}
