/*
 * Groups a nested Role, a fashionId, a SkillSlot array, PlayerProperties and an sbyte vipLevel.
 */
namespace VALBEZA
{
    public class PlayerInfo
    {
        /*角色信息*/
        public Role role;
        public int fashionId;//PlayerInfo.fashionId   
        /*技能物品槽列表*/
        public SkillSlot[] skills;
        /*玩家属性*/
        public PlayerProperties properties;
        public sbyte vipLevel;//PlayerInfo.vipLevel   
    }
}
