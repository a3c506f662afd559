/*
 * Outgoing message contract: write fields into a stream and supply the protocol number.
 */
using VALBEZA;

namespace ProtocolClient {

    public interface IWriteMessage
    {
        void write(InStream buffer);
        short getProtocol();
    }

}
