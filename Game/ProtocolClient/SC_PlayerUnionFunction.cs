/*
 * Reads result and type as ints, then a flag byte. Only a flag of 1 fills a UnionPlayerInfo with
 * four ints and a unionInfo string; otherwise unionPlayerInfo stays null.
 */
using VALBEZA;


namespace ProtocolClient
{
	public class SC_PlayerUnionFunction : IReadMessage
	{
		public int result;

		public int type;

		public UnionPlayerInfo	unionPlayerInfo;

		public SC_PlayerUnionFunction (OutStream buffer)
		{
			this.result = buffer.ReadInt ();
			this.type = buffer.ReadInt ();
			sbyte b = buffer.ReadSByte ();
			if (b == 1) {
				this.unionPlayerInfo = new UnionPlayerInfo ();
				this.unionPlayerInfo.playerid = buffer.ReadInt ();
				this.unionPlayerInfo.playertype = buffer.ReadInt ();
				this.unionPlayerInfo.playergifts = buffer.ReadInt ();
				this.unionPlayerInfo.playerpoint = buffer.ReadInt ();
				this.unionPlayerInfo.unionInfo = buffer.ReadString ();
			}
		}
	}
}
