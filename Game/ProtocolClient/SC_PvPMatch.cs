/*
 * Reads one flag byte and, only when it is 1, a ten-field Role for target in the same layout
 * SC_PvPInviteNotify reads for inviter; otherwise target stays null.
 */
using VALBEZA;


namespace ProtocolClient
{
	public class SC_PvPMatch : IReadMessage
	{
		public Role target;

		public SC_PvPMatch (OutStream buffer)
		{
			sbyte b = buffer.ReadSByte ();
			if (b == 1) {
				this.target = new Role ();
				this.target.id = buffer.ReadInt ();
				this.target.name = buffer.ReadString ();
				this.target.power = buffer.ReadShort ();
				this.target.fa = buffer.ReadInt ();
				this.target.silver = buffer.ReadLong ();
				this.target.gold = buffer.ReadLong ();
				this.target.gender = buffer.ReadSByte ();
				this.target.pvpPoint = buffer.ReadInt ();
				this.target.iconId = buffer.ReadInt ();
				this.target.nameModifyTimes = buffer.ReadShort ();
			}
		}
	}
}
