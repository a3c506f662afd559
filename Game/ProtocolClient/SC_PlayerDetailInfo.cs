/*
 * Reads an sbyte result and then, only if the next flag byte is 1, a flat PlayerDetailInfo made of
 * ints and strings, with no nested optional parts or counted lists. Its skills and items arrive as
 * single strings, not as arrays. If the flag is any other value, playerDetailInfo stays null and
 * reading stops right after the flag.
 */
using VALBEZA;


namespace ProtocolClient
{
	public class SC_PlayerDetailInfo : IReadMessage
	{
		public sbyte result;

		public PlayerDetailInfo playerDetailInfo;

		public SC_PlayerDetailInfo (OutStream buffer)
		{
			this.result = buffer.ReadSByte ();
			sbyte b = buffer.ReadSByte ();
			if (b == 1) {
				this.playerDetailInfo = new PlayerDetailInfo ();
				this.playerDetailInfo.playerid = buffer.ReadInt ();
				this.playerDetailInfo.playerIconId = buffer.ReadInt ();
				this.playerDetailInfo.name = buffer.ReadString ();
				this.playerDetailInfo.unionName = buffer.ReadString ();
				this.playerDetailInfo.unionIconId = buffer.ReadInt ();
				this.playerDetailInfo.unionId = buffer.ReadInt ();
				this.playerDetailInfo.skills = buffer.ReadString ();
				this.playerDetailInfo.items = buffer.ReadString ();
				this.playerDetailInfo.totalWin = buffer.ReadInt ();
				this.playerDetailInfo.totalStars = buffer.ReadInt ();
				this.playerDetailInfo.currentStage = buffer.ReadInt ();
				this.playerDetailInfo.pvpPoint = buffer.ReadInt ();
				this.playerDetailInfo.pvpPointTop = buffer.ReadInt ();
				this.playerDetailInfo.skillCount = buffer.ReadInt ();
				this.playerDetailInfo.itemCount = buffer.ReadInt ();
				this.playerDetailInfo.usualSkill = buffer.ReadInt ();
				this.playerDetailInfo.usualItem = buffer.ReadInt ();
				this.playerDetailInfo.provideGiftCount = buffer.ReadInt ();
				this.playerDetailInfo.pvpAllPointTop = buffer.ReadInt ();
			}
		}
	}
}
