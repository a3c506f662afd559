/*
 * Decodes a mission-list message: two sbytes, a long finishTime, two ints, then two short-counted
 * arrays read one after the other. No flag makes any part optional, so every field is always read.
 */
namespace ProtocolClient
{
    public class SC_RewardMissionList: IReadMessage
    {
		public sbyte type;
		public sbyte result;
		public long finishTime;
		public int freshCount;
		public int allCount;
		public VALBEZA.MissionReward[] RewardMissionList;
		public VALBEZA.RewardItem[] RewardItemList;
		public SC_RewardMissionList(VALBEZA.OutStream buffer)
		{
type=buffer.ReadSByte();
result=buffer.ReadSByte();
finishTime=buffer.ReadLong();
freshCount=buffer.ReadInt();
allCount=buffer.ReadInt();
// MissionReward entries take five ReadInt calls each; the RewardItemList count is read only after
// all of them.
short size_RewardMissionList=buffer.ReadShort();
RewardMissionList=new VALBEZA.MissionReward[size_RewardMissionList];
for(short i_RewardMissionList=0;i_RewardMissionList<size_RewardMissionList;i_RewardMissionList++)
{
RewardMissionList[i_RewardMissionList]=new VALBEZA.MissionReward();
RewardMissionList[i_RewardMissionList].index=buffer.ReadInt();
RewardMissionList[i_RewardMissionList].type=buffer.ReadInt();
RewardMissionList[i_RewardMissionList].taskId=buffer.ReadInt();
RewardMissionList[i_RewardMissionList].needCount=buffer.ReadInt();
RewardMissionList[i_RewardMissionList].havaCount=buffer.ReadInt();
}
// RewardItem entries read four ints each: index, type, rewardId and rewardCount. With both counts
// 0, nothing follows the two count reads.
short size_RewardItemList=buffer.ReadShort();
RewardItemList=new VALBEZA.RewardItem[size_RewardItemList];
for(short i_RewardItemList=0;i_RewardItemList<size_RewardItemList;i_RewardItemList++)
{
RewardItemList[i_RewardItemList]=new VALBEZA.RewardItem();
RewardItemList[i_RewardItemList].index=buffer.ReadInt();
RewardItemList[i_RewardItemList].type=buffer.ReadInt();
RewardItemList[i_RewardItemList].rewardId=buffer.ReadInt();
RewardItemList[i_RewardItemList].rewardCount=buffer.ReadInt();
}
}    
    }
} 
