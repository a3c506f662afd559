/*
 * Decodes one page of a ranking: five header fields, a short-counted list of PlayerFCRanking
 * entries, two long timing values around a season name, and a second short-counted list in the
 * same entry format. Both lists are always created, empty when their count is 0, and each entry is
 * eleven values read in the same order.
 */
using VALBEZA;


namespace ProtocolClient
{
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
			// The list length comes from its own count read later, not from pageSize or totalSize.
			this.page = buffer.ReadShort ();
			this.pageSize = buffer.ReadShort ();
			this.totalPage = buffer.ReadShort ();
			this.totalSize = buffer.ReadShort ();
			this.type = buffer.ReadSByte ();
			short list_length = buffer.ReadShort ();
			this.list = new PlayerFCRanking[list_length];
			for (short i = 0; i < list_length; i += 1) {
				this.list [i] = new PlayerFCRanking ();
				this.list [i].rank = buffer.ReadInt ();
				this.list [i].playerId = buffer.ReadInt ();
				this.list [i].name = buffer.ReadString ();
				this.list [i].fc = buffer.ReadInt ();
				this.list [i].pvpPoint = buffer.ReadInt ();
				this.list [i].vipLevel = buffer.ReadSByte ();
				this.list [i].lastRank = buffer.ReadInt ();
				this.list [i].iconid = buffer.ReadInt ();
				this.list [i].unionid = buffer.ReadInt ();
				this.list [i].unioniconid = buffer.ReadInt ();
				this.list [i].unionname = buffer.ReadString ();
			}
			// These three values sit between the two lists, so the first list must be read in full
			// before they can be.
			this.nextUpdateTime = buffer.ReadLong ();
			this.seasonName = buffer.ReadString ();
			this.seasonRemainTime = buffer.ReadLong ();
			// selfList uses the same eleven-value entry loop as list; both loops must stay in step
			// if the entry format changes.
			short selfList_length = buffer.ReadShort ();
			this.selfList = new PlayerFCRanking[selfList_length];
			for (short i = 0; i < selfList_length; i += 1) {
				this.selfList [i] = new PlayerFCRanking ();
				this.selfList [i].rank = buffer.ReadInt ();
				this.selfList [i].playerId = buffer.ReadInt ();
				this.selfList [i].name = buffer.ReadString ();
				this.selfList [i].fc = buffer.ReadInt ();
				this.selfList [i].pvpPoint = buffer.ReadInt ();
				this.selfList [i].vipLevel = buffer.ReadSByte ();
				this.selfList [i].lastRank = buffer.ReadInt ();
				this.selfList [i].iconid = buffer.ReadInt ();
				this.selfList [i].unionid = buffer.ReadInt ();
				this.selfList [i].unioniconid = buffer.ReadInt ();
				this.selfList [i].unionname = buffer.ReadString ();
			}
		}
	}
}
