/*
 * Decodes a session close notice holding a single signed-byte type.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_SESSION_CLOSE : IReadMessage
	{
		public sbyte type;
		public SC_SESSION_CLOSE(OutStream buffer)
		{
			this.type = buffer.ReadSByte();
		}
	}
}
