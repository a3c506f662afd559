using VALBEZA;

namespace ProtocolClient 
{
	public class CS_SDKLogin:IWriteMessage
	{
		public sbyte type;//<br> * from field
		public string sid;//<br> * from field
		public string useInfoId;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_SDKLogin()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// A type byte leads, then sid and useInfoId. CS_UCLogin has no leading byte.
			buffer.WriteSByte(this.type);
			buffer.WriteString(this.sid);
			buffer.WriteString(this.useInfoId);
		}
		public short getProtocol()
		{
			return 492;
		}
	}
}
