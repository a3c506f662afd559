using VALBEZA;

namespace ProtocolClient 
{
	public class CS_PlayerDetailInfo:IWriteMessage
	{
		public int playerid;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_PlayerDetailInfo()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// Same one-int layout as CS_PlayerDetail, under protocol 412.
			buffer.WriteInt(this.playerid);
		}
		public short getProtocol()
		{
			return 412;
		}
	}
}
