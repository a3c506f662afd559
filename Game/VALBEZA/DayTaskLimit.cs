namespace VALBEZA
{
    /// <summary>
    /// Same fields as NormalTaskLimit, with an extra type byte.
    /// </summary>
    public class DayTaskLimit
    {
        public int taskId;//DayTaskLimit.taskId   
        public int curValue;//DayTaskLimit.curValue   
        public int compValue;//DayTaskLimit.compValue   
        public sbyte type;//DayTaskLimit.type   
        public sbyte status;//DayTaskLimit.status 任务状态：0：未达成 1：达成  2：领取   
        /*奖励内容*/
        public Reward reward;
    }
}
