/*
 * Reads the reply to a skill use: a result byte, the acting player and skill ids, and a parameter
 * string. After these come an optional board result, optional self and target snapshots, the buff
 * lists, a damage list and a final cooldown byte. Here the board result is read before the
 * snapshots, whereas the turn message reads it last, so the two parsers share block layouts but
 * not block order. Each optional block is created only when its flag byte is 1, and each list is
 * sized by a preceding short count, so zero yields an empty array.
 */
using VALBEZA;

namespace ProtocolClient
{
    public class SC_GameUseSkill : IReadMessage
    {
        public sbyte ret;
        public int playerId;
        public int skillId;
        public string skillParams;
        public TurnResult result;
        public GamingProperties self;
        public GamingProperties target;
        public BuffList[] activeBuffList;
        public Damage[] damageList;
        public sbyte cd;

        public SC_GameUseSkill(OutStream buffer)
        {
            // ret is read first, and the remaining fields are read regardless of its value.
            ret = buffer.ReadSByte();
            playerId = buffer.ReadInt();
            skillId = buffer.ReadInt();
            // The parameters arrive as a single string, and nothing here parses it further.
            skillParams = buffer.ReadString();
            sbyte result_flag;
            result_flag = buffer.ReadSByte();
            // With any flag other than 1, result stays null and the next read is the self flag.
            if (result_flag == 1)
            {
                result = new TurnResult();
                short result_change_length;
                result_change_length = buffer.ReadShort();
                // Example: a change count of 2 reads two full BoardChange blocks back to back,
                // each with its own remove count, add count and exchange flag.
                result.change = new BoardChange[result_change_length];

                for (short h = 0; h < result_change_length; h++)
                {
                    result.change[h] = new BoardChange();
                    short result_change_remove_length;
                    result_change_remove_length = buffer.ReadShort();
                    // Remove groups are read before the added cells of the same change.
                    result.change[h].remove = new BoardRemove[result_change_remove_length];

                    for (short i = 0; i < result_change_remove_length; i++)
                    {
                        result.change[h].remove[i] = new BoardRemove();
                        short result_change_remove_cellList_length;
                        result_change_remove_cellList_length = buffer.ReadShort();
                        result.change[h].remove[i].cellList = new Cell[result_change_remove_cellList_length];

                        for (short j = 0; j < result_change_remove_cellList_length; j++)
                        {
                            result.change[h].remove[i].cellList[j] = new Cell();
                            sbyte result_change_remove_cellList_point_flag;
                            result_change_remove_cellList_point_flag = buffer.ReadSByte();
                            // Flag 0 leaves the cell's point null, and type and state are read
                            // straight after. Flag 1 reads x, then y, first.
                            if (result_change_remove_cellList_point_flag == 1)
                            {
                                result.change[h].remove[i].cellList[j].point = new CellPoint();
                                result.change[h].remove[i].cellList[j].point.x = buffer.ReadSByte();
                                result.change[h].remove[i].cellList[j].point.y = buffer.ReadSByte();
                            }
                            result.change[h].remove[i].cellList[j].type = buffer.ReadSByte();
                            result.change[h].remove[i].cellList[j].state = buffer.ReadSByte();
                        }
                        // The group type comes only after all its cells, followed by the columns,
                        // the rows and the source id.
                        result.change[h].remove[i].type = buffer.ReadSByte();
                        short result_change_remove_cols_length;
                        result_change_remove_cols_length = buffer.ReadShort();
                        // Columns and rows are both short-counted signed-byte arrays. A group with
                        // 3 columns and 0 rows reads three bytes into cols and gives rows an empty
                        // array.
                        result.change[h].remove[i].cols = new sbyte[result_change_remove_cols_length];

                        for (short k = 0; k < result_change_remove_cols_length; k++)
                        {
                            result.change[h].remove[i].cols[k] = buffer.ReadSByte();
                        }
                        short result_change_remove_rows_length;
                        result_change_remove_rows_length = buffer.ReadShort();
                        result.change[h].remove[i].rows = new sbyte[result_change_remove_rows_length];
                        for (short L = 0; L < result_change_remove_rows_length; L++)
                        {
                            result.change[h].remove[i].rows[L] = buffer.ReadSByte();
                        }
                        // This is the last value of a remove group; the next group or the add
                        // count follows.
                        result.change[h].remove[i].sourceId = buffer.ReadInt();
                    }
                    short result_change_add_length;
                    result_change_add_length = buffer.ReadShort();
                    // Added cells use the same cell layout as removed ones.
                    result.change[h].add = new Cell[result_change_add_length];

                    for (short m = 0; m < result_change_add_length; m++)
                    {
                        result.change[h].add[m] = new Cell();
                        sbyte result_change_add_point_flag;
                        result_change_add_point_flag = buffer.ReadSByte();
                        if (result_change_add_point_flag == 1)
                        {
                            result.change[h].add[m].point = new CellPoint();
                            result.change[h].add[m].point.x = buffer.ReadSByte();
                            result.change[h].add[m].point.y = buffer.ReadSByte();
                        }
                        result.change[h].add[m].type = buffer.ReadSByte();
                        result.change[h].add[m].state = buffer.ReadSByte();
                    }
                    sbyte result_change_exchange_flag;
                    result_change_exchange_flag = buffer.ReadSByte();
                    // Exchange is optional per change. When it is absent, nothing of it is read
                    // and the next change, if any, begins.
                    if (result_change_exchange_flag == 1)
                    {
                        result.change[h].exchange = new BoardExchange();
                        short result_change_exchange_exchangeList_length;
                        result_change_exchange_exchangeList_length = buffer.ReadShort();
                        result.change[h].exchange.exchangeList = new Exchange[result_change_exchange_exchangeList_length];

                        for (short n = 0; n < result_change_exchange_exchangeList_length; n++)
                        {
                            result.change[h].exchange.exchangeList[n] = new Exchange();
                            sbyte result_change_exchange_exchangeList_exchangeFrom_flag;
                            result_change_exchange_exchangeList_exchangeFrom_flag = buffer.ReadSByte();
                            // The from and to ends each have their own flag, and each end's point
                            // has a further flag, so up to four flag bytes are read per exchange
                            // entry.
                            if (result_change_exchange_exchangeList_exchangeFrom_flag == 1)
                            {
                                result.change[h].exchange.exchangeList[n].exchangeFrom = new Cell();
                                sbyte result_change_exchange_exchangeList_exchangeFrom_point_flag;
                                result_change_exchange_exchangeList_exchangeFrom_point_flag = buffer.ReadSByte();
                                if (result_change_exchange_exchangeList_exchangeFrom_point_flag == 1)
                                {
                                    result.change[h].exchange.exchangeList[n].exchangeFrom.point = new CellPoint();
                                    result.change[h].exchange.exchangeList[n].exchangeFrom.point.x = buffer.ReadSByte();
                                    result.change[h].exchange.exchangeList[n].exchangeFrom.point.y = buffer.ReadSByte();
                                }
                                result.change[h].exchange.exchangeList[n].exchangeFrom.type = buffer.ReadSByte();
                                result.change[h].exchange.exchangeList[n].exchangeFrom.state = buffer.ReadSByte();
                            }
                            sbyte result_change_exchange_exchangeList_exchangeTo_flag;
                            result_change_exchange_exchangeList_exchangeTo_flag = buffer.ReadSByte();
                            // Read whether or not the from end was present.
                            if (result_change_exchange_exchangeList_exchangeTo_flag == 1)
                            {
                                result.change[h].exchange.exchangeList[n].exchangeTo = new Cell();
                                sbyte result_change_exchange_exchangeList_exchangeTo_point_flag;
                                result_change_exchange_exchangeList_exchangeTo_point_flag = buffer.ReadSByte();
                                if (result_change_exchange_exchangeList_exchangeTo_point_flag == 1)
                                {
                                    result.change[h].exchange.exchangeList[n].exchangeTo.point = new CellPoint();
                                    result.change[h].exchange.exchangeList[n].exchangeTo.point.x = buffer.ReadSByte();
                                    result.change[h].exchange.exchangeList[n].exchangeTo.point.y = buffer.ReadSByte();
                                }
                                result.change[h].exchange.exchangeList[n].exchangeTo.type = buffer.ReadSByte();
                                result.change[h].exchange.exchangeList[n].exchangeTo.state = buffer.ReadSByte();
                            }
                        }
                        // The type and source id apply to the exchange as a whole and follow its
                        // full list.
                        result.change[h].exchange.type = buffer.ReadSByte();
                        result.change[h].exchange.sourceId = buffer.ReadInt();
                    }
                }
            }
            sbyte self_flag;
            self_flag = buffer.ReadSByte();
            // Self is read as hp, hpMax, optional magic, the buff list, the cooldown list and atk,
            // but only when this flag is 1.
            if (self_flag == 1)
            {
                self = new GamingProperties();
                self.hp = buffer.ReadInt();
                self.hpMax = buffer.ReadInt();
                sbyte self_magic_flag;
                self_magic_flag = buffer.ReadSByte();
                // Magic has its own flag, so self can exist while self.magic is null.
                if (self_magic_flag == 1)
                {
                    self.magic = new GamingMagic();
                    short self_magic_value_length;
                    self_magic_value_length = buffer.ReadShort();
                    self.magic.value = new int[self_magic_value_length];

                    for (short o = 0; o < self_magic_value_length; o++)
                    {
                        self.magic.value[o] = buffer.ReadInt();
                    }
                }
                short self_buffList_length;
                self_buffList_length = buffer.ReadShort();
                // The buff and cooldown lists are read whether or not magic was present. Each
                // entry pairs an int id with a signed-byte turn.
                self.buffList = new GamingBuff[self_buffList_length];

                for (short p = 0; p < self_buffList_length; p++)
                {
                    self.buffList[p] = new GamingBuff();
                    self.buffList[p].buffId = buffer.ReadInt();
                    self.buffList[p].turn = buffer.ReadSByte();
                }
                short self_cdList_length;
                self_cdList_length = buffer.ReadShort();
                self.cdList = new CD[self_cdList_length];
                for (short q = 0; q < self_cdList_length; q++)
                {
                    self.cdList[q] = new CD();
                    self.cdList[q].skillId = buffer.ReadInt();
                    self.cdList[q].turn = buffer.ReadSByte();
                }
                // atk is read last in the snapshot, so it depends on both list counts being
                // consumed exactly.
                self.atk = buffer.ReadInt();
            }
            sbyte target_flag;
            target_flag = buffer.ReadSByte();
            // Target is read with exactly the same steps as self, under its own flag; an absent
            // self does not skip it.
            if (target_flag == 1)
            {
                target = new GamingProperties();
                target.hp = buffer.ReadInt();
                target.hpMax = buffer.ReadInt();
                sbyte target_magic_flag;
                target_magic_flag = buffer.ReadSByte();
                if (target_magic_flag == 1)
                {
                    target.magic = new GamingMagic();
                    short target_magic_value_length;
                    target_magic_value_length = buffer.ReadShort();
                    target.magic.value = new int[target_magic_value_length];
                    for (short t = 0; t < target_magic_value_length; t++)
                    {
                        target.magic.value[t] = buffer.ReadInt();
                    }
                }
                short target_buffList_length;
                target_buffList_length = buffer.ReadShort();
                target.buffList = new GamingBuff[target_buffList_length];
                for (short u = 0; u < target_buffList_length; u++)
                {
                    target.buffList[u] = new GamingBuff();
                    target.buffList[u].buffId = buffer.ReadInt();
                    target.buffList[u].turn = buffer.ReadSByte();
                }
                short target_cdList_length;
                target_cdList_length = buffer.ReadShort();
                target.cdList = new CD[target_cdList_length];

                for (short v = 0; v < target_cdList_length; v++)
                {
                    target.cdList[v] = new CD();
                    target.cdList[v].skillId = buffer.ReadInt();
                    target.cdList[v].turn = buffer.ReadSByte();
                }
                target.atk = buffer.ReadInt();
            }
            short activeBuffList_length;
            // This list has no presence flag and is always read.
            activeBuffList_length = buffer.ReadShort();
            activeBuffList = new BuffList[activeBuffList_length];

            for (short w = 0; w < activeBuffList_length; w++)
            {
                activeBuffList[w] = new BuffList();
                activeBuffList[w].playerid = buffer.ReadInt();
                short activeBuffList_buffIdList_length;
                // Each entry has its own inner count. An entry with count 0 reads just its
                // playerid and gets an empty array.
                activeBuffList_buffIdList_length = buffer.ReadShort();
                activeBuffList[w].buffIdList = new int[activeBuffList_buffIdList_length];

                for (short x = 0; x < activeBuffList_buffIdList_length; x++)
                {
                    activeBuffList[w].buffIdList[x] = buffer.ReadInt();
                }
            }
            short damageList_length;
            // In this message the damage records come after the buff lists; in the turn message
            // they come first.
            damageList_length = buffer.ReadShort();
            damageList = new Damage[damageList_length];

            for (short y = 0; y < damageList_length; y++)
            {
                damageList[y] = new Damage();
                // Each record is read as player id, signed-byte type, then damage value, remaining
                // HP, source id and source player id as ints.
                damageList[y].playerId = buffer.ReadInt();
                damageList[y].type = buffer.ReadSByte();
                damageList[y].damageValue = buffer.ReadInt();
                damageList[y].remainHP = buffer.ReadInt();
                damageList[y].sourceId = buffer.ReadInt();
                damageList[y].sourcePlayerId = buffer.ReadInt();
            }
            // The cooldown byte is the final read, so each block before it must consume exactly
            // its own bytes for this value to be read from the right place.
            cd = buffer.ReadSByte();
        }
    }
}
