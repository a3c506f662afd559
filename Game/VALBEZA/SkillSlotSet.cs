/*
 * Three SkillSlot arrays and an sbyte current, laid out like AvatarItemsSet but without iconList.
 */
namespace VALBEZA
{
    public class SkillSlotSet
    {
        /*技能物品槽列表*/
        public SkillSlot[] set0;
        /*技能物品槽列表*/
        public SkillSlot[] set1;
        /*技能物品槽列表*/
        public SkillSlot[] set2;
        public sbyte current;//SkillSlotSet.current   
    }
}
