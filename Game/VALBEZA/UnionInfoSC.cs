namespace VALBEZA
{
    /// <summary>
    /// Player lists travel as delimited strings, while online and playercount are separate ints.
    /// Nothing here keeps playercount equal to the number of entries in players.
    /// </summary>
    public class UnionInfoSC
    {
        public int unionid;//UnionInfoSC.unionid   
        public string unionname;//UnionInfoSC.unionname   
        public int uniontype;//UnionInfoSC.uniontype   
        public int iconid;//UnionInfoSC.iconid   
        public string players;//UnionInfoSC.players description:list of playerid  ";"separated   
        public string chatinfo;//UnionInfoSC.chatinfo  description:list of chatinfo  ";"separated   
        public string title;//UnionInfoSC.title   
        public int limitpoints;//UnionInfoSC.limitpoints   
        public int limitposition;//UnionInfoSC.limitposition   
        public int points;//UnionInfoSC.points   
        public int limitperson;//UnionInfoSC.limitperson   
        public string applyplayer;//UnionInfoSC.applyplayer description:list of playerid  ";"separated   
        public string inviteplayer;//UnionInfoSC.inviteplayer description:list of playerid  ";"separated   
        public int online;//UnionInfoSC.online   
        public int playercount;//UnionInfoSC.playercount   
        public int presentgifts;//UnionInfoSC.presentgifts   
    }
}
