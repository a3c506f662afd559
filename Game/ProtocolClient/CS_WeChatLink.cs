using VALBEZA;

namespace ProtocolClient 
{
	public class CS_WeChatLink:IWriteMessage
	{
		public sbyte type;//<br> * from field
		public int count;//<br> * from field
		public int index;//<br> * from field
		public string content;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_WeChatLink()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// A type byte, then count and index as ints, then the content string. Keep this order.
			buffer.WriteSByte(this.type);
			buffer.WriteInt(this.count);
			buffer.WriteInt(this.index);
			buffer.WriteString(this.content);
		}
		public short getProtocol()
		{
			return 483;
		}
	}
}
