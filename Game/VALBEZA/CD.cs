namespace VALBEZA
{
    /// <summary>
    /// turn is an sbyte, so a turn count is limited to -128..127.
    /// </summary>
    public class CD
    {
        public int skillId;//CD.skillId   
        public sbyte turn;//CD.turn<0 永久 >0 几回合   
    }
}
