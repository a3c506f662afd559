/*
 * Plain record of a player profile, all int or string: identity and union fields, skills and items
 * as strings, win, star and stage totals, three pvp point values and several counters.
 */
namespace VALBEZA
{
    public class PlayerDetailInfo
    {
        public int playerid;//PlayerDetailInfo.playerid   
        public int playerIconId;//PlayerDetailInfo.playerIconId   
        public string name;//PlayerDetailInfo.name   
        public string unionName;//PlayerDetailInfo.unionName   
        public int unionIconId;//PlayerDetailInfo.unionIconId   
        public int unionId;//PlayerDetailInfo.unionId   
        /// <summary>
        /// These hold text, unlike skillCount and itemCount, which are ints.
        /// </summary>
        public string skills;//PlayerDetailInfo.skills  技能ID和技能等级   
        public string items;//PlayerDetailInfo.items   
        public int totalWin;//PlayerDetailInfo.totalWin   
        public int totalStars;//PlayerDetailInfo.totalStars   
        public int currentStage;//PlayerDetailInfo.currentStage   
        public int pvpPoint;//PlayerDetailInfo.pvpPoint   
        /// <summary>
        /// pvpPoint, pvpPointTop and pvpAllPointTop are three separate ints; nothing here relates
        /// them.
        /// </summary>
        public int pvpPointTop;//PlayerDetailInfo.pvpPointTop   
        public int skillCount;//PlayerDetailInfo.skillCount   
        public int itemCount;//PlayerDetailInfo.itemCount   
        public int usualSkill;//PlayerDetailInfo.usualSkill   
        public int usualItem;//PlayerDetailInfo.usualItem   
        public int provideGiftCount;//PlayerDetailInfo.provideGiftCount  剩余赠送次数   
        public int pvpAllPointTop;//PlayerDetailInfo.pvpAllPointTop 服务器返回历史最高积分   
    }
}
