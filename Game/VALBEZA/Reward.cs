namespace VALBEZA
{
    /// <summary>
    /// items and equips stay null until assigned; sliver, exp and gold are ints.
    /// </summary>
    public class Reward
    {
        public int sliver;//Reward.sliver   
        public int exp;//Reward.exp   
        public Item[] items;//for  loop   1  to Item
        public EquipDetail[] equips;//for  loop   1  to EquipDetail
        public int gold;//Reward.gold   
    }
}
