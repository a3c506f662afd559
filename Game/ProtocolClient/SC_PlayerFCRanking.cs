using VALBEZA;


namespace ProtocolClient
{
	/// <summary>
	/// Decodes one page of a ranking. Paging fields are shorts, so page and total counts are capped
	/// at 32767.
	/// </summary>
	public class SC_PlayerFCRanking : IReadMessage
	{
		public short page;

		public short pageSize;

		public short totalPage;

		public short totalSize;

		public sbyte type;

		public PlayerFCRanking[] list;

		public long nextUpdateTime;

		public string seasonName;

		public long seasonRemainTime;

		public PlayerFCRanking[] selfList;

		public SC_PlayerFCRanking (OutStream buffer)
		{
			this.page = buffer.ReadShort ();
			this.pageSize = buffer.ReadShort ();
			this.totalPage = buffer.ReadShort ();
			this.totalSize = buffer.ReadShort ();
			this.type = buffer.ReadSByte ();
			// The list count is sent separately and may differ from pageSize, for example on the
			// last page.
			short num = buffer.ReadShort ();
			this.list = new PlayerFCRanking[(int)num];
			for (short num2 = 0; num2 < num; num2 += 1) {
				this.list [(int)num2] = new PlayerFCRanking ();
				this.list [(int)num2].rank = buffer.ReadInt ();
				this.list [(int)num2].playerId = buffer.ReadInt ();
				this.list [(int)num2].name = buffer.ReadString ();
				this.list [(int)num2].fc = buffer.ReadInt ();
				this.list [(int)num2].pvpPoint = buffer.ReadInt ();
				this.list [(int)num2].vipLevel = buffer.ReadSByte ();
				this.list [(int)num2].lastRank = buffer.ReadInt ();
				this.list [(int)num2].iconid = buffer.ReadInt ();
				this.list [(int)num2].unionid = buffer.ReadInt ();
				this.list [(int)num2].unioniconid = buffer.ReadInt ();
				this.list [(int)num2].unionname = buffer.ReadString ();
			}
			// These three fields sit between the two lists. Reading them out of order would
			// misparse selfList.
			this.nextUpdateTime = buffer.ReadLong ();
			this.seasonName = buffer.ReadString ();
			this.seasonRemainTime = buffer.ReadLong ();
			short num3 = buffer.ReadShort ();
			// selfList uses the same entry layout as list, and its count may be zero.
			this.selfList = new PlayerFCRanking[(int)num3];
			for (short num4 = 0; num4 < num3; num4 += 1) {
				this.selfList [(int)num4] = new PlayerFCRanking ();
				this.selfList [(int)num4].rank = buffer.ReadInt ();
				this.selfList [(int)num4].playerId = buffer.ReadInt ();
				this.selfList [(int)num4].name = buffer.ReadString ();
				this.selfList [(int)num4].fc = buffer.ReadInt ();
				this.selfList [(int)num4].pvpPoint = buffer.ReadInt ();
				this.selfList [(int)num4].vipLevel = buffer.ReadSByte ();
				this.selfList [(int)num4].lastRank = buffer.ReadInt ();
				this.selfList [(int)num4].iconid = buffer.ReadInt ();
				this.selfList [(int)num4].unionid = buffer.ReadInt ();
				this.selfList [(int)num4].unioniconid = buffer.ReadInt ();
				this.selfList [(int)num4].unionname = buffer.ReadString ();
			}
		}
	}
}
