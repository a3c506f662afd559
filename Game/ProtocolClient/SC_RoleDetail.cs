/*
 * Decodes a full role snapshot into optional blocks: avatar item sets, skill slot sets,
 * properties, power and sign details. Each block is preceded by an sbyte flag, and only 1 means
 * present. sliver and gold are read unconditionally between power and signDetail. The avatar block
 * holds three AvatarItems sets, each with four optional AvatarItem entries and a fashionId, plus
 * current and an icon list. The skill block holds three counted SkillSlot arrays plus current.
 */
namespace ProtocolClient
{
    public class SC_RoleDetail: IReadMessage
    {
		public sbyte result;
		public VALBEZA.AvatarItemsSet items;
		public VALBEZA.SkillSlotSet skillSlotSet;
		public VALBEZA.PlayerProperties properties;
		public VALBEZA.Power power;
		public long sliver;
		public long gold;
		public VALBEZA.SignDetail signDetail;
		public SC_RoleDetail(VALBEZA.OutStream buffer)
		{
result=buffer.ReadSByte();
// When this flag is not 1, items stays null and none of the three sets, current or iconList are
// read; the next read is the skill block flag.
sbyte select_items=buffer.ReadSByte();
if(select_items==1)
{
items=new VALBEZA.AvatarItemsSet();
// Each set is itself optional; with set0 absent, its four item flags and fashionId are skipped and
// the set1 flag is read next.
sbyte select_set0=buffer.ReadSByte();
if(select_set0==1)
{
items.set0=new VALBEZA.AvatarItems();
// Each of item0 to item3 has its own flag, so a set can hold any subset of the four; fashionId is
// read regardless.
sbyte select_item0=buffer.ReadSByte();
if(select_item0==1)
{
items.set0.item0=new VALBEZA.AvatarItem();
items.set0.item0.itemId=buffer.ReadInt();
// AvatarItem reads itemId, then pId as a string, then itemLevel.
items.set0.item0.pId=buffer.ReadString();
items.set0.item0.itemLevel=buffer.ReadInt();
}
sbyte select_item1=buffer.ReadSByte();
if(select_item1==1)
{
items.set0.item1=new VALBEZA.AvatarItem();
items.set0.item1.itemId=buffer.ReadInt();
items.set0.item1.pId=buffer.ReadString();
items.set0.item1.itemLevel=buffer.ReadInt();
}
sbyte select_item2=buffer.ReadSByte();
if(select_item2==1)
{
items.set0.item2=new VALBEZA.AvatarItem();
items.set0.item2.itemId=buffer.ReadInt();
items.set0.item2.pId=buffer.ReadString();
items.set0.item2.itemLevel=buffer.ReadInt();
}
sbyte select_item3=buffer.ReadSByte();
if(select_item3==1)
{
items.set0.item3=new VALBEZA.AvatarItem();
items.set0.item3.itemId=buffer.ReadInt();
items.set0.item3.pId=buffer.ReadString();
items.set0.item3.itemLevel=buffer.ReadInt();
}
items.set0.fashionId=buffer.ReadInt();
}
// set1 repeats the set0 steps exactly; the select_item locals are redeclared because each lives in
// its own block.
sbyte select_set1=buffer.ReadSByte();
if(select_set1==1)
{
items.set1=new VALBEZA.AvatarItems();
sbyte select_item0=buffer.ReadSByte();
if(select_item0==1)
{
items.set1.item0=new VALBEZA.AvatarItem();
items.set1.item0.itemId=buffer.ReadInt();
items.set1.item0.pId=buffer.ReadString();
items.set1.item0.itemLevel=buffer.ReadInt();
}
sbyte select_item1=buffer.ReadSByte();
if(select_item1==1)
{
items.set1.item1=new VALBEZA.AvatarItem();
items.set1.item1.itemId=buffer.ReadInt();
items.set1.item1.pId=buffer.ReadString();
items.set1.item1.itemLevel=buffer.ReadInt();
}
sbyte select_item2=buffer.ReadSByte();
if(select_item2==1)
{
items.set1.item2=new VALBEZA.AvatarItem();
items.set1.item2.itemId=buffer.ReadInt();
items.set1.item2.pId=buffer.ReadString();
items.set1.item2.itemLevel=buffer.ReadInt();
}
sbyte select_item3=buffer.ReadSByte();
if(select_item3==1)
{
items.set1.item3=new VALBEZA.AvatarItem();
items.set1.item3.itemId=buffer.ReadInt();
items.set1.item3.pId=buffer.ReadString();
items.set1.item3.itemLevel=buffer.ReadInt();
}
items.set1.fashionId=buffer.ReadInt();
}
// set2 repeats the same steps again; a change to the AvatarItems layout must be made in all three
// blocks.
sbyte select_set2=buffer.ReadSByte();
if(select_set2==1)
{
items.set2=new VALBEZA.AvatarItems();
sbyte select_item0=buffer.ReadSByte();
if(select_item0==1)
{
items.set2.item0=new VALBEZA.AvatarItem();
items.set2.item0.itemId=buffer.ReadInt();
items.set2.item0.pId=buffer.ReadString();
items.set2.item0.itemLevel=buffer.ReadInt();
}
sbyte select_item1=buffer.ReadSByte();
if(select_item1==1)
{
items.set2.item1=new VALBEZA.AvatarItem();
items.set2.item1.itemId=buffer.ReadInt();
items.set2.item1.pId=buffer.ReadString();
items.set2.item1.itemLevel=buffer.ReadInt();
}
sbyte select_item2=buffer.ReadSByte();
if(select_item2==1)
{
items.set2.item2=new VALBEZA.AvatarItem();
items.set2.item2.itemId=buffer.ReadInt();
items.set2.item2.pId=buffer.ReadString();
items.set2.item2.itemLevel=buffer.ReadInt();
}
sbyte select_item3=buffer.ReadSByte();
if(select_item3==1)
{
items.set2.item3=new VALBEZA.AvatarItem();
items.set2.item3.itemId=buffer.ReadInt();
items.set2.item3.pId=buffer.ReadString();
items.set2.item3.itemLevel=buffer.ReadInt();
}
items.set2.fashionId=buffer.ReadInt();
}
// current and iconList belong to the avatar block and are read only when items was present, after
// all three sets.
items.current=buffer.ReadSByte();
// Example: a count of 3 reads three ints into iconList; a count of 0 leaves it empty.
short size_iconList=buffer.ReadShort();
items.iconList=new int[size_iconList];
for(short i_iconList=0;i_iconList<size_iconList;i_iconList++)
{
items.iconList[i_iconList]=buffer.ReadInt();
}
}
// The three SkillSlot arrays are counted independently, so set0 might hold 4 slots while set1
// holds none.
sbyte select_skillSlotSet=buffer.ReadSByte();
if(select_skillSlotSet==1)
{
skillSlotSet=new VALBEZA.SkillSlotSet();
short size_set0=buffer.ReadShort();
skillSlotSet.set0=new VALBEZA.SkillSlot[size_set0];
for(short i_set0=0;i_set0<size_set0;i_set0++)
{
skillSlotSet.set0[i_set0]=new VALBEZA.SkillSlot();
skillSlotSet.set0[i_set0].slotIndex=buffer.ReadSByte();
skillSlotSet.set0[i_set0].locked=buffer.ReadBool();
skillSlotSet.set0[i_set0].unlockLevel=buffer.ReadShort();
// Per slot, slotIndex, locked and unlockLevel are always read; only skill sits behind this flag.
sbyte select_skill=buffer.ReadSByte();
if(select_skill==1)
{
skillSlotSet.set0[i_set0].skill=new VALBEZA.Skill();
skillSlotSet.set0[i_set0].skill.skillId=buffer.ReadInt();
skillSlotSet.set0[i_set0].skill.skillLevel=buffer.ReadInt();
}
}
short size_set1=buffer.ReadShort();
skillSlotSet.set1=new VALBEZA.SkillSlot[size_set1];
for(short i_set1=0;i_set1<size_set1;i_set1++)
{
skillSlotSet.set1[i_set1]=new VALBEZA.SkillSlot();
skillSlotSet.set1[i_set1].slotIndex=buffer.ReadSByte();
skillSlotSet.set1[i_set1].locked=buffer.ReadBool();
skillSlotSet.set1[i_set1].unlockLevel=buffer.ReadShort();
sbyte select_skill=buffer.ReadSByte();
if(select_skill==1)
{
skillSlotSet.set1[i_set1].skill=new VALBEZA.Skill();
skillSlotSet.set1[i_set1].skill.skillId=buffer.ReadInt();
skillSlotSet.set1[i_set1].skill.skillLevel=buffer.ReadInt();
}
}
short size_set2=buffer.ReadShort();
skillSlotSet.set2=new VALBEZA.SkillSlot[size_set2];
for(short i_set2=0;i_set2<size_set2;i_set2++)
{
skillSlotSet.set2[i_set2]=new VALBEZA.SkillSlot();
skillSlotSet.set2[i_set2].slotIndex=buffer.ReadSByte();
skillSlotSet.set2[i_set2].locked=buffer.ReadBool();
skillSlotSet.set2[i_set2].unlockLevel=buffer.ReadShort();
sbyte select_skill=buffer.ReadSByte();
if(select_skill==1)
{
skillSlotSet.set2[i_set2].skill=new VALBEZA.Skill();
skillSlotSet.set2[i_set2].skill.skillId=buffer.ReadInt();
skillSlotSet.set2[i_set2].skill.skillLevel=buffer.ReadInt();
}
}
// current is read after all three arrays, and only when the skill block flag was 1.
skillSlotSet.current=buffer.ReadSByte();
}
sbyte select_properties=buffer.ReadSByte();
if(select_properties==1)
{
properties=new VALBEZA.PlayerProperties();
properties.powerRecover=buffer.ReadDouble();
properties.atk=buffer.ReadDouble();
properties.hp=buffer.ReadDouble();
properties.doubleAtk=buffer.ReadDouble();
properties.morale=buffer.ReadDouble();
properties.sta=buffer.ReadDouble();
properties.ab=buffer.ReadInt();
}
// Power holds two shorts, read as power and then max.
sbyte select_power=buffer.ReadSByte();
if(select_power==1)
{
power=new VALBEZA.Power();
power.power=buffer.ReadShort();
power.max=buffer.ReadShort();
}
// sliver and gold are read even if every optional block before them was absent.
sliver=buffer.ReadLong();
gold=buffer.ReadLong();
sbyte select_signDetail=buffer.ReadSByte();
if(select_signDetail==1)
{
signDetail=new VALBEZA.SignDetail();
// weekSignNum is an sbyte array with a short count; the three month fields follow it inside the
// same optional block.
short size_weekSignNum=buffer.ReadShort();
signDetail.weekSignNum=new sbyte[size_weekSignNum];
for(short i_weekSignNum=0;i_weekSignNum<size_weekSignNum;i_weekSignNum++)
{
signDetail.weekSignNum[i_weekSignNum]=buffer.ReadSByte();
}
signDetail.monthSignNum=buffer.ReadSByte();
signDetail.monthSignFixNum=buffer.ReadSByte();
signDetail.monthSignFixGold=buffer.ReadShort();
}
}    
    }
} 
