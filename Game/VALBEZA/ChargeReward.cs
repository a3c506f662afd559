/*
 * Plain record of four ints: key, needNum, itemId and itemCount.
 */
namespace VALBEZA
{
    public class ChargeReward
    {
        public int key;//ChargeReward.key   
        public int needNum;//ChargeReward.needNum   
        public int itemId;//ChargeReward.itemId   
        public int itemCount;//ChargeReward.itemCount   
    }
}
