/*
 * Decodes one move reply entirely inside the constructor, descending through nested records in the
 * exact order they were written. Optional records carry a leading signed-byte flag where only 1
 * means present, and lists carry a short count. A Cell is an optional CellPoint followed by type
 * and state bytes, and this shape recurs in removals, additions and exchanges. After the move
 * header come an optional TurnResult of board changes, then optional self and target
 * GamingProperties with identical layouts, then two flat lists of buffs and damage. Every read is
 * positional, so changing one shifts all that follow.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_GameMove : IReadMessage
	{
		public sbyte ret;
		public int playerId;
		public CellPoint from;
		public CellPoint to;
		/// <summary>
		/// result holds the TurnResult tree and is unrelated to the leading ret byte; it stays null
		/// unless its flag is 1.
		/// </summary>
		public TurnResult result;
		public GamingProperties self;
		public GamingProperties target;
		public BuffList[] activeBuffList;
		public Damage[] damageList;

		public SC_GameMove(OutStream buffer)
		{
			ret = buffer.ReadSByte();
			playerId = buffer.ReadInt();
			// from and to are each optional: with flag 1, two signed bytes x and y follow;
			// otherwise the field stays null and only the flag is consumed.
			sbyte from_state = buffer.ReadSByte();
			if (from_state == 1) {
				from = new CellPoint();
				from.x = buffer.ReadSByte();
				from.y = buffer.ReadSByte();
			}
			sbyte to_state = buffer.ReadSByte();
			if (to_state == 1) {
				to = new CellPoint();
				to.x = buffer.ReadSByte();
				to.y = buffer.ReadSByte();
			}
			sbyte result_state = buffer.ReadSByte();
			if (result_state == 1) {
				result = new TurnResult();
				// Worked example: change count 1, remove count 0, add count 0 and exchange flag 0
				// produce one BoardChange with empty remove and add arrays and a null exchange,
				// then decoding moves to the self flag.
				short result_change_size = buffer.ReadShort();
				result.change = new BoardChange[result_change_size];
				for (short result_change_i = 0; result_change_i < result_change_size; result_change_i++) {
					result.change[result_change_i] = new BoardChange();
					// Each BoardChange is read as a remove list, an add list, then an optional
					// exchange, in that order.
					short result_change_i_remove_size = buffer.ReadShort();
					result.change[result_change_i].remove = new BoardRemove[result_change_i_remove_size];
					for (short result_change_i_remove_i = 0; result_change_i_remove_i < result_change_i_remove_size; result_change_i_remove_i++) {
						result.change[result_change_i].remove[result_change_i_remove_i] = new BoardRemove();
						// Each BoardRemove begins with its own Cell list; its type, cols, rows and
						// sourceId come only after every cell has been read.
						short result_change_i_remove_i_cellList_size = buffer.ReadShort();
						result.change[result_change_i].remove[result_change_i_remove_i].cellList = new Cell[result_change_i_remove_i_cellList_size];
						for (short result_change_i_remove_i_cellList_i = 0; result_change_i_remove_i_cellList_i < result_change_i_remove_i_cellList_size; result_change_i_remove_i_cellList_i++) {
							result.change[result_change_i].remove[result_change_i_remove_i].cellList[result_change_i_remove_i_cellList_i] = new Cell();
							// The point is optional per cell, but type and state are read for
							// every cell, so a null point still leaves those two values to
							// consume.
							sbyte result_change_i_remove_i_cellList_i_point_state = buffer.ReadSByte();
							if (result_change_i_remove_i_cellList_i_point_state == 1) {
								result.change[result_change_i].remove[result_change_i_remove_i].cellList[result_change_i_remove_i_cellList_i].point = new CellPoint();
								result.change[result_change_i].remove[result_change_i_remove_i].cellList[result_change_i_remove_i_cellList_i].point.x = buffer.ReadSByte();
								result.change[result_change_i].remove[result_change_i_remove_i].cellList[result_change_i_remove_i_cellList_i].point.y = buffer.ReadSByte();
							}
							result.change[result_change_i].remove[result_change_i_remove_i].cellList[result_change_i_remove_i_cellList_i].type = buffer.ReadSByte();
							result.change[result_change_i].remove[result_change_i_remove_i].cellList[result_change_i_remove_i_cellList_i].state = buffer.ReadSByte();
						}
						result.change[result_change_i].remove[result_change_i_remove_i].type = buffer.ReadSByte();
						// cols and rows are separate short-counted sbyte arrays; e.g. a cols count
						// of 2 and a rows count of 0 read two values and leave rows as an empty
						// array.
						short result_change_i_remove_i_cols_size = buffer.ReadShort();
						result.change[result_change_i].remove[result_change_i_remove_i].cols = new sbyte[result_change_i_remove_i_cols_size];
						for (short result_change_i_remove_i_cols_i = 0; result_change_i_remove_i_cols_i < result_change_i_remove_i_cols_size; result_change_i_remove_i_cols_i++) {
							result.change[result_change_i].remove[result_change_i_remove_i].cols[result_change_i_remove_i_cols_i] = buffer.ReadSByte();
						}
						short result_change_i_remove_i_rows_size = buffer.ReadShort();
						result.change[result_change_i].remove[result_change_i_remove_i].rows = new sbyte[result_change_i_remove_i_rows_size];
						for (short result_change_i_remove_i_rows_i = 0; result_change_i_remove_i_rows_i < result_change_i_remove_i_rows_size; result_change_i_remove_i_rows_i++) {
							result.change[result_change_i].remove[result_change_i_remove_i].rows[result_change_i_remove_i_rows_i] = buffer.ReadSByte();
						}
						// sourceId closes one BoardRemove; the next read is either the next
						// removal's cell count or, after the last one, this change's add count.
						result.change[result_change_i].remove[result_change_i_remove_i].sourceId = buffer.ReadInt();
					}
					// Added cells use the same Cell layout as removed ones: an optional point,
					// then type and state.
					short result_change_i_add_size = buffer.ReadShort();
					result.change[result_change_i].add = new Cell[result_change_i_add_size];
					for (short result_change_i_add_i = 0; result_change_i_add_i < result_change_i_add_size; result_change_i_add_i++) {
						result.change[result_change_i].add[result_change_i_add_i] = new Cell();
						sbyte result_change_i_add_i_point_state = buffer.ReadSByte();
						if (result_change_i_add_i_point_state == 1) {
							result.change[result_change_i].add[result_change_i_add_i].point = new CellPoint();
							result.change[result_change_i].add[result_change_i_add_i].point.x = buffer.ReadSByte();
							result.change[result_change_i].add[result_change_i_add_i].point.y = buffer.ReadSByte();
						}
						result.change[result_change_i].add[result_change_i_add_i].type = buffer.ReadSByte();
						result.change[result_change_i].add[result_change_i_add_i].state = buffer.ReadSByte();
					}
					// With a flag other than 1, exchange stays null and the loop moves to the next
					// BoardChange.
					sbyte result_change_i_exchange_state = buffer.ReadSByte();
					if (result_change_i_exchange_state == 1) {
						result.change[result_change_i].exchange = new BoardExchange();
						short result_change_i_exchange_exchangeList_size = buffer.ReadShort();
						result.change[result_change_i].exchange.exchangeList = new Exchange[result_change_i_exchange_exchangeList_size];
						for (short result_change_i_exchange_exchangeList_i = 0; result_change_i_exchange_exchangeList_i < result_change_i_exchange_exchangeList_size; result_change_i_exchange_exchangeList_i++) {
							result.change[result_change_i].exchange.exchangeList[result_change_i_exchange_exchangeList_i] = new Exchange();
							// exchangeFrom and exchangeTo each have two nested flags, one for the
							// Cell and one for its point. E.g. flags 1 then 0 create exchangeFrom
							// with a null point and go straight to its type and state, while a
							// first flag of 0 skips the Cell entirely.
							sbyte result_change_i_exchange_exchangeList_i_exchangeFrom_state = buffer.ReadSByte();
							if (result_change_i_exchange_exchangeList_i_exchangeFrom_state == 1) {
								result.change[result_change_i].exchange.exchangeList[result_change_i_exchange_exchangeList_i].exchangeFrom = new Cell();
								sbyte result_change_i_exchange_exchangeList_i_exchangeFrom_point_state = buffer.ReadSByte();
								if (result_change_i_exchange_exchangeList_i_exchangeFrom_point_state == 1) {
									result.change[result_change_i].exchange.exchangeList[result_change_i_exchange_exchangeList_i].exchangeFrom.point = new CellPoint();
									result.change[result_change_i].exchange.exchangeList[result_change_i_exchange_exchangeList_i].exchangeFrom.point.x = buffer.ReadSByte();
									result.change[result_change_i].exchange.exchangeList[result_change_i_exchange_exchangeList_i].exchangeFrom.point.y = buffer.ReadSByte();
								}
								result.change[result_change_i].exchange.exchangeList[result_change_i_exchange_exchangeList_i].exchangeFrom.type = buffer.ReadSByte();
								result.change[result_change_i].exchange.exchangeList[result_change_i_exchange_exchangeList_i].exchangeFrom.state = buffer.ReadSByte();
							}
							// exchangeTo is read after exchangeFrom under the identical two-flag
							// rule.
							sbyte result_change_i_exchange_exchangeList_i_exchangeTo_state = buffer.ReadSByte();
							if (result_change_i_exchange_exchangeList_i_exchangeTo_state == 1) {
								result.change[result_change_i].exchange.exchangeList[result_change_i_exchange_exchangeList_i].exchangeTo = new Cell();
								sbyte result_change_i_exchange_exchangeList_i_exchangeTo_point_state = buffer.ReadSByte();
								if (result_change_i_exchange_exchangeList_i_exchangeTo_point_state == 1) {
									result.change[result_change_i].exchange.exchangeList[result_change_i_exchange_exchangeList_i].exchangeTo.point = new CellPoint();
									result.change[result_change_i].exchange.exchangeList[result_change_i_exchange_exchangeList_i].exchangeTo.point.x = buffer.ReadSByte();
									result.change[result_change_i].exchange.exchangeList[result_change_i_exchange_exchangeList_i].exchangeTo.point.y = buffer.ReadSByte();
								}
								result.change[result_change_i].exchange.exchangeList[result_change_i_exchange_exchangeList_i].exchangeTo.type = buffer.ReadSByte();
								result.change[result_change_i].exchange.exchangeList[result_change_i_exchange_exchangeList_i].exchangeTo.state = buffer.ReadSByte();
							}
						}
						// type and sourceId follow the whole exchangeList and are read only when
						// the exchange flag was 1.
						result.change[result_change_i].exchange.type = buffer.ReadSByte();
						result.change[result_change_i].exchange.sourceId = buffer.ReadInt();
					}
				}
			}
			// self and target share the GamingProperties layout: hp and hpMax, optional magic,
			// buff list, cd list, then atk last.
			sbyte self_state = buffer.ReadSByte();
			if (self_state == 1) {
				self = new GamingProperties();
				self.hp = buffer.ReadInt();
				self.hpMax = buffer.ReadInt();
				// magic's int array is read only when its own flag is 1; otherwise the next read
				// is the buffList count.
				sbyte self_magic_state = buffer.ReadSByte();
				if (self_magic_state == 1) {
					self.magic = new GamingMagic();
					short self_magic_value_size = buffer.ReadShort();
					self.magic.value = new int[self_magic_value_size];
					for (short self_magic_value_i = 0; self_magic_value_i < self_magic_value_size; self_magic_value_i++) {
						self.magic.value[self_magic_value_i] = buffer.ReadInt();
					}
				}
				short self_buffList_size = buffer.ReadShort();
				self.buffList = new GamingBuff[self_buffList_size];
				for (short self_buffList_i = 0; self_buffList_i < self_buffList_size; self_buffList_i++) {
					self.buffList[self_buffList_i] = new GamingBuff();
					// Each buff entry is an int buffId followed by a single signed byte turn.
					self.buffList[self_buffList_i].buffId = buffer.ReadInt();
					self.buffList[self_buffList_i].turn = buffer.ReadSByte();
				}
				// cdList entries mirror buff entries: an int skillId, then a signed byte turn.
				short self_cdList_size = buffer.ReadShort();
				self.cdList = new CD[self_cdList_size];
				for (short self_cdList_i = 0; self_cdList_i < self_cdList_size; self_cdList_i++) {
					self.cdList[self_cdList_i] = new CD();
					self.cdList[self_cdList_i].skillId = buffer.ReadInt();
					self.cdList[self_cdList_i].turn = buffer.ReadSByte();
				}
				// atk comes after both lists, so reading it earlier would misalign every later
				// field.
				self.atk = buffer.ReadInt();
			}
			sbyte target_state = buffer.ReadSByte();
			// target is decoded with the same steps as self; a flag other than 1 leaves it null,
			// and the next read is the activeBuffList count.
			if (target_state == 1) {
				target = new GamingProperties();
				target.hp = buffer.ReadInt();
				target.hpMax = buffer.ReadInt();
				sbyte target_magic_state = buffer.ReadSByte();
				if (target_magic_state == 1) {
					target.magic = new GamingMagic();
					short target_magic_value_size = buffer.ReadShort();
					target.magic.value = new int[target_magic_value_size];
					for (short target_magic_value_i = 0; target_magic_value_i < target_magic_value_size; target_magic_value_i++) {
						target.magic.value[target_magic_value_i] = buffer.ReadInt();
					}
				}
				short target_buffList_size = buffer.ReadShort();
				target.buffList = new GamingBuff[target_buffList_size];
				for (short target_buffList_i = 0; target_buffList_i < target_buffList_size; target_buffList_i++) {
					target.buffList[target_buffList_i] = new GamingBuff();
					target.buffList[target_buffList_i].buffId = buffer.ReadInt();
					target.buffList[target_buffList_i].turn = buffer.ReadSByte();
				}
				short target_cdList_size = buffer.ReadShort();
				target.cdList = new CD[target_cdList_size];
				for (short target_cdList_i = 0; target_cdList_i < target_cdList_size; target_cdList_i++) {
					target.cdList[target_cdList_i] = new CD();
					target.cdList[target_cdList_i].skillId = buffer.ReadInt();
					target.cdList[target_cdList_i].turn = buffer.ReadSByte();
				}
				target.atk = buffer.ReadInt();
			}
			// activeBuffList is read regardless of the earlier flags; each entry is an int
			// playerid followed by its own short-counted int list.
			short activeBuffList_size = buffer.ReadShort();
			activeBuffList = new BuffList[activeBuffList_size];
			for (short activeBuffList_i = 0; activeBuffList_i < activeBuffList_size; activeBuffList_i++) {
				activeBuffList[activeBuffList_i] = new BuffList();
				activeBuffList[activeBuffList_i].playerid = buffer.ReadInt();
				short activeBuffList_i_buffIdList_size = buffer.ReadShort();
				activeBuffList[activeBuffList_i].buffIdList = new int[activeBuffList_i_buffIdList_size];
				// E.g. an inner count of 3 reads three ints into buffIdList before the next
				// entry's playerid.
				for (short activeBuffList_i_buffIdList_i = 0; activeBuffList_i_buffIdList_i < activeBuffList_i_buffIdList_size; activeBuffList_i_buffIdList_i++) {
					activeBuffList[activeBuffList_i].buffIdList[activeBuffList_i_buffIdList_i] = buffer.ReadInt();
				}
			}
			// Damage entries here have no per-element flag, unlike SC_GameDamage, so all six
			// fields are read for every entry.
			short damageList_size = buffer.ReadShort();
			damageList = new Damage[damageList_size];
			// A zero count leaves damageList an empty array; this loop holds the last reads of the
			// message.
			for (short damageList_i = 0; damageList_i < damageList_size; damageList_i++) {
				damageList[damageList_i] = new Damage();
				damageList[damageList_i].playerId = buffer.ReadInt();
				damageList[damageList_i].type = buffer.ReadSByte();
				damageList[damageList_i].damageValue = buffer.ReadInt();
				damageList[damageList_i].remainHP = buffer.ReadInt();
				damageList[damageList_i].sourceId = buffer.ReadInt();
				damageList[damageList_i].sourcePlayerId = buffer.ReadInt();
			}
		}
	}
}
