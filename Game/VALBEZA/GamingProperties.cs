namespace VALBEZA
{
    /// <summary>
    /// hp and hpMax are ints here, unlike the double hp in PlayerProperties.
    /// </summary>
    public class GamingProperties
    {
        public int hp;//GamingProperties.hp   
        public int hpMax;//GamingProperties.hpMax   
        public GamingMagic magic;//GamingProperties.magic   
        public GamingBuff[] buffList;//for  loop   1  to GamingBuff
        public CD[] cdList;//for  loop   1  to CD
        public int atk;//GamingProperties.atk   
    }
}
