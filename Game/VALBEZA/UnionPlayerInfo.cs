/*
 * Plain record of playerid, playertype, playergifts and playerpoint as ints, with unionInfo held
 * as a string.
 */
namespace VALBEZA
{
    public class UnionPlayerInfo
    {
        public int playerid;//UnionPlayerInfo.playerid   
        public int playertype;//UnionPlayerInfo.playertype   
        public int playergifts;//UnionPlayerInfo.playergifts   
        public int playerpoint;//UnionPlayerInfo.playerpoint   
        public string unionInfo;//UnionPlayerInfo.unionInfo   
    }
}
