namespace VALBEZA
{
    /// <summary>
    /// silver and gold are longs here, unlike the int currency fields in Reward.
    /// </summary>
    public class Role
    {
        public int id;//Role.id   
        public string name;//Role.name   
        public short power;//Role.power 废弃   
        public int fa;//Role.fa 废弃   
        public long silver;//Role.silver   
        public long gold;//Role.gold   
        public sbyte gender;//Role.gender 性别（0:女，1:男）   
        public int pvpPoint;//Role.pvpPoint   
        public int iconId;//Role.iconId   
        public short nameModifyTimes;//Role.nameModifyTimes 已从DB中移除
    }
}
