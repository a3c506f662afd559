/*
 * Builds a fixed seven-byte body under protocol 323: sheet, page and pageSize as one signed byte
 * each, then version as a four-byte big-endian int.
 */
namespace ProtocolClient
{
    /// <summary>
    /// 请求背包物品协议
    /// </summary>
    public class CS_Bag : IWriteMessage
    {
        public sbyte sheet;//CS_Bag.sheet   
        public sbyte page;//CS_Bag.page   
        public sbyte pageSize;//CS_Bag.pageSize   
        public int version;//CS_Bag.version   
        public CS_Bag() { }
        public void write(VALBEZA.InStream buffer)
        {
            buffer.WriteSByte(sheet);
            buffer.WriteSByte(page);
            buffer.WriteSByte(pageSize);
            buffer.WriteInt(version);
        }
        public short getProtocol()
        {
            return 323;
        }
    }
}
