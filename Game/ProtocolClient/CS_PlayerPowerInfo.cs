using VALBEZA;

namespace ProtocolClient 
{
	public class CS_PlayerPowerInfo:IWriteMessage
	{
		public int playerid;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_PlayerPowerInfo()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// One int, playerid, makes up the whole body.
			buffer.WriteInt(this.playerid);
		}
		public short getProtocol()
		{
			return 408;
		}
	}
}
