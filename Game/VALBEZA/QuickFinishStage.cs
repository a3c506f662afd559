/*
 * Pairs an sbyte index and an sbyte result with a nested Reward.
 */
namespace VALBEZA
{
    public class QuickFinishStage
    {
        public sbyte index;//QuickFinishStage.index   
        public sbyte result;//QuickFinishStage.result   
        public Reward reward;//QuickFinishStage.reward   
    }
}
