using VALBEZA;

namespace ProtocolClient 
{
	public class CS_XiaoMiLogin:IWriteMessage
	{
		public string userId;//<br> * from field
		public string sessionId;//<br> * from field
		public string useInfoId;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_XiaoMiLogin()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// Three strings in order: userId, sessionId, useInfoId. There is no role or type
			// field.
			buffer.WriteString(this.userId);
			buffer.WriteString(this.sessionId);
			buffer.WriteString(this.useInfoId);
		}
		public short getProtocol()
		{
			return 3079;
		}
	}
}
