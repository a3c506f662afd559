using VALBEZA;

namespace ProtocolClient 
{
	public class CS_QuickLogin:IWriteMessage
	{
		public string deviceId;//<br> * from field
		public string useInfoId;//<br> * from field
		public int role;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_QuickLogin()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// Two strings, then role as an int. CS_WXLogin uses the same layout.
			buffer.WriteString(this.deviceId);
			buffer.WriteString(this.useInfoId);
			buffer.WriteInt(this.role);
		}
		public short getProtocol()
		{
			return 3077;
		}
	}
}
