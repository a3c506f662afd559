/*
 * Writes type and then index as two big-endian ints, an eight-byte body, under protocol 506.
 */
namespace ProtocolClient
{
    public class CS_BlackMarket : IWriteMessage
    {
        public int type;//CS_BlackMarket.type   
        public int index;//CS_BlackMarket.index   
        public CS_BlackMarket() { }
        public void write(VALBEZA.InStream buffer)
        {
            buffer.WriteInt(type);
            // Swapping these two writes changes the byte layout even though both fields are ints.
            buffer.WriteInt(index);
        }
        public short getProtocol()
        {
            return 506;
        }
    }
}
