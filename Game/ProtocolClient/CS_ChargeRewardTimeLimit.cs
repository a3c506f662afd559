/*
 * Writes type and rewardKey as two four-byte big-endian ints under protocol 490, the same layout
 * as CS_ChargeReward.
 */
namespace ProtocolClient
{
    /// <summary>
    /// 充值礼包领取
    /// </summary>
    public class CS_ChargeRewardTimeLimit : IWriteMessage
    {

        /// <summary>
        /// 类型
        /// </summary>
        public int type;
        /// <summary>
        /// 领取条件键值
        /// </summary>
        public int rewardKey;
        public CS_ChargeRewardTimeLimit() { }
        public void write(VALBEZA.InStream buffer)
        {
            // Example: type 1 and rewardKey 2 produce 00 00 00 01 00 00 00 02.
            buffer.WriteInt(type);
            buffer.WriteInt(rewardKey);
        }
        public short getProtocol()
        {
            return 490;
        }
    }
}
