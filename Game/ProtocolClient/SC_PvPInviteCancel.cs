/*
 * Reads an sbyte result, then the inviter id and the target id as two ints.
 */
using VALBEZA;


namespace ProtocolClient
{
	public class SC_PvPInviteCancel : IReadMessage
	{
		public sbyte result;

		public int inviterId;

		public int targetId;

		public SC_PvPInviteCancel (OutStream buffer)
		{
			this.result = buffer.ReadSByte ();
			this.inviterId = buffer.ReadInt ();
			this.targetId = buffer.ReadInt ();
		}
	}
}
