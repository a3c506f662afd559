using UnityEngine;
using VALBEZA;

/// <summary>
/// Task guide links.
/// </summary>
public class DefTaskGuid
{
    public DefTaskGuid()
    {
    }

    /// <summary>
    /// TriType selects how TriCondition is read.
    /// </summary>
    public struct TaskGuid
    {
        /// <summary>
        /// 任务ID
        /// </summary>
        public int TaskId;
        /// <summary>
        /// 条件类型
        /// </summary>
        public int TriType;
        /// <summary>
        /// /条件
        /// </summary>
        public int TriCondition;
        /// <summary>
        /// 指引信息
        /// </summary>
        public string GuidInfo;
        /// <summary>
        /// 环节ID
        /// </summary>
        public int ConditionId;
        /// <summary>
        /// 显示的文字
        /// </summary>
        public string LinkInfo;
        /// <summary>
        /// 图标名称
        /// </summary>
        public string IconStr;
    }
}
