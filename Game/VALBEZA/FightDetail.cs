namespace VALBEZA
{
    /// <summary>
    /// player and npc share the FightSummary type; time and turn are ints.
    /// </summary>
    public class FightDetail
    {
        public int[] skills;//for  loop   1  to FightDetail
        public FightSummary player;//FightDetail.player   
        public FightSummary npc;//FightDetail.npc   
        public int time;//FightDetail.time   
        public int turn;//FightDetail.turn   
    }
}
