/*
 * Sends protocol 317 whose body is a single int, the chapaterId field, written by
 * InStream.WriteInt.
 */
using VALBEZA;

namespace ProtocolClient 
{
	public class CS_ListStageByChapter:IWriteMessage
	{
		public int chapaterId;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_ListStageByChapter()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			buffer.WriteInt(this.chapaterId);
		}
		public short getProtocol()
		{
			return 317;
		}
	}
}
