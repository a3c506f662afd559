using VALBEZA;

namespace ProtocolClient 
{
	public class CS_InviteFriendCDK:IWriteMessage
	{
		public sbyte type;//<br> * from field
		public string key;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_InviteFriendCDK()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// The type byte comes before the key string, and the reader depends on that order.
			buffer.WriteSByte(this.type);
			buffer.WriteString(this.key);
		}
		public short getProtocol()
		{
			return 463;
		}
	}
}
