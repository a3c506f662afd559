/*
 * Plain record of five int PVP counters plus a nested PVPRecordList, which in turn wraps an array
 * of PVPRecordInfo.
 */
namespace VALBEZA
{
    public class PVPInfo
    {
        public int pvpPoint;//PVPInfo.pvpPoint   
        public int pvpTotal;//PVPInfo.pvpTotal   
        public int pvpWin;//PVPInfo.pvpWin   
        public int pvpSuccessionMax;//PVPInfo.pvpSuccessionMax   
        public int pvpSuccession;//PVPInfo.pvpSuccession   
        public PVPRecordList pvprecordlist;//PVPInfo.pvprecordlist   
    }
}
