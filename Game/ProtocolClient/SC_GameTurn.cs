/*
 * Reads one turn update from the stream in a fixed order: the turn header, a list of damage
 * records, a type and remaining seconds, optional snapshots for self and target, a list of
 * per-player buff id lists, and an optional board result. Each optional block is gated by a flag
 * byte, and only the value 1 creates the object. Each list is preceded by a short count, and zero
 * gives an empty array. The board result nests deepest: each change holds remove groups of cells,
 * added cells, and an optional exchange of cell pairs, all read depth-first in the order they
 * appear.
 */
using VALBEZA;

namespace ProtocolClient
{
    public class SC_GameTurn : IReadMessage
    {
        public int playerId;
        public short turn;
        public Damage[] list;
        public sbyte type;
        public int remainSecs;
        public GamingProperties self;
        public GamingProperties target;
        public BuffList[] activeBuffList;
        public TurnResult result;

        public SC_GameTurn(OutStream buffer)
        {
            playerId = buffer.ReadInt();
            // The turn number is read as a short, unlike the int id before it.
            turn = buffer.ReadShort();
            short list_length;
            // Damage records are read before the type and remaining seconds. With a count of 0 the
            // list is empty and the next read is type.
            list_length = buffer.ReadShort();
            list = new Damage[list_length];
            // Each record is read as playerId, a signed-byte type, then four ints: damage value,
            // remaining HP, source id and source player id.
            for (short i = 0; i < list_length; i++)
            {
                list[i] = new Damage();
                list[i].playerId = buffer.ReadInt();
                list[i].type = buffer.ReadSByte();
                list[i].damageValue = buffer.ReadInt();
                list[i].remainHP = buffer.ReadInt();
                list[i].sourceId = buffer.ReadInt();
                list[i].sourcePlayerId = buffer.ReadInt();
            }
            type = buffer.ReadSByte();
            remainSecs = buffer.ReadInt();
            sbyte self_flag;
            self_flag = buffer.ReadSByte();
            // When present, the snapshot is read as hp, hpMax, an optional magic array, the buff
            // list, the cooldown list and finally atk. When the flag is not 1, none of these are
            // read and self stays null.
            if (self_flag == 1)
            {
                self = new GamingProperties();
                self.hp = buffer.ReadInt();
                self.hpMax = buffer.ReadInt();
                sbyte self_magic_flag;
                self_magic_flag = buffer.ReadSByte();
                // Magic is its own optional level inside the snapshot, so self can be non-null
                // while self.magic is null.
                if (self_magic_flag == 1)
                {
                    self.magic = new GamingMagic();
                    short self_magic_value_length;
                    self_magic_value_length = buffer.ReadShort();
                    self.magic.value = new int[self_magic_value_length];

                    for (short j = 0; j < self_magic_value_length; j++)
                    {
                        self.magic.value[j] = buffer.ReadInt();
                    }
                }
                short self_buffList_length;
                // Read whether or not magic was present. A zero count leaves an empty array rather
                // than null.
                self_buffList_length = buffer.ReadShort();
                self.buffList = new GamingBuff[self_buffList_length];

                for (short k = 0; k < self_buffList_length; k++)
                {
                    self.buffList[k] = new GamingBuff();
                    self.buffList[k].buffId = buffer.ReadInt();
                    // Each buff carries its turn as a signed byte, so it holds only values from
                    // -128 to 127.
                    self.buffList[k].turn = buffer.ReadSByte();
                }
                short self_cdList_length;
                self_cdList_length = buffer.ReadShort();
                self.cdList = new CD[self_cdList_length];

                // Cooldown entries pair an int skill id with a signed-byte turn, read in that
                // order.
                for (short L = 0; L < self_cdList_length; L++)
                {
                    self.cdList[L] = new CD();
                    self.cdList[L].skillId = buffer.ReadInt();
                    self.cdList[L].turn = buffer.ReadSByte();
                }
                // atk is the last value of the snapshot, after both lists, so both list counts
                // must be consumed exactly for atk to land on the right bytes.
                self.atk = buffer.ReadInt();
            }
            sbyte target_flag;
            target_flag = buffer.ReadSByte();
            // Target uses exactly the same layout as self and is gated by its own flag, so either,
            // both or neither may be present.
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

                    for (short m = 0; m < target_magic_value_length; m++)
                    {
                        target.magic.value[m] = buffer.ReadInt();
                    }
                }
                short target_buffList_length;
                target_buffList_length = buffer.ReadShort();
                target.buffList = new GamingBuff[target_buffList_length];

