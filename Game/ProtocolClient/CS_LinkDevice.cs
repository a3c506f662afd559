using VALBEZA;

namespace ProtocolClient 
{
	public class CS_LinkDevice:IWriteMessage
	{
		public sbyte type;//<br> * from field
		public string nickName;//<br> * from field
		public string originId;//<br> * from field
		public string iconId;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_LinkDevice()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// One type byte, then nickName, originId and iconId as strings. Here iconId is text,
			// unlike in CS_ModifyIconId.
			buffer.WriteSByte(this.type);
			buffer.WriteString(this.nickName);
			buffer.WriteString(this.originId);
			buffer.WriteString(this.iconId);
		}
		public short getProtocol()
		{
			return 461;
		}
	}
}
