/*
 * Serializes protocol 432 as a type sbyte, an optional union block, then targetid; the block is a
 * 1 byte followed by seven UnionInfoCS fields in this fixed order.
 */
using VALBEZA;

namespace ProtocolClient 
{
	public class CS_UnionFunction:IWriteMessage
	{
		public sbyte type;//<br> * from field
		public UnionInfoCS unionInfoCS;//<br> * from field
		public int targetid;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_UnionFunction()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			buffer.WriteSByte(this.type);
			// A null unionInfoCS writes just a 0 byte, so targetid follows at once and a reader
			// must check this flag first.
			if (null != this.unionInfoCS)
			{
				buffer.WriteSByte(1);
				buffer.WriteString(this.unionInfoCS.unionname);
				buffer.WriteInt(this.unionInfoCS.uniontype);
				buffer.WriteInt(this.unionInfoCS.iconid);
				buffer.WriteString(this.unionInfoCS.title);
				buffer.WriteInt(this.unionInfoCS.limitpoints);
				buffer.WriteInt(this.unionInfoCS.limitposition);
				buffer.WriteInt(this.unionInfoCS.limitperson);
			}
			else
			{
				buffer.WriteSByte(0);
			}
			buffer.WriteInt(this.targetid);
		}
		public short getProtocol()
		{
			return 432;
		}
	}
}
