/*
 * Serializes one key string as a two-byte length plus UTF-8 bytes and reports protocol 457.
 */
namespace ProtocolClient
{
    /// <summary>
    /// 领取礼包码封包
    /// </summary>
    public class CS_ApplyKey : IWriteMessage
    {
        public string key;
        public CS_ApplyKey() { }
        public void write(VALBEZA.InStream buffer)
        {
            buffer.WriteString(key);
        }
        public short getProtocol()
        {
            return 457;
        }
    }
}
