using VALBEZA;

namespace ProtocolClient 
{
	public class CS_RewardList:IWriteMessage
	{
		public int chapterID;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_RewardList()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// chapterID is the only int written for protocol 402.
			buffer.WriteInt(this.chapterID);
		}
		public short getProtocol()
		{
			return 402;
		}
	}
}
