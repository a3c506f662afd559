/*
 * Decodes a result code and an optional Reward block with the same layout as in SC_ApplyKey. That
 * block holds sliver, exp, a counted Item list, a counted EquipDetail list whose entries each
 * carry an optional properties block, and then gold. It is read only when the presence flag equals
 * 1; otherwise reward stays null. Reads follow wire order, so any change must keep the sequence
 * identical to the sender's.
 */
namespace ProtocolClient
{
    public class SC_DayTaskGetPrize : IReadMessage
    {    
        public sbyte result;
        public VALBEZA.Reward reward;
        public SC_DayTaskGetPrize(VALBEZA.OutStream buffer)
        {
             result = buffer.ReadSByte();      
             //是否发送数据
             sbyte dataFlag = buffer.ReadSByte();
             if (dataFlag == 1) {
                 //发放奖励
                 this.reward = new VALBEZA.Reward();
                 this.reward.sliver = buffer.ReadInt();		
                 this.reward.exp = buffer.ReadInt();		
                 // The item count is 16-bit. A count of 0 gives an empty items array, and the next
                 // read is the equip count.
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
                 // The equip count is read only after every item record has been consumed. A
                 // misread item shifts this count.
                 short equipCount = buffer.ReadShort();		
                 this.reward.equips = new VALBEZA.EquipDetail[equipCount];
                 for(short i=0;i<equipCount;i++){
                 	this.reward.equips[i] = new VALBEZA.EquipDetail();
                 	this.reward.equips[i].pId = buffer.ReadString();		
                 	this.reward.equips[i].itemId = buffer.ReadInt();		
                 	this.reward.equips[i].strengthenTimes = buffer.ReadShort();		
                 	//是否有数据
                 	sbyte equipFlag = buffer.ReadSByte();
                 	// When an equip's flag is not 1, its properties stay null and the next bytes
                 	// read are that equip's sell values.
                 	if (equipFlag == 1) {
                 	    this.reward.equips[i].properties = new VALBEZA.EquipmentProperties();
                 	    this.reward.equips[i].properties.atk = buffer.ReadDouble();		
                 	    this.reward.equips[i].properties.hp = buffer.ReadDouble();		
                 	    this.reward.equips[i].properties.doubleAtk = buffer.ReadDouble();		
                 	    this.reward.equips[i].properties.luckly = buffer.ReadDouble();		
                 	    this.reward.equips[i].properties.morale = buffer.ReadDouble();		
                 	}
                 	// sellGold and sellSliver are read for every equip, whether or not its
                 	// properties were present.
                 	this.reward.equips[i].sellGold = buffer.ReadInt();			
                 	this.reward.equips[i].sellSliver = buffer.ReadInt();			
                 }
                 // gold is the last field of the reward and of the message.
                 this.reward.gold = buffer.ReadInt();		
             }
        }
    }
}
