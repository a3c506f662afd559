namespace VALBEZA
{
    /// <summary>
    /// Buff ids grouped under one player id.
    /// </summary>
    public class BuffList
    {
        public int playerid;//BuffList.playerid   
        public int[] buffIdList;//for  loop   1  to BuffList.not(playerid)
    }
}
