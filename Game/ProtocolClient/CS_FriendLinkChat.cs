using VALBEZA;

namespace ProtocolClient 
{
	/// <summary>
	/// Writes targetId, then contentClient. Swapping them breaks the reader.
	/// </summary>
	public class CS_FriendLinkChat:IWriteMessage
	{
		public int targetId;//<br> * from field
		public string contentClient;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_FriendLinkChat()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			buffer.WriteInt(this.targetId);
			buffer.WriteString(this.contentClient);
		}
		public short getProtocol()
		{
			return 481;
		}
	}
}
