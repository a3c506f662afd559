/*
 * Reads two ints: the inviter id first and the target id second.
 */
using VALBEZA;


namespace ProtocolClient
{
	public class SC_PvPInvitePrepare : IReadMessage
	{
		public int inviterId;

		public int targetId;

		public SC_PvPInvitePrepare (OutStream buffer)
		{
			this.inviterId = buffer.ReadInt ();
			this.targetId = buffer.ReadInt ();
		}
	}
}
