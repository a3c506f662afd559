using VALBEZA;

namespace ProtocolClient 
{
	public class CS_RewardMissionList:IWriteMessage
	{
		public int type;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_RewardMissionList()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// type is an int here, matching the first field of CS_RewardMission.
			buffer.WriteInt(this.type);
		}
		public short getProtocol()
		{
			return 510;
		}
	}
}
