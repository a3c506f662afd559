/*
 * Reads a single generated nickname string from the stream.
 */
using VALBEZA;

namespace ProtocolClient
{
    public class SC_GenNickname : IReadMessage
    {
        public string name;

        public SC_GenNickname(OutStream buffer)
        {
            name = buffer.ReadString();
        }
    }
}
