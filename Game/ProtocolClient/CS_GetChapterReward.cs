using VALBEZA;

namespace ProtocolClient 
{
	public class CS_GetChapterReward:IWriteMessage
	{
		public int chapterId;//<br> * from field
		public short index;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_GetChapterReward()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// The body is chapterId, then index as a short. Keep this order.
			buffer.WriteInt(this.chapterId);
			buffer.WriteShort(this.index);
		}
		public short getProtocol()
		{
			return 404;
		}
	}
}
