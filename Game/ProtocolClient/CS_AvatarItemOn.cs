/*
 * Writes pId as a length-prefixed string, then idx as one signed byte, under protocol 293.
 */
namespace ProtocolClient
{
    /// <summary>
    /// 穿装备请求协议
    /// </summary>
    public class CS_AvatarItemOn : IWriteMessage
    {
        /// <summary>
        /// 投掷物ID
        /// </summary>
        public string pId;
        /// <summary>
        /// 投掷物列表，目标位置
        /// </summary>
        public sbyte idx;
        public CS_AvatarItemOn() { }
        public void write(VALBEZA.InStream buffer)
        {
            buffer.WriteString(pId);
            // idx goes out as a single byte, so only -128 to 127 fit.
            buffer.WriteSByte(idx);
        }
        public short getProtocol()
        {
            return 293;
        }
    }
}
