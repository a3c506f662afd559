namespace VALBEZA
{
    /// <summary>
    /// atk and hp are doubles here, while GamingProperties keeps hp as an int. skills and items are
    /// int id arrays that stay null until assigned.
    /// </summary>
    public class MonsterInfo
    {
        public int id;//MonsterInfo.id   
        public sbyte type;//MonsterInfo.type   
        public string desc;//MonsterInfo.desc   
        public double atk;//MonsterInfo.atk   
        public double hp;//MonsterInfo.hp   
        public double _ab;//MonsterInfo._ab   
        public int[] skills;//MonsterInfo.skills  怪物技能ID列表   
        public sbyte turn;//MonsterInfo.turn   
        /*AI转换值，AI因素数据*/
        public AIFactorInfo ai;
        public int stageId;//MonsterInfo.stageId   
        public int[] items;//MonsterInfo.items   
    }
}
