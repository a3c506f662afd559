namespace VALBEZA
{
    /// <summary>
    /// Almost every counter is an int, but values and remainTimes are strings and lostReason is a
    /// single sbyte. This class does not define how those strings are split. use stays null until
    /// something assigns it.
    /// </summary>
    public class FightSummary
    {
        public int action;//FightSummary.action   
        public int three;//FightSummary.three   
        public int four;//FightSummary.four   
        public int five;//FightSummary.five   
        public int move;//FightSummary.move   
        public int moveEli;//FightSummary.moveEli   
        public int skillEli;//FightSummary.skillEli   
        public int hp;//FightSummary.hp   
        public int star;//FightSummary.star   
        public string values;//FightSummary.values   
        public string remainTimes;//FightSummary.remainTimes   
        public int sendMsgCount;//FightSummary.sendMsgCount   
        public int connectCount;//FightSummary.connectCount   
        public int restartCount;//FightSummary.restartCount   
        public sbyte lostReason;//FightSummary.lostReason   
        public int allActivate;//FightSummary.allActivate   
        public int activateCount;//FightSummary.activateCount   
        public int damageTimes;//FightSummary.damageTimes   
        public int recoveryTimes;//FightSummary.recoveryTimes   
        public int reliveTimes;//FightSummary.reliveTimes   
        public int magicTimes;//FightSummary.magicTimes   
        public int timeOut;//FightSummary.timeOut   
        public SkillUse[] use;//for  loop   1  to SkillUse
    }
}
