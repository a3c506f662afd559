/*
 * One union chat entry: a long time, int ids and types, the player name and chat text, and a
 * nested PVPRecordInfo.
 */
namespace VALBEZA
{
    public class UnionChat
    {
        public long time;//UnionChat.time   
        public int type;//UnionChat.type   
        public int chatid;//UnionChat.chatid   
        public int unionid;//UnionChat.unionid   
        public int playerId;//UnionChat.playerId   
        public int playerType;//UnionChat.playerType   
        public string playerName;//UnionChat.playerName   
        public string chatInfo;//UnionChat.chatInfo   
        public PVPRecordInfo pvpRecordInfo;//UnionChat.pvpRecordInfo   
    }
}
