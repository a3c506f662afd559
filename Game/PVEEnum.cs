public class PVEEnum
{
    /// <summary>
    /// PVEDef.GemSimpleData.state values; Move is the free (unbound) state a gem can be moved in.
    /// </summary>
    public class Gem
    {
        public const int Move = DefGem.STATE_NORMAL;
    }
}
