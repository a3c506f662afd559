/*
 * Reads an sbyte result and then an int player id.
 */
using VALBEZA;


namespace ProtocolClient
{
	public class SC_PvPInvite : IReadMessage
	{
		public sbyte result;

		public int playerId;

		public SC_PvPInvite (OutStream buffer)
		{
			this.result = buffer.ReadSByte ();
			this.playerId = buffer.ReadInt ();
		}
	}
}
