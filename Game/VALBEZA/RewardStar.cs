/*
 * Plain record of index and starCount, an sbyte getreward, and int reward and rewardcount fields.
 */
namespace VALBEZA
{
    public class RewardStar
    {
        public int index;//RewardStar.index   
        public int starCount;//RewardStar.starCount   
        public sbyte getreward;//RewardStar.getreward   
        public int reward;//RewardStar.reward   
        public int rewardcount;//RewardStar.rewardcount   
    }
}
