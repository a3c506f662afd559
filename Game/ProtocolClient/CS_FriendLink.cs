using VALBEZA;

namespace ProtocolClient 
{
	/// <summary>
	/// Friend link request. Fields go out in declaration order, and the reader depends on it.
	/// </summary>
	public class CS_FriendLink:IWriteMessage
	{
		public sbyte type;//<br> * from field
		public int targetId;//<br> * from field
		public string targetName;//<br> * from field
		public int[] targetIdList;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_FriendLink()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			buffer.WriteSByte(this.type);
			buffer.WriteInt(this.targetId);
			buffer.WriteString(this.targetName);
			// A null list goes out as count zero. Lengths past short range wrap.
			int targetIdListLen = this.targetIdList != null ? this.targetIdList.Length : 0;
			buffer.WriteShort((short)targetIdListLen);
			for (short i = 0; i < targetIdListLen; i++)
			{
				buffer.WriteInt(this.targetIdList[i]);
			}
		}
		public short getProtocol()
		{
			return 476;
		}
	}
}