                for (short n = 0; n < target_buffList_length; n++)
                {
                    target.buffList[n] = new GamingBuff();
                    target.buffList[n].buffId = buffer.ReadInt();
                    target.buffList[n].turn = buffer.ReadSByte();
                }
                short target_cdList_length;
                target_cdList_length = buffer.ReadShort();
                target.cdList = new CD[target_cdList_length];
                for (short o = 0; o < target_cdList_length; o++)
                {
                    target.cdList[o] = new CD();
                    target.cdList[o].skillId = buffer.ReadInt();
                    target.cdList[o].turn = buffer.ReadSByte();
                }
                target.atk = buffer.ReadInt();
            }
            short activeBuffList_length;
            // This list has no presence flag and is always read; only its count can make it empty.
            activeBuffList_length = buffer.ReadShort();
            activeBuffList = new BuffList[activeBuffList_length];
            for (short p = 0; p < activeBuffList_length; p++)
            {
                activeBuffList[p] = new BuffList();
                activeBuffList[p].playerid = buffer.ReadInt();
                short activeBuffList_buffIdList_length;
                // Each entry has its own inner count. For example, an entry with count 2 reads two
                // ints into buffIdList before the next entry's playerid is read.
                activeBuffList_buffIdList_length = buffer.ReadShort();
                activeBuffList[p].buffIdList = new int[activeBuffList_buffIdList_length];
                for (short q = 0; q < activeBuffList_buffIdList_length; q++)
                {
                    activeBuffList[p].buffIdList[q] = buffer.ReadInt();
                }
            }

