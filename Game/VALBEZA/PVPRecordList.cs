namespace VALBEZA
{
    /// <summary>
    /// Wraps a single array, which stays null until assigned.
    /// </summary>
    public class PVPRecordList
    {
        public PVPRecordInfo[] pvprecordlist;//for  loop   1  to PVPRecordInfo
    }
}
