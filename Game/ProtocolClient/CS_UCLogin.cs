using VALBEZA;

namespace ProtocolClient 
{
	public class CS_UCLogin:IWriteMessage
	{
		public string sid;//<br> * from field
		public string useInfoId;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_UCLogin()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// Only sid and useInfoId, with no type byte as in CS_SDKLogin.
			buffer.WriteString(this.sid);
			buffer.WriteString(this.useInfoId);
		}
		public short getProtocol()
		{
			return 3081;
		}
	}
}
