namespace VALBEZA
{
    /// <summary>
    /// Same shape as DayTaskLimit, minus the type byte.
    /// </summary>
    public class NormalTaskLimit
    {
        public int taskId;//NormalTaskLimit.taskId   
        public int curValue;//NormalTaskLimit.curValue   
        public int compValue;//NormalTaskLimit.compValue   
        public sbyte status;//NormalTaskLimit.status 任务状态：0：未达成 1：达成  2：领取   
        /*奖励内容*/
        public Reward reward;
    }
}
