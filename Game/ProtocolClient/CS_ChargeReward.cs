/*
 * Writes type and then rewardKey as two big-endian ints, eight bytes in that order, under protocol
 * 488.
 */
namespace ProtocolClient
{
    /// <summary>
    /// 天天充值领取
    /// </summary>
    public class CS_ChargeReward : IWriteMessage
    {
        /// <summary>
        /// 类型
        /// </summary>
        public int type;
        /// <summary>
        /// 领取条件键值
        /// </summary>
        public int rewardKey;
        public CS_ChargeReward() { }
        public void write(VALBEZA.InStream buffer)
        {
            buffer.WriteInt(type);
            buffer.WriteInt(rewardKey);
        }
        /// <summary>
        /// The layout matches CS_ChargeRewardTimeLimit byte for byte; only this constant differs.
        /// </summary>
        public short getProtocol()
        {
            return 488;
        }
    }
}
