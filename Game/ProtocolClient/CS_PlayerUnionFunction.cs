using VALBEZA;

namespace ProtocolClient 
{
	public class CS_PlayerUnionFunction:IWriteMessage
	{
		public sbyte type;//<br> * from field
		public int targetid;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_PlayerUnionFunction()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// Same type-then-id layout as CS_FriendLinkList, but under protocol 428.
			buffer.WriteSByte(this.type);
			buffer.WriteInt(this.targetid);
		}
		public short getProtocol()
		{
			return 428;
		}
	}
}
