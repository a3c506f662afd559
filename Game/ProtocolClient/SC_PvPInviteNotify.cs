/*
 * Reads one flag byte. Only when it is 1 does a Role follow, in the same ten-field layout
 * SC_PlayerDetail reads for info.role; otherwise inviter stays null.
 */
using VALBEZA;


namespace ProtocolClient
{
	public class SC_PvPInviteNotify : IReadMessage
	{
		public Role inviter;

		public SC_PvPInviteNotify (OutStream buffer)
		{
			sbyte b = buffer.ReadSByte ();
			if (b == 1) {
				this.inviter = new Role ();
				this.inviter.id = buffer.ReadInt ();
				this.inviter.name = buffer.ReadString ();
				this.inviter.power = buffer.ReadShort ();
				this.inviter.fa = buffer.ReadInt ();
				this.inviter.silver = buffer.ReadLong ();
				this.inviter.gold = buffer.ReadLong ();
				this.inviter.gender = buffer.ReadSByte ();
				this.inviter.pvpPoint = buffer.ReadInt ();
				this.inviter.iconId = buffer.ReadInt ();
				this.inviter.nameModifyTimes = buffer.ReadShort ();
			}
		}
	}
}
