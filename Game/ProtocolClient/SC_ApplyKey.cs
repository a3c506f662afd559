/*
 * Decodes one server message from a VALBEZA.OutStream: a result code, then a presence flag, then
 * an optional Reward block. The constructor reads every field in wire order, with no offsets, so
 * the sequence of Read calls is the layout itself. Inserting, removing or reordering any read
 * shifts every later field. When the flag is not 1, reward stays null and nothing more is read.
 */
namespace ProtocolClient
{
    public class SC_ApplyKey : IReadMessage
    {    
        public sbyte result;
        public VALBEZA.Reward reward;
        public SC_ApplyKey(VALBEZA.OutStream buffer)
        {
             result = buffer.ReadSByte();      
             //是否发送数据
             sbyte dataFlag = buffer.ReadSByte();
             // Only the value 1 means a reward follows. A flag of 0 or any other value leaves
             // reward null, so callers must check it for null.
             if (dataFlag == 1) {
                 //发放奖励
                 this.reward = new VALBEZA.Reward();
                 this.reward.sliver = buffer.ReadInt();		
                 this.reward.exp = buffer.ReadInt();		
                 // The item and equip counts are 16-bit, so each list holds at most 32767 entries.
                 // A count of 0 gives an empty array, not null.
                 short itemCount = buffer.ReadShort();		
                 this.reward.items = new VALBEZA.Item[itemCount];
                 for(short i=0;i<itemCount;i++){
                 	this.reward.items[i] = new VALBEZA.Item();
                 	this.reward.items[i].itemId = buffer.ReadInt();		
                 	this.reward.items[i].count = buffer.ReadInt();		
                 	this.reward.items[i].itemType = buffer.ReadInt();		
                 	this.reward.items[i].skillid = buffer.ReadInt();		
                 	this.reward.items[i].level = buffer.ReadInt();		
                 }
                 short equipCount = buffer.ReadShort();		
                 this.reward.equips = new VALBEZA.EquipDetail[equipCount];
                 for(short i=0;i<equipCount;i++){
                 	this.reward.equips[i] = new VALBEZA.EquipDetail();
                 	this.reward.equips[i].pId = buffer.ReadString();		
                 	this.reward.equips[i].itemId = buffer.ReadInt();		
                 	this.reward.equips[i].strengthenTimes = buffer.ReadShort();		
                 	//是否有数据
                 	sbyte equipFlag = buffer.ReadSByte();
                 	// Each equip carries its own property flag. When that flag is not 1,
                 	// properties stays null, but sellGold and sellSliver are still read after it.
                 	if (equipFlag == 1) {
                 	    this.reward.equips[i].properties = new VALBEZA.EquipmentProperties();
                 	    this.reward.equips[i].properties.atk = buffer.ReadDouble();		
                 	    this.reward.equips[i].properties.hp = buffer.ReadDouble();		
                 	    this.reward.equips[i].properties.doubleAtk = buffer.ReadDouble();		
                 	    this.reward.equips[i].properties.luckly = buffer.ReadDouble();		
                 	    this.reward.equips[i].properties.morale = buffer.ReadDouble();		
                 	}
                 	this.reward.equips[i].sellGold = buffer.ReadInt();			
                 	this.reward.equips[i].sellSliver = buffer.ReadInt();			
                 }
                 // gold comes after both lists, so where it sits depends on every count and flag
                 // read before it.
                 this.reward.gold = buffer.ReadInt();		
             }
        }
    }
}
