using VALBEZA;

namespace ProtocolClient 
{
	public class CS_Login:IWriteMessage
	{
		public string username;//<br> * from field Account name of user
		public string password;//<br> * from field Login password of user
		public string version;//<br> * from field
		public string useInfoId;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_Login()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// Four strings in fixed order: username, password, version, useInfoId. Changing the
			// order breaks login parsing.
			buffer.WriteString(this.username);
			buffer.WriteString(this.password);
			buffer.WriteString(this.version);
			buffer.WriteString(this.useInfoId);
		}
		public short getProtocol()
		{
			return 3075;
		}
	}
}
