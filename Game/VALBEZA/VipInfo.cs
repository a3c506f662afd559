/*
 * Plain record of VIP limits and counters. All eighteen fields are ints, so none have the sbyte
 * range limit of PlayerFCRanking.vipLevel.
 */
namespace VALBEZA
{
    public class VipInfo
    {
        public int vipReamainday;//VipInfo.vipReamainday   
        public int playerPvpCount;//VipInfo.playerPvpCount   
        public int playerPveCount;//VipInfo.playerPveCount   
        public int viplevel;//VipInfo.viplevel   
        public int totalcharge;//VipInfo.totalcharge   
        public int totallimit;//VipInfo.totallimit   
        public int viptype;//VipInfo.viptype   
        public int vipprice;//VipInfo.vipprice   
        public int keepdays;//VipInfo.keepdays   
        public int returngold;//VipInfo.returngold   
        public int powerlimitadd;//VipInfo.powerlimitadd   
        public int powertimecut;//VipInfo.powertimecut   
        /// <summary>
        /// Box counts and cooldowns come in pairs: freeboxcount with freeboxcd, and missionboxcount
        /// with missionboxcd.
        /// </summary>
        public int freeboxcount;//VipInfo.freeboxcount   
        public int freeboxcd;//VipInfo.freeboxcd   
        public int missionboxcount;//VipInfo.missionboxcount   
        public int missionboxcd;//VipInfo.missionboxcd   
        public int pverelivecount;//VipInfo.pverelivecount   
        public int pvpunpunishcount;//VipInfo.pvpunpunishcount   
    }
}
