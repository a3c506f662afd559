/*
 * Sends a single int, type, as a four-byte body under protocol 504.
 */
namespace ProtocolClient
{
    public class CS_BlackMarketlist : IWriteMessage
    {
        public int type;//CS_BlackMarketlist.type   
        public CS_BlackMarketlist() { }
        public void write(VALBEZA.InStream buffer)
        {
            buffer.WriteInt(type);
        }
        public short getProtocol()
        {
            return 504;
        }
    }
}
