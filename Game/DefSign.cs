using UnityEngine;
using VALBEZA;

/// <summary>
/// Daily sign-in rewards, keyed by month and day.
/// </summary>
public class DefSign
{
    public DefSign()
    {
    }

    /// <summary>
    /// When isDouble is set, VIP players get the reward twice.
    /// </summary>
    public struct SignData
    {
        /// <summary>
        /// 月份
        /// </summary>
        public int month;
        /// <summary>
        /// 第几天
        /// </summary>
        public int day;
        /// <summary>
        /// 奖励的道具ID
        /// </summary>
        public int itemId;
        /// <summary>
        /// 道具的个数
        /// </summary>
        public int itemCount;
        /// <summary>
        /// 是否有VIP双倍
        /// </summary>
        public bool isDouble;
        /// <summary>
        /// 句子
        /// </summary>
        public string signWord;
        /// <summary>
        /// 品质，0普通。1天气
        /// </summary>
        public int quality;
    }
}
