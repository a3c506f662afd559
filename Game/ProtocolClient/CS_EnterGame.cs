/*
 * Sends roleId as one four-byte big-endian int, the entire body, under protocol 266.
 */
namespace ProtocolClient
{
    /// <summary>
    /// 选择角色登陆
    /// </summary>
    public class CS_EnterGame : IWriteMessage
    {
        /// <summary>
        /// 角色ID
        /// </summary>
        public int roleId;
        public CS_EnterGame() { }
        public void write(VALBEZA.InStream buffer)
        {
            buffer.WriteInt(roleId);
        }
        public short getProtocol()
        {
            return 266;
        }
    }
}
