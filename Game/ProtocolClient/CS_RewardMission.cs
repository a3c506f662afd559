using VALBEZA;

namespace ProtocolClient 
{
	public class CS_RewardMission:IWriteMessage
	{
		public int type;//<br> * from field
		public int rewardindex;//<br> * from field
		public int missionindex;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_RewardMission()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// Three ints in fixed order: type, rewardindex, missionindex. Swapping the two indices
			// mismatches the reader without any error.
			buffer.WriteInt(this.type);
			buffer.WriteInt(this.rewardindex);
			buffer.WriteInt(this.missionindex);
		}
		public short getProtocol()
		{
			return 508;
		}
	}
}
