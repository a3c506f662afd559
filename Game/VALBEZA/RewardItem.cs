/*
 * Plain record of four ints: index, type, rewardId and rewardCount.
 */
namespace VALBEZA
{
    public class RewardItem
    {
        public int index;//RewardItem.index   
        public int type;//RewardItem.type   
        public int rewardId;//RewardItem.rewardId   
        public int rewardCount;//RewardItem.rewardCount   
    }
}
