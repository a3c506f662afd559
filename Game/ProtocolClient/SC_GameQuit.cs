/*
 * Reads a quit notice from the stream: a player id followed by a one-byte reason.
 */
using VALBEZA;

namespace ProtocolClient
{
    public class SC_GameQuit : IReadMessage
    {
        public int playerId;
        public sbyte reason;

        public SC_GameQuit(OutStream buffer)
        {
            playerId = buffer.ReadInt();
            reason = buffer.ReadSByte();
        }
    }
}
