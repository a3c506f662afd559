using VALBEZA;

namespace ProtocolClient 
{
	/// <summary>
	/// Sends type, then targetId, in that order, under protocol 479.
	/// </summary>
	public class CS_FriendLinkList:IWriteMessage
	{
		public sbyte type;//<br> * from field
		public int targetId;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_FriendLinkList()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			buffer.WriteSByte(this.type);
			buffer.WriteInt(this.targetId);
		}
		public short getProtocol()
		{
			return 479;
		}
	}
}
