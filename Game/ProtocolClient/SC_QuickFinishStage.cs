/*
 * Decodes a quick-finish result: a result sbyte, a stageId, then a short-counted list of entries.
 * Each entry has its own index and result and an optional Reward. The Reward is read with the same
 * steps as in the match-end message: sliver and exp, counted items, counted equipment with
 * optional properties, and gold last.
 */
namespace ProtocolClient
{
    public class SC_QuickFinishStage: IReadMessage
    {
		public sbyte result;
		public int stageId;
		public VALBEZA.QuickFinishStage[] list;
		public SC_QuickFinishStage(VALBEZA.OutStream buffer)
		{
result=buffer.ReadSByte();
stageId=buffer.ReadInt();
// The list length is a short, so it holds at most 32767 entries; zero leaves an empty array and no
// further reads.
short size_list=buffer.ReadShort();
list=new VALBEZA.QuickFinishStage[size_list];
for(short i_list=0;i_list<size_list;i_list++)
{
list[i_list]=new VALBEZA.QuickFinishStage();
list[i_list].index=buffer.ReadSByte();
list[i_list].result=buffer.ReadSByte();
// Per entry, a flag other than 1 leaves reward null, and the next read is the following entry's
// index.
sbyte select_reward=buffer.ReadSByte();
if(select_reward==1)
{
list[i_list].reward=new VALBEZA.Reward();
list[i_list].reward.sliver=buffer.ReadInt();
list[i_list].reward.exp=buffer.ReadInt();
short size_items=buffer.ReadShort();
list[i_list].reward.items=new VALBEZA.Item[size_items];
for(short i_items=0;i_items<size_items;i_items++)
{
list[i_list].reward.items[i_items]=new VALBEZA.Item();
list[i_list].reward.items[i_items].itemId=buffer.ReadInt();
list[i_list].reward.items[i_items].count=buffer.ReadInt();
list[i_list].reward.items[i_items].itemType=buffer.ReadInt();
list[i_list].reward.items[i_items].skillid=buffer.ReadInt();
list[i_list].reward.items[i_items].level=buffer.ReadInt();
}
short size_equips=buffer.ReadShort();
list[i_list].reward.equips=new VALBEZA.EquipDetail[size_equips];
for(short i_equips=0;i_equips<size_equips;i_equips++)
{
list[i_list].reward.equips[i_equips]=new VALBEZA.EquipDetail();
list[i_list].reward.equips[i_equips].pId=buffer.ReadString();
list[i_list].reward.equips[i_equips].itemId=buffer.ReadInt();
list[i_list].reward.equips[i_equips].strengthenTimes=buffer.ReadShort();
sbyte select_properties=buffer.ReadSByte();
if(select_properties==1)
{
list[i_list].reward.equips[i_equips].properties=new VALBEZA.EquipmentProperties();
list[i_list].reward.equips[i_equips].properties.atk=buffer.ReadDouble();
list[i_list].reward.equips[i_equips].properties.hp=buffer.ReadDouble();
list[i_list].reward.equips[i_equips].properties.doubleAtk=buffer.ReadDouble();
list[i_list].reward.equips[i_equips].properties.luckly=buffer.ReadDouble();
list[i_list].reward.equips[i_equips].properties.morale=buffer.ReadDouble();
}
list[i_list].reward.equips[i_equips].sellGold=buffer.ReadInt();
list[i_list].reward.equips[i_equips].sellSliver=buffer.ReadInt();
}
// gold comes after both lists, so it is read only once items and equips have been fully consumed.
list[i_list].reward.gold=buffer.ReadInt();
}
}
}    
    }
} 
