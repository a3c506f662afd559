/*
 * Reads two ints from the stream: playerId first, then id.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_GameChat : IReadMessage
	{
		public int playerId;
		public int id;

		public SC_GameChat(OutStream buffer)
		{
			playerId = buffer.ReadInt();
			id = buffer.ReadInt();
		}
	}
}
