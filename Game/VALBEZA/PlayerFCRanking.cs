/*
 * Plain record of one ranking row: rank and lastRank, player id, name and icon, fc, pvp points, an
 * sbyte vipLevel, and the union id, icon and name.
 */
namespace VALBEZA
{
    public class PlayerFCRanking
    {
        public int rank;//PlayerFCRanking.rank   
        public int playerId;//PlayerFCRanking.playerId   
        public string name;//PlayerFCRanking.name   
        public int fc;//PlayerFCRanking.fc   
        public int pvpPoint;//PlayerFCRanking.pvpPoint   
        public sbyte vipLevel;//PlayerFCRanking.vipLevel   
        public int lastRank;//PlayerFCRanking.lastRank   
        public int iconid;//PlayerFCRanking.iconid   
        public int unionid;//PlayerFCRanking.unionid   
        public int unioniconid;//PlayerFCRanking.unioniconid   
        public string unionname;//PlayerFCRanking.unionname   
    }
}
