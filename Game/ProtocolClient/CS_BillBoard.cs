/*
 * Sends one int, type, as four big-endian bytes under protocol 486, so the body is always four
 * bytes.
 */
namespace ProtocolClient
{
    /// <summary>
    /// 请求排行榜数据控制协议
    /// </summary>
    public class CS_BillBoard : IWriteMessage
    {
        public int type;//CS_BillBoard.type   
        public CS_BillBoard() { }
        public void write(VALBEZA.InStream buffer)
        {
            buffer.WriteInt(type);
        }
        public short getProtocol()
        {
            return 486;
        }
    }
}
