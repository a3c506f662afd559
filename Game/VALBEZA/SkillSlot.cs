/*
 * One slot: an sbyte index, a bool locked, a short unlockLevel and the nested Skill it holds.
 */
namespace VALBEZA
{
    public class SkillSlot
    {
        public sbyte slotIndex;//SkillSlot.slotIndex   
        public bool locked;//SkillSlot.locked   
        public short unlockLevel;//SkillSlot.unlockLevel 解锁等级   
        public Skill skill;//SkillSlot.skill   
    }
}
