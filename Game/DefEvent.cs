public class DefEvent
{
    /// <summary>
    /// FightModel.Trigger times: replacing cleared gems with new ones, and clearing gems.
    /// </summary>
    public class E_TYPE
    {
        public const int START_REPLACE = DefFightModel.TIME_TYPE_CREATE_GEM;
        public const int DEL_CREATED_GEM = DefFightModel.TIME_TYPE_GEM_DEL;
    }
}
