/*
 * Heartbeat carrying one 64-bit timestamp, read from and written to the stream symmetrically,
 * under protocol 235.
 */
using VALBEZA;

namespace ProtocolClient {

    public class SESSION_HB: IReadMessage, IWriteMessage {
        public long timestamp;

        public SESSION_HB(OutStream buffer) {
            this.timestamp = buffer.ReadLong();
        }

        public void write(InStream buffer) {
            buffer.WriteLong(this.timestamp);
        }

        public short getProtocol() {
            return 235;
        }
    }

}
