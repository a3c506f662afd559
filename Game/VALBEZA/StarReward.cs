/*
 * Pairs an int star with a nested Reward.
 */
namespace VALBEZA
{
    public class StarReward
    {
        public int star;//StarReward.star   
        public Reward rewardItems;//StarReward.rewardItems   
    }
}
