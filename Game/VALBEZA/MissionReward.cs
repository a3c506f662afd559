/*
 * Plain record of five ints: index, type, taskId, needCount and havaCount. FreshMissionReward
 * starts with the same fields.
 */
namespace VALBEZA
{
    public class MissionReward
    {
        public int index;//MissionReward.index   
        public int type;//MissionReward.type   
        public int taskId;//MissionReward.taskId   
        public int needCount;//MissionReward.needCount   
        public int havaCount;//MissionReward.havaCount   
    }
}
