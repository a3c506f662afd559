/*
 * Decodes one message from a VALBEZA.OutStream into public fields, reading every value in a fixed
 * order inside the constructor. Optional parts (self, target, reward and each equipment's
 * properties) are preceded by an sbyte flag. Only a flag of 1 builds the object and reads its
 * fields; any other value leaves it null. Lists are preceded by a short count. Nothing marks field
 * boundaries, so the reads must follow the sender's layout exactly.
 */
namespace ProtocolClient
{
    public class SC_PvPMatchEnd: IReadMessage
    {
		public sbyte result;
		public VALBEZA.PlayerPoint self;
		public VALBEZA.PlayerPoint target;
		public VALBEZA.Reward reward;
		public int winTimesToday;
		public int star;
		public sbyte pvpUnpunishCount;
		public sbyte doublePoint;
		public sbyte alwaysWin;
		public int rewordCount;
		public int pvpTopPoint;
		public SC_PvPMatchEnd(VALBEZA.OutStream buffer)
		{
result=buffer.ReadSByte();
// self and target share the PlayerPoint layout of three ints, read as playerId, point and add.
sbyte select_self=buffer.ReadSByte();
if(select_self==1)
{
self=new VALBEZA.PlayerPoint();
self.playerId=buffer.ReadInt();
self.point=buffer.ReadInt();
self.add=buffer.ReadInt();
}
sbyte select_target=buffer.ReadSByte();
if(select_target==1)
{
target=new VALBEZA.PlayerPoint();
target.playerId=buffer.ReadInt();
target.point=buffer.ReadInt();
target.add=buffer.ReadInt();
}
sbyte select_reward=buffer.ReadSByte();
if(select_reward==1)
{
reward=new VALBEZA.Reward();
reward.sliver=buffer.ReadInt();
reward.exp=buffer.ReadInt();
// A count of 0 gives an empty items array; each item then consumes five ReadInt calls.
short size_items=buffer.ReadShort();
reward.items=new VALBEZA.Item[size_items];
for(short i_items=0;i_items<size_items;i_items++)
{
reward.items[i_items]=new VALBEZA.Item();
reward.items[i_items].itemId=buffer.ReadInt();
reward.items[i_items].count=buffer.ReadInt();
reward.items[i_items].itemType=buffer.ReadInt();
reward.items[i_items].skillid=buffer.ReadInt();
reward.items[i_items].level=buffer.ReadInt();
}
short size_equips=buffer.ReadShort();
reward.equips=new VALBEZA.EquipDetail[size_equips];
for(short i_equips=0;i_equips<size_equips;i_equips++)
{
reward.equips[i_equips]=new VALBEZA.EquipDetail();
reward.equips[i_equips].pId=buffer.ReadString();
reward.equips[i_equips].itemId=buffer.ReadInt();
reward.equips[i_equips].strengthenTimes=buffer.ReadShort();
// Properties are optional per equipment; when this flag is not 1, the next read is sellGold.
sbyte select_properties=buffer.ReadSByte();
if(select_properties==1)
{
reward.equips[i_equips].properties=new VALBEZA.EquipmentProperties();
reward.equips[i_equips].properties.atk=buffer.ReadDouble();
reward.equips[i_equips].properties.hp=buffer.ReadDouble();
reward.equips[i_equips].properties.doubleAtk=buffer.ReadDouble();
reward.equips[i_equips].properties.luckly=buffer.ReadDouble();
reward.equips[i_equips].properties.morale=buffer.ReadDouble();
}
reward.equips[i_equips].sellGold=buffer.ReadInt();
reward.equips[i_equips].sellSliver=buffer.ReadInt();
}
reward.gold=buffer.ReadInt();
}
// These trailing fields are read whether or not reward was present, so with select_reward 0 the
// read after that flag is winTimesToday.
winTimesToday=buffer.ReadInt();
star=buffer.ReadInt();
pvpUnpunishCount=buffer.ReadSByte();
doublePoint=buffer.ReadSByte();
alwaysWin=buffer.ReadSByte();
rewordCount=buffer.ReadInt();
pvpTopPoint=buffer.ReadInt();
}    
    }
} 
