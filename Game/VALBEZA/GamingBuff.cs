/*
 * Pairs a buffId with an sbyte turn value.
 */
namespace VALBEZA
{
    public class GamingBuff
    {
        public int buffId;//GamingBuff.buffId   
        public sbyte turn;//GamingBuff.turn   
    }
}
