/*
 * Decodes a player's PVP summary: an int player id, then an optional PVPInfo with five int
 * counters and an optional record list. A flag byte comes before each optional part and a short
 * count before the records, so the nesting follows directly from the read order. Every record
 * reads 23 values: the p-prefixed side first, then the t-prefixed side.
 */
using VALBEZA;


namespace ProtocolClient
{
	public class SC_PVPInfo : IReadMessage
	{
		public int playerId;

		public PVPInfo info;

		public SC_PVPInfo (OutStream buffer)
		{
			this.playerId = buffer.ReadInt ();
			// A flag of 1 means a PVPInfo follows; any other value leaves info null, and the
			// constructor reads nothing further.
			sbyte info_null = buffer.ReadSByte ();
			if (info_null == 1) {
				this.info = new PVPInfo ();
				this.info.pvpPoint = buffer.ReadInt ();
				this.info.pvpTotal = buffer.ReadInt ();
				this.info.pvpWin = buffer.ReadInt ();
				this.info.pvpSuccessionMax = buffer.ReadInt ();
				this.info.pvpSuccession = buffer.ReadInt ();
				// The record list has its own flag, so info can be present while pvprecordlist
				// stays null; callers need to check both levels.
				sbyte info_pvprecordlist_null = buffer.ReadSByte ();
				if (info_pvprecordlist_null == 1) {
					this.info.pvprecordlist = new PVPRecordList ();
					// A count of 0 gives an empty array rather than null, and a short count caps
					// the list at 32767 records.
					short info_pvprecordlist_pvprecordlist_length = buffer.ReadShort ();
					this.info.pvprecordlist.pvprecordlist = new PVPRecordInfo[info_pvprecordlist_pvprecordlist_length];
					for (short i = 0; i < info_pvprecordlist_pvprecordlist_length; i += 1) {
						this.info.pvprecordlist.pvprecordlist [i] = new PVPRecordInfo ();
						// Record fields mix widths (sbyte, int, long, string), so adding or moving
						// one shifts every later read in this record and in the records after it.
						this.info.pvprecordlist.pvprecordlist [i].result = buffer.ReadSByte ();
						this.info.pvprecordlist.pvprecordlist [i].index = buffer.ReadInt ();
						this.info.pvprecordlist.pvprecordlist [i].fighttime = buffer.ReadLong ();
						this.info.pvprecordlist.pvprecordlist [i].playerid = buffer.ReadInt ();
						this.info.pvprecordlist.pvprecordlist [i].pname = buffer.ReadString ();
						this.info.pvprecordlist.pvprecordlist [i].piconid = buffer.ReadInt ();
						this.info.pvprecordlist.pvprecordlist [i].punionname = buffer.ReadString ();
						this.info.pvprecordlist.pvprecordlist [i].punionid = buffer.ReadInt ();
						this.info.pvprecordlist.pvprecordlist [i].prankpoint = buffer.ReadInt ();
						this.info.pvprecordlist.pvprecordlist [i].paddpoint = buffer.ReadInt ();
						this.info.pvprecordlist.pvprecordlist [i].pstar = buffer.ReadInt ();
						this.info.pvprecordlist.pvprecordlist [i].pskills = buffer.ReadString ();
						this.info.pvprecordlist.pvprecordlist [i].pitems = buffer.ReadString ();
						this.info.pvprecordlist.pvprecordlist [i].targetid = buffer.ReadInt ();
						this.info.pvprecordlist.pvprecordlist [i].tname = buffer.ReadString ();
						this.info.pvprecordlist.pvprecordlist [i].ticonid = buffer.ReadInt ();
						this.info.pvprecordlist.pvprecordlist [i].tunionname = buffer.ReadString ();
						this.info.pvprecordlist.pvprecordlist [i].tunionid = buffer.ReadInt ();
						this.info.pvprecordlist.pvprecordlist [i].trankpoint = buffer.ReadInt ();
						this.info.pvprecordlist.pvprecordlist [i].taddpoint = buffer.ReadInt ();
						this.info.pvprecordlist.pvprecordlist [i].tstar = buffer.ReadInt ();
						this.info.pvprecordlist.pvprecordlist [i].tskills = buffer.ReadString ();
						this.info.pvprecordlist.pvprecordlist [i].titems = buffer.ReadString ();
					}
				}
			}
		}
	}
}
