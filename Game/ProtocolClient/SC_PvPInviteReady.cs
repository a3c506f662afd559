/*
 * Reads a single int player id from the stream.
 */
using VALBEZA;


namespace ProtocolClient
{
	public class SC_PvPInviteReady : IReadMessage
	{
		public int playerId;

		public SC_PvPInviteReady (OutStream buffer)
		{
			this.playerId = buffer.ReadInt ();
		}
	}
}
