using VALBEZA;

namespace ProtocolClient 
{
	public class CS_QuickNewAccount:IWriteMessage
	{
		public string account;//<br> * from field
		public string password;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_QuickNewAccount()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// account, then password, both strings. The order must match the reader.
			buffer.WriteString(this.account);
			buffer.WriteString(this.password);
		}
		public short getProtocol()
		{
			return 258;
		}
	}
}
