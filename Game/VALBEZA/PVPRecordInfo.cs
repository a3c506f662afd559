/*
 * One fight record covering two sides. Fields prefixed p and t mirror each other pair by pair:
 * name, icon, union name and id, rank and added points, star, skills and items, with playerid
 * matching targetid.
 */
namespace VALBEZA
{
    public class PVPRecordInfo
    {
        public sbyte result;//PVPRecordInfo.result   
        public int index;//PVPRecordInfo.index   
        /// <summary>
        /// fighttime is a long, unlike the int fields around it.
        /// </summary>
        public long fighttime;//PVPRecordInfo.fighttime   
        public int playerid;//PVPRecordInfo.playerid   
        public string pname;//PVPRecordInfo.pname   
        public int piconid;//PVPRecordInfo.piconid   
        public string punionname;//PVPRecordInfo.punionname   
        public int punionid;//PVPRecordInfo.punionid   
        public int prankpoint;//PVPRecordInfo.prankpoint   
        public int paddpoint;//PVPRecordInfo.paddpoint   
        public int pstar;//PVPRecordInfo.pstar   
        /// <summary>
        /// Skills and items travel as strings on both sides, not as arrays.
        /// </summary>
        public string pskills;//PVPRecordInfo.pskills   
        public string pitems;//PVPRecordInfo.pitems   
        public int targetid;//PVPRecordInfo.targetid   
        public string tname;//PVPRecordInfo.tname   
        public int ticonid;//PVPRecordInfo.ticonid   
        public string tunionname;//PVPRecordInfo.tunionname   
        public int tunionid;//PVPRecordInfo.tunionid   
        public int trankpoint;//PVPRecordInfo.trankpoint   
        public int taddpoint;//PVPRecordInfo.taddpoint   
        public int tstar;//PVPRecordInfo.tstar   
        public string tskills;//PVPRecordInfo.tskills   
        public string titems;//PVPRecordInfo.titems   
    }
}
