using VALBEZA;

namespace ProtocolClient 
{
	public class CS_UnionInfo:IWriteMessage
	{
		public sbyte type;//<br> * from field
		public int unionId;//<br> * from field
		public string unionname;//<br> * from field
		public int prelimit;//<br> * from field
		public int nextlimit;//<br> * from field
		public int limitpoints;//<br> * from field
		public int limitposition;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_UnionInfo()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// Seven fields: one type byte, then an int, a string and four ints. Order matters
			// because the reader has no field tags.
			buffer.WriteSByte(this.type);
			buffer.WriteInt(this.unionId);
			buffer.WriteString(this.unionname);
			buffer.WriteInt(this.prelimit);
			buffer.WriteInt(this.nextlimit);
			buffer.WriteInt(this.limitpoints);
			buffer.WriteInt(this.limitposition);
		}
		public short getProtocol()
		{
			return 430;
		}
	}
}
