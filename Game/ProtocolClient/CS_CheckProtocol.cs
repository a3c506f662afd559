/*
 * Sends version as a single eight-byte big-endian long under protocol 3073, so the body is always
 * eight bytes.
 */
namespace ProtocolClient
{
    /// <summary>
    /// Protocol checking
    /// </summary>
    public class CS_CheckProtocol : IWriteMessage
    {
        public long version;//CS_CheckProtocol.version   
        public CS_CheckProtocol() { }
        public void write(VALBEZA.InStream buffer)
        {
            buffer.WriteLong(version);
        }
        public short getProtocol()
        {
            return 3073;
        }
    }
}
