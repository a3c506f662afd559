/*
 * Writes pId as a length-prefixed string under protocol 295. A null pId is sent as length zero.
 */
namespace ProtocolClient
{
    /// <summary>
    /// 卸装备请求协议
    /// </summary>
    public class CS_AvatarItemOff : IWriteMessage
    {
        /**投掷物ID*/
        public string pId;//CS_AvatarItemOff.pId   
        public CS_AvatarItemOff() {  }
        public void write(VALBEZA.InStream buffer)
        {
            buffer.WriteString(pId);
        }
        public short getProtocol()
        {
            return 295;
        }
    }
}
