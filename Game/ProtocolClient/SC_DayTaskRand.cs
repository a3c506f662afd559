/*
 * Decodes a result code and one optional DayTaskLimit, read with the same layout as each entry of
 * SC_DayTaskList. Two flags gate the data. The outer flag decides whether a task follows at all,
 * and the inner flag decides whether that task has a Reward. Each equip inside the reward has a
 * third flag for its properties. Any flag other than 1 leaves the matching object null and skips
 * its bytes entirely.
 */
namespace ProtocolClient
{
    public class SC_DayTaskRand : IReadMessage
    {    
        public sbyte result;
        public VALBEZA.DayTaskLimit task;
        public SC_DayTaskRand(VALBEZA.OutStream buffer)
        {
             result = buffer.ReadSByte();      
             //是否发送数据
             sbyte dataFlag = buffer.ReadSByte();
             // Unless this flag is 1, task stays null and nothing more is read.
             if (dataFlag == 1) {
                 this.task = new VALBEZA.DayTaskLimit();
                 this.task.taskId = buffer.ReadInt();		
                 this.task.curValue = buffer.ReadInt();		
                 this.task.compValue = buffer.ReadInt();		
                 this.task.type = buffer.ReadSByte();		
                 this.task.status = buffer.ReadSByte();		
                 //是否有数据
                 sbyte rewardFlag = buffer.ReadSByte();
                 // A task can be present without a reward. In that case task.reward is null, while
                 // taskId through status are still filled.
                 if (rewardFlag == 1) {
                 	this.task.reward = new VALBEZA.Reward();
                 	this.task.reward.sliver = buffer.ReadInt();		
                 	this.task.reward.exp = buffer.ReadInt();		
                 	// Zero counts give empty items and equips arrays, so code that reads a present
                 	// reward can iterate them without null checks.
                 	short itemCount = buffer.ReadShort();		
                 	this.task.reward.items = new VALBEZA.Item[itemCount];
                 	for(short i=0;i<itemCount;i++){
                 		this.task.reward.items[i] = new VALBEZA.Item();
                 		this.task.reward.items[i].itemId = buffer.ReadInt();		
                 		this.task.reward.items[i].count = buffer.ReadInt();		
                 		this.task.reward.items[i].itemType = buffer.ReadInt();		
                 		this.task.reward.items[i].skillid = buffer.ReadInt();		
                 		this.task.reward.items[i].level = buffer.ReadInt();		
                 	}
                 	short equipCount = buffer.ReadShort();		
                 	this.task.reward.equips = new VALBEZA.EquipDetail[equipCount];
                 	for(short i=0;i<equipCount;i++){
                 		this.task.reward.equips[i] = new VALBEZA.EquipDetail();
                 		this.task.reward.equips[i].pId = buffer.ReadString();		
                 		this.task.reward.equips[i].itemId = buffer.ReadInt();		
                 		this.task.reward.equips[i].strengthenTimes = buffer.ReadShort();		
                 		//是否有数据
                 		sbyte equipFlag = buffer.ReadSByte();
                 		// properties is built only when this equip's flag is 1; the sell values
                 		// that follow are read either way.
                 		if (equipFlag == 1) {
                 		    this.task.reward.equips[i].properties = new VALBEZA.EquipmentProperties();
                 		    this.task.reward.equips[i].properties.atk = buffer.ReadDouble();		
                 		    this.task.reward.equips[i].properties.hp = buffer.ReadDouble();		
                 		    this.task.reward.equips[i].properties.doubleAtk = buffer.ReadDouble();		
                 		    this.task.reward.equips[i].properties.luckly = buffer.ReadDouble();		
                 		    this.task.reward.equips[i].properties.morale = buffer.ReadDouble();		
                 		}
                 		this.task.reward.equips[i].sellGold = buffer.ReadInt();		
                 		this.task.reward.equips[i].sellSliver = buffer.ReadInt();		
                 	}
                 	// gold is the last field of the reward and of the message.
                 	this.task.reward.gold = buffer.ReadInt();		
                 }
             }
        }
    }
}
