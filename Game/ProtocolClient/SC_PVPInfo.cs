using VALBEZA;


namespace ProtocolClient
{
	/// <summary>
	/// Decodes PvP stats for one player. The layout matches the PvP block in SC_PlayerDetail.
	/// </summary>
	public class SC_PVPInfo : IReadMessage
	{
		public int playerId;

		public PVPInfo info;

		public SC_PVPInfo (OutStream buffer)
		{
			this.playerId = buffer.ReadInt ();
			// Only a flag of 1 means stats follow. Otherwise info stays null and nothing else is
			// read.
			sbyte b = buffer.ReadSByte ();
			if (b == 1) {
				this.info = new PVPInfo ();
				this.info.pvpPoint = buffer.ReadInt ();
				this.info.pvpTotal = buffer.ReadInt ();
				this.info.pvpWin = buffer.ReadInt ();
				this.info.pvpSuccessionMax = buffer.ReadInt ();
				this.info.pvpSuccession = buffer.ReadInt ();
				// The record list is optional and stays null when it is absent.
				sbyte b2 = buffer.ReadSByte ();
				if (b2 == 1) {
					this.info.pvprecordlist = new PVPRecordList ();
					short num = buffer.ReadShort ();
					this.info.pvprecordlist.pvprecordlist = new PVPRecordInfo[(int)num];
					// Each record is read in a fixed order: result, index, fighttime, then the
					// player side followed by the target side.
					for (short num2 = 0; num2 < num; num2 += 1) {
						this.info.pvprecordlist.pvprecordlist [(int)num2] = new PVPRecordInfo ();
						this.info.pvprecordlist.pvprecordlist [(int)num2].result = buffer.ReadSByte ();
						this.info.pvprecordlist.pvprecordlist [(int)num2].index = buffer.ReadInt ();
						this.info.pvprecordlist.pvprecordlist [(int)num2].fighttime = buffer.ReadLong ();
						this.info.pvprecordlist.pvprecordlist [(int)num2].playerid = buffer.ReadInt ();
						this.info.pvprecordlist.pvprecordlist [(int)num2].pname = buffer.ReadString ();
						this.info.pvprecordlist.pvprecordlist [(int)num2].piconid = buffer.ReadInt ();
						this.info.pvprecordlist.pvprecordlist [(int)num2].punionname = buffer.ReadString ();
						this.info.pvprecordlist.pvprecordlist [(int)num2].punionid = buffer.ReadInt ();
						this.info.pvprecordlist.pvprecordlist [(int)num2].prankpoint = buffer.ReadInt ();
						this.info.pvprecordlist.pvprecordlist [(int)num2].paddpoint = buffer.ReadInt ();
						this.info.pvprecordlist.pvprecordlist [(int)num2].pstar = buffer.ReadInt ();
						this.info.pvprecordlist.pvprecordlist [(int)num2].pskills = buffer.ReadString ();
						this.info.pvprecordlist.pvprecordlist [(int)num2].pitems = buffer.ReadString ();
						this.info.pvprecordlist.pvprecordlist [(int)num2].targetid = buffer.ReadInt ();
						this.info.pvprecordlist.pvprecordlist [(int)num2].tname = buffer.ReadString ();
						this.info.pvprecordlist.pvprecordlist [(int)num2].ticonid = buffer.ReadInt ();
						this.info.pvprecordlist.pvprecordlist [(int)num2].tunionname = buffer.ReadString ();
						this.info.pvprecordlist.pvprecordlist [(int)num2].tunionid = buffer.ReadInt ();
						this.info.pvprecordlist.pvprecordlist [(int)num2].trankpoint = buffer.ReadInt ();
						this.info.pvprecordlist.pvprecordlist [(int)num2].taddpoint = buffer.ReadInt ();
						this.info.pvprecordlist.pvprecordlist [(int)num2].tstar = buffer.ReadInt ();
						this.info.pvprecordlist.pvprecordlist [(int)num2].tskills = buffer.ReadString ();
						this.info.pvprecordlist.pvprecordlist [(int)num2].titems = buffer.ReadString ();
					}
				}
			}
		}
	}
}
