/*
 * Starts with the same five fields as MissionReward, index, type, taskId, needCount and havaCount,
 * then adds reward and sign fields. All fields are ints.
 */
namespace VALBEZA
{
    public class FreshMissionReward
    {
        public int index;//FreshMissionReward.index   
        public int type;//FreshMissionReward.type   
        public int taskId;//FreshMissionReward.taskId   
        public int needCount;//FreshMissionReward.needCount   
        public int havaCount;//FreshMissionReward.havaCount   
        public int rewardId;//FreshMissionReward.rewardId   
        public int rewardCount;//FreshMissionReward.rewardCount   
        /// <summary>
        /// These three fields form a second group alongside the rewardId and rewardCount pair:
        /// signtype, signId and signCount.
        /// </summary>
        public int signtype;//FreshMissionReward.signtype   
        public int signId;//FreshMissionReward.signId   
        public int signCount;//FreshMissionReward.signCount   
    }
}
