/*
 * Plain record of playerId, an sbyte type, damageValue, remainHP, sourceId and sourcePlayerId.
 */
namespace VALBEZA
{
    public class Damage
    {
        public int playerId;//Damage.playerId   
        public sbyte type;//Damage.type   
        public int damageValue;//Damage.damageValue   
        public int remainHP;//Damage.remainHP   
        public int sourceId;//Damage.sourceId   
        public int sourcePlayerId;//Damage.sourcePlayerId   
    }
}