            sbyte result_flag;
            result_flag = buffer.ReadSByte();
            // The board result is the last part of this message. With any flag other than 1,
            // nothing more is read and result stays null.
            if (result_flag == 1)
            {
                result = new TurnResult();
                short result_change_length;
                // Example: change count 1, remove count 0, add count 0 and exchange flag 0 produce
                // a single BoardChange with empty remove and add arrays and a null exchange.
                result_change_length = buffer.ReadShort();
                result.change = new BoardChange[result_change_length];

                for (short r = 0; r < result_change_length; r++)
                {
                    result.change[r] = new BoardChange();
                    short result_change_remove_length;
                    // A change may hold several remove groups, each with its own cells, type,
                    // column and row lists, and source id.
                    result_change_remove_length = buffer.ReadShort();
                    result.change[r].remove = new BoardRemove[result_change_remove_length];

                    for (short s = 0; s < result_change_remove_length; s++)
                    {
                        result.change[r].remove[s] = new BoardRemove();
                        short result_change_remove_cellList_length;
                        // Cells here use the same layout as the game-start board: an optional
                        // point, then type and state.
                        result_change_remove_cellList_length = buffer.ReadShort();
                        result.change[r].remove[s].cellList = new Cell[result_change_remove_cellList_length];

                        for (short t = 0; t < result_change_remove_cellList_length; t++)
                        {
                            result.change[r].remove[s].cellList[t] = new Cell();
                            sbyte result_change_remove_cellList_point_flag;
                            result_change_remove_cellList_point_flag = buffer.ReadSByte();
                            if (result_change_remove_cellList_point_flag == 1)
                            {
                                result.change[r].remove[s].cellList[t].point = new CellPoint();
                                result.change[r].remove[s].cellList[t].point.x = buffer.ReadSByte();
                                result.change[r].remove[s].cellList[t].point.y = buffer.ReadSByte();
                            }
                            result.change[r].remove[s].cellList[t].type = buffer.ReadSByte();
                            result.change[r].remove[s].cellList[t].state = buffer.ReadSByte();
                        }
                        // The group's type follows its cells, so it is read only after every
                        // cellList entry has been consumed.
                        result.change[r].remove[s].type = buffer.ReadSByte();
                        short result_change_remove_cols_length;
                        // Columns and rows are separate short-counted arrays of signed bytes, with
                        // columns read first.
                        result_change_remove_cols_length = buffer.ReadShort();
                        result.change[r].remove[s].cols = new sbyte[result_change_remove_cols_length];

                        for (short u = 0; u < result_change_remove_cols_length; u++)
                        {
                            result.change[r].remove[s].cols[u] = buffer.ReadSByte();
                        }
                        short result_change_remove_rows_length;
                        result_change_remove_rows_length = buffer.ReadShort();
                        result.change[r].remove[s].rows = new sbyte[result_change_remove_rows_length];

                        for (short v = 0; v < result_change_remove_rows_length; v++)
                        {
                            result.change[r].remove[s].rows[v] = buffer.ReadSByte();
                        }
                        // Ends one remove group. The next group starts right after it, or the add
                        // count if this was the last group.
                        result.change[r].remove[s].sourceId = buffer.ReadInt();
                    }
                    short result_change_add_length;
                    // Added cells follow all the remove groups of the same change.
                    result_change_add_length = buffer.ReadShort();
                    result.change[r].add = new Cell[result_change_add_length];

                    for (short w = 0; w < result_change_add_length; w++)
                    {
                        result.change[r].add[w] = new Cell();
                        sbyte result_change_add_point_flag;
                        result_change_add_point_flag = buffer.ReadSByte();
                        if (result_change_add_point_flag == 1)
                        {
                            result.change[r].add[w].point = new CellPoint();
                            result.change[r].add[w].point.x = buffer.ReadSByte();
                            result.change[r].add[w].point.y = buffer.ReadSByte();
                        }
                        result.change[r].add[w].type = buffer.ReadSByte();
                        result.change[r].add[w].state = buffer.ReadSByte();
                    }
                    sbyte result_change_exchange_flag;
                    result_change_exchange_flag = buffer.ReadSByte();
                    // With flag 1, the exchange list, its type and its source id are read.
                    // Otherwise exchange stays null and the loop moves on to the next change.
                    if (result_change_exchange_flag == 1)
                    {
                        result.change[r].exchange = new BoardExchange();
                        short result_change_exchange_exchangeList_length;
                        result_change_exchange_exchangeList_length = buffer.ReadShort();
                        result.change[r].exchange.exchangeList = new Exchange[result_change_exchange_exchangeList_length];

                        for (short x = 0; x < result_change_exchange_exchangeList_length; x++)
                        {
                            result.change[r].exchange.exchangeList[x] = new Exchange();
                            sbyte result_change_exchange_exchangeList_exchangeFrom_flag;
                            result_change_exchange_exchangeList_exchangeFrom_flag = buffer.ReadSByte();
                            // Both ends of an exchange entry are optional on their own, and each
                            // end's point is optional again. An entry can therefore have a from
                            // cell with no point and no to cell at all.
                            if (result_change_exchange_exchangeList_exchangeFrom_flag == 1)
                            {
                                result.change[r].exchange.exchangeList[x].exchangeFrom = new Cell();
                                sbyte result_change_exchange_exchangeList_exchangeFrom_point_flag;
                                result_change_exchange_exchangeList_exchangeFrom_point_flag = buffer.ReadSByte();
                                if (result_change_exchange_exchangeList_exchangeFrom_point_flag == 1)
                                {
                                    result.change[r].exchange.exchangeList[x].exchangeFrom.point = new CellPoint();
                                    result.change[r].exchange.exchangeList[x].exchangeFrom.point.x = buffer.ReadSByte();
                                    result.change[r].exchange.exchangeList[x].exchangeFrom.point.y = buffer.ReadSByte();
                                }
                                result.change[r].exchange.exchangeList[x].exchangeFrom.type = buffer.ReadSByte();
                                result.change[r].exchange.exchangeList[x].exchangeFrom.state = buffer.ReadSByte();
                            }
                            sbyte result_change_exchange_exchangeList_exchangeTo_flag;
                            // Read even when exchangeFrom was absent, since each end has its own
                            // flag.
                            result_change_exchange_exchangeList_exchangeTo_flag = buffer.ReadSByte();
                            if (result_change_exchange_exchangeList_exchangeTo_flag == 1)
                            {
                                result.change[r].exchange.exchangeList[x].exchangeTo = new Cell();
                                sbyte result_change_exchange_exchangeList_exchangeTo_point_flag;
                                result_change_exchange_exchangeList_exchangeTo_point_flag = buffer.ReadSByte();
                                if (result_change_exchange_exchangeList_exchangeTo_point_flag == 1)
                                {
                                    result.change[r].exchange.exchangeList[x].exchangeTo.point = new CellPoint();
                                    result.change[r].exchange.exchangeList[x].exchangeTo.point.x = buffer.ReadSByte();
                                    result.change[r].exchange.exchangeList[x].exchangeTo.point.y = buffer.ReadSByte();
                                }
                                result.change[r].exchange.exchangeList[x].exchangeTo.type = buffer.ReadSByte();
                                result.change[r].exchange.exchangeList[x].exchangeTo.state = buffer.ReadSByte();
                            }
                        }
                        // The type and source id belong to the whole exchange and come after every
                        // entry of its list.
                        result.change[r].exchange.type = buffer.ReadSByte();
                        result.change[r].exchange.sourceId = buffer.ReadInt();
                    }
                }
            }
        }
    }
}
