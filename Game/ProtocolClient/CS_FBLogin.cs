/*
 * Writes sid and then useInfoId as two length-prefixed UTF-8 strings under protocol 3085.
 */
namespace ProtocolClient
{
    /// <summary>
    /// FB登陆协议
    /// </summary>
    public class CS_FBLogin : IWriteMessage
    {
        /// <summary>
        /// 登陆用sid
        /// </summary>
        public string sid;
        /// <summary>
        /// 登陆用ID
        /// </summary>
        public string useInfoId;
        public CS_FBLogin() { }
        public void write(VALBEZA.InStream buffer)
        {
            // A null string sends a zero length. A string over 4096 encoded bytes throws
            // InvalidStringException.
            buffer.WriteString(sid);
            buffer.WriteString(useInfoId);
        }
        public short getProtocol()
        {
            return 3085;
        }
    }
}
