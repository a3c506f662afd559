/*
 * Plain record of one player's lottery state: three long finish times, six int price fields, a
 * mission count and three sbyte counts.
 */
namespace VALBEZA
{
    /* 夺宝信息 */
    public class LotteryInfo
    {
        public int playerId;//LotteryInfo.playerId   
        /*银币抽奖剩余时间秒数*/
        public long silverFinishTime;
        /*金币抽奖剩余时间秒数*/
        public long goldFinishTime;
        /*黄金抽宝箱剩余时间秒数*/
        public long goldboxFinishTime;
        /*金币单抽价格*/
        public int goldPrice1;
        /*金币拾连抽价格*/
        public int goldPrice2;
        /*高级入口金币单抽价格*/
        public int goldPrice3;
        /*高级入口金币拾连抽价格*/
        public int goldPrice4;
        /*连续抽任务*/
        public int goldPrice5;
        /*黄金宝箱气泡*/
        public int goldPrice6;
        public int goldmissionCount;//LotteryInfo.goldmissionCount   
        /*还有几次黄金宝箱免费（高级版）*/
        public sbyte goldboxcount;
        /// <summary>
        /// As sbytes, goldboxcount, skillRemainCount and equipRemainCount can only hold -128 to
        /// 127.
        /// </summary>
        public sbyte skillRemainCount;//LotteryInfo.skillRemainCount   
        public sbyte equipRemainCount;//LotteryInfo.equipRemainCount   
    }
}
