using VALBEZA;

namespace ProtocolClient 
{
	public class CS_GetInviteFriendReward:IWriteMessage
	{
		public sbyte type;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_GetInviteFriendReward()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// Only the type byte is sent, under protocol 465.
			buffer.WriteSByte(this.type);
		}
		public short getProtocol()
		{
			return 465;
		}
	}
}
