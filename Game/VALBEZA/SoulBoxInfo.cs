/*
 * Ints for id, count and price; mainDrop and secDrop are strings.
 */
namespace VALBEZA
{
    //水晶宝箱数据
    public class SoulBoxInfo
    {
        public int soulId;
        public int soulCount;
        public int soulPrice;
        public string mainDrop;
        public string secDrop;
    }
}
