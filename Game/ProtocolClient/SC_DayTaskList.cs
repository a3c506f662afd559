/*
 * Decodes the daily task list: an int result, a counted array of DayTaskLimit entries, then score,
 * remain and scoreRewardStatus. Each entry can carry an optional Reward, and each equip in that
 * reward can carry optional properties, which gives three levels of flag-gated reads. The trailing
 * score fields come after every entry, so a single misread inside any entry shifts them as well.
 */
namespace ProtocolClient
{
    public class SC_DayTaskList : IReadMessage
    {    
        /// <summary>
        /// result is an int here, unlike the sbyte result in most other replies, so it must be read
        /// with ReadInt.
        /// </summary>
        public int result;
        public VALBEZA.DayTaskLimit[] dayTaskIdList;
        public int score;
        public sbyte remain;
        public sbyte scoreRewardStatus;
        public SC_DayTaskList(VALBEZA.OutStream buffer)
        {
			this.result = buffer.ReadInt();		
            // The task count is read first. Zero yields an empty array, and the reader moves
            // straight on to score.
            short dayTaskIdListCount = buffer.ReadShort();
            this.dayTaskIdList = new VALBEZA.DayTaskLimit[dayTaskIdListCount];
            for(short i=0;i<dayTaskIdListCount;i++){
				this.dayTaskIdList[i] = new VALBEZA.DayTaskLimit();
				this.dayTaskIdList[i].taskId = buffer.ReadInt();		
				this.dayTaskIdList[i].curValue = buffer.ReadInt();		
				this.dayTaskIdList[i].compValue = buffer.ReadInt();		
				this.dayTaskIdList[i].type = buffer.ReadSByte();		
				this.dayTaskIdList[i].status = buffer.ReadSByte();		
                //是否有数据
                sbyte dataFlag = buffer.ReadSByte();
                // Only a flag of 1 builds this task's reward. Otherwise reward stays null and the
                // next entry's taskId is read at once.
                if (dataFlag == 1) {
                	this.dayTaskIdList[i].reward = new VALBEZA.Reward();
                	this.dayTaskIdList[i].reward.sliver = buffer.ReadInt();		
                	this.dayTaskIdList[i].reward.exp = buffer.ReadInt();		
                	short itemCount = buffer.ReadShort();		
                	this.dayTaskIdList[i].reward.items = new VALBEZA.Item[itemCount];
                	// The inner loops use j, so the outer index i keeps pointing at the current
                	// task while its items and equips are filled.
                	for(short j=0;j<itemCount;j++){
                		this.dayTaskIdList[i].reward.items[j] = new VALBEZA.Item();
                		this.dayTaskIdList[i].reward.items[j].itemId = buffer.ReadInt();		
                		this.dayTaskIdList[i].reward.items[j].count = buffer.ReadInt();		
                		this.dayTaskIdList[i].reward.items[j].itemType = buffer.ReadInt();		
                		this.dayTaskIdList[i].reward.items[j].skillid = buffer.ReadInt();		
                		this.dayTaskIdList[i].reward.items[j].level = buffer.ReadInt();		
                	}
                	short equipCount = buffer.ReadShort();		
                	this.dayTaskIdList[i].reward.equips = new VALBEZA.EquipDetail[equipCount];
                	for(short j=0;j<equipCount;j++){
                		this.dayTaskIdList[i].reward.equips[j] = new VALBEZA.EquipDetail();
                		this.dayTaskIdList[i].reward.equips[j].pId = buffer.ReadString();		
                		this.dayTaskIdList[i].reward.equips[j].itemId = buffer.ReadInt();		
                		this.dayTaskIdList[i].reward.equips[j].strengthenTimes = buffer.ReadShort();		
                		//是否有数据
                		sbyte equipFlag = buffer.ReadSByte();
                		// Equip properties are optional for each equip. sellGold and sellSliver
                		// follow whether or not the properties were present.
                		if (equipFlag == 1) {
                		    this.dayTaskIdList[i].reward.equips[j].properties = new VALBEZA.EquipmentProperties();
                		    this.dayTaskIdList[i].reward.equips[j].properties.atk = buffer.ReadDouble();		
                		    this.dayTaskIdList[i].reward.equips[j].properties.hp = buffer.ReadDouble();		
                		    this.dayTaskIdList[i].reward.equips[j].properties.doubleAtk = buffer.ReadDouble();		
                		    this.dayTaskIdList[i].reward.equips[j].properties.luckly = buffer.ReadDouble();		
                		    this.dayTaskIdList[i].reward.equips[j].properties.morale = buffer.ReadDouble();		
                		}
                		this.dayTaskIdList[i].reward.equips[j].sellGold = buffer.ReadInt();		
                		this.dayTaskIdList[i].reward.equips[j].sellSliver = buffer.ReadInt();		
                	}
                	// gold closes each reward block and must be read before moving on to the next
                	// task.
                	this.dayTaskIdList[i].reward.gold = buffer.ReadInt();		
                }
            }
		    // These three fields come once, after the whole task array, not once per entry.
		    this.score = buffer.ReadInt();
		    this.remain = buffer.ReadSByte();
		    this.scoreRewardStatus = buffer.ReadSByte();
        }
    }
}
