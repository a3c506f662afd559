/*
 * Plain record in which itemIds and itemCount are held as strings, not arrays.
 */
namespace VALBEZA
{
    //黄金宝箱奖励数据
    public class GoldRewardInfo
    {
        public int group;
        public int id;
        public string itemIds;
        public string itemCount;
        public string name;
        public int type;
    }
}
