public class PVETag
{
    /// <summary>
    /// GT_ALL is the wildcard gem, DefGem.TYPE_ALL.
    /// </summary>
    public enum GemType { GT_ALL = DefGem.TYPE_ALL }
}
