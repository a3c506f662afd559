/*
 * Decodes a match-start message: a result sbyte, then optional instance, self and target blocks,
 * each read only when its preceding sbyte flag equals 1. self and target use the same PlayerInfo
 * layout. That layout nests an optional role, a counted skill-slot list with optional skills, and
 * optional properties. Reads run strictly in declaration order, so the layout must match the
 * sender's exactly.
 */
namespace ProtocolClient
{
    public class SC_PvPMatchStart: IReadMessage
    {
		public sbyte result;
		public VALBEZA.Instance instance;
		public VALBEZA.PlayerInfo self;
		public VALBEZA.PlayerInfo target;
		public SC_PvPMatchStart(VALBEZA.OutStream buffer)
		{
result=buffer.ReadSByte();
// With a flag other than 1, instance stays null and the next byte read is the self flag.
sbyte select_instance=buffer.ReadSByte();
if(select_instance==1)
{
instance=new VALBEZA.Instance();
instance.id=buffer.ReadLong();
instance.mapId=buffer.ReadInt();
instance.mapName=buffer.ReadString();
}
sbyte select_self=buffer.ReadSByte();
if(select_self==1)
{
self=new VALBEZA.PlayerInfo();
// Role is optional inside PlayerInfo; fashionId is read either way, right after the role block.
sbyte select_role=buffer.ReadSByte();
if(select_role==1)
{
self.role=new VALBEZA.Role();
self.role.id=buffer.ReadInt();
self.role.name=buffer.ReadString();
self.role.power=buffer.ReadShort();
self.role.fa=buffer.ReadInt();
self.role.silver=buffer.ReadLong();
self.role.gold=buffer.ReadLong();
self.role.gender=buffer.ReadSByte();
self.role.pvpPoint=buffer.ReadInt();
self.role.iconId=buffer.ReadInt();
self.role.nameModifyTimes=buffer.ReadShort();
}
self.fashionId=buffer.ReadInt();
// A count of 0 gives an empty skills array; a negative count makes the array allocation throw
// OverflowException.
short size_skills=buffer.ReadShort();
self.skills=new VALBEZA.SkillSlot[size_skills];
for(short i_skills=0;i_skills<size_skills;i_skills++)
{
self.skills[i_skills]=new VALBEZA.SkillSlot();
self.skills[i_skills].slotIndex=buffer.ReadSByte();
self.skills[i_skills].locked=buffer.ReadBool();
self.skills[i_skills].unlockLevel=buffer.ReadShort();
// Each slot reads slotIndex, locked and unlockLevel unconditionally; only the skill pair behind
// this flag is optional, so a slot can exist with skill null.
sbyte select_skill=buffer.ReadSByte();
if(select_skill==1)
{
self.skills[i_skills].skill=new VALBEZA.Skill();
self.skills[i_skills].skill.skillId=buffer.ReadInt();
self.skills[i_skills].skill.skillLevel=buffer.ReadInt();
}
}
sbyte select_properties=buffer.ReadSByte();
if(select_properties==1)
{
self.properties=new VALBEZA.PlayerProperties();
self.properties.powerRecover=buffer.ReadDouble();
self.properties.atk=buffer.ReadDouble();
self.properties.hp=buffer.ReadDouble();
self.properties.doubleAtk=buffer.ReadDouble();
self.properties.morale=buffer.ReadDouble();
self.properties.sta=buffer.ReadDouble();
self.properties.ab=buffer.ReadInt();
}
// vipLevel closes the self block and is read only when self itself was present.
self.vipLevel=buffer.ReadSByte();
}
// Decoded with the same steps as self; any change to one PlayerInfo layout must be mirrored in the
// other.
sbyte select_target=buffer.ReadSByte();
if(select_target==1)
{
target=new VALBEZA.PlayerInfo();
sbyte select_role=buffer.ReadSByte();
if(select_role==1)
{
target.role=new VALBEZA.Role();
target.role.id=buffer.ReadInt();
target.role.name=buffer.ReadString();
target.role.power=buffer.ReadShort();
target.role.fa=buffer.ReadInt();
target.role.silver=buffer.ReadLong();
target.role.gold=buffer.ReadLong();
target.role.gender=buffer.ReadSByte();
target.role.pvpPoint=buffer.ReadInt();
target.role.iconId=buffer.ReadInt();
target.role.nameModifyTimes=buffer.ReadShort();
}
target.fashionId=buffer.ReadInt();
short size_skills=buffer.ReadShort();
target.skills=new VALBEZA.SkillSlot[size_skills];
for(short i_skills=0;i_skills<size_skills;i_skills++)
{
target.skills[i_skills]=new VALBEZA.SkillSlot();
target.skills[i_skills].slotIndex=buffer.ReadSByte();
target.skills[i_skills].locked=buffer.ReadBool();
target.skills[i_skills].unlockLevel=buffer.ReadShort();
sbyte select_skill=buffer.ReadSByte();
if(select_skill==1)
{
target.skills[i_skills].skill=new VALBEZA.Skill();
target.skills[i_skills].skill.skillId=buffer.ReadInt();
target.skills[i_skills].skill.skillLevel=buffer.ReadInt();
}
}
sbyte select_properties=buffer.ReadSByte();
if(select_properties==1)
{
target.properties=new VALBEZA.PlayerProperties();
target.properties.powerRecover=buffer.ReadDouble();
target.properties.atk=buffer.ReadDouble();
target.properties.hp=buffer.ReadDouble();
target.properties.doubleAtk=buffer.ReadDouble();
target.properties.morale=buffer.ReadDouble();
target.properties.sta=buffer.ReadDouble();
target.properties.ab=buffer.ReadInt();
}
target.vipLevel=buffer.ReadSByte();
}
}    
    }
} 
