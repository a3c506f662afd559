/*
 * Builds a game-over message by reading it field by field from the given stream, in one fixed
 * order, inside the constructor. Each optional part is preceded by a flag byte. Only the value 1
 * creates that part and reads its contents; any other value leaves the field null and moves
 * straight on to the next field. Lists are preceded by a short count and are always allocated, so
 * a count of zero gives an empty array rather than null. The player and npc summaries share one
 * layout, which is read twice in the same order.
 */
using VALBEZA;

namespace ProtocolClient
{
    public class SC_GameOver : IReadMessage
    {
        /// <summary>
        /// Null when the first flag byte is anything other than 1.
        /// </summary>
        public Instance instance;
        /// <summary>
        /// Read unconditionally, so it is present whether or not the instance block was sent.
        /// </summary>
        public sbyte result;
        /// <summary>
        /// Null unless its flag byte is 1. When present it holds the skill list, up to two
        /// summaries, and the trailing time and turn values.
        /// </summary>
        public FightDetail detail;

        public SC_GameOver(OutStream buffer)
        {
            sbyte instance_flag;
            // This must be the first read. Every later field depends on the stream position this
            // byte leaves behind, so reading fields out of order would shift all the values that
            // follow.
            instance_flag = buffer.ReadSByte();
            // With flag 1, the instance id, map id and map name are read next. With flag 0, the
            // very next byte read is taken as result.
            if (instance_flag == 1)
            {
                instance = new Instance();
                instance.id = buffer.ReadLong();
                instance.mapId = buffer.ReadInt();
                instance.mapName = buffer.ReadString();
            }
            result = buffer.ReadSByte();
            sbyte detail_flag;
            detail_flag = buffer.ReadSByte();
            if (detail_flag == 1)
            {
                detail = new FightDetail();
                short detail_skills_length;
                // A short count, so at most 32767 skill ids can follow. A negative count makes the
                // array allocation throw OverflowException before any id is read.
                detail_skills_length = buffer.ReadShort();
                detail.skills = new int[detail_skills_length];

                for (short i = 0; i < detail_skills_length; i++)
                {
                    detail.skills[i] = buffer.ReadInt();
                }

                // The player and npc flags are read independently, one after the other, so a
                // missing player summary does not skip the npc flag.
                sbyte detail_player_flag;
                detail_player_flag = buffer.ReadSByte();
                if (detail_player_flag == 1)
                {
                    detail.player = new FightSummary();
                    detail.player.action = buffer.ReadInt();
                    detail.player.three = buffer.ReadInt();
                    detail.player.four = buffer.ReadInt();
                    detail.player.five = buffer.ReadInt();
                    detail.player.move = buffer.ReadInt();
                    detail.player.moveEli = buffer.ReadInt();
                    detail.player.skillEli = buffer.ReadInt();
                    detail.player.hp = buffer.ReadInt();
                    detail.player.star = buffer.ReadInt();
                    detail.player.values = buffer.ReadString();
                    detail.player.remainTimes = buffer.ReadString();
                    detail.player.sendMsgCount = buffer.ReadInt();
                    detail.player.connectCount = buffer.ReadInt();
                    detail.player.restartCount = buffer.ReadInt();
                    // This is the only single-byte value in the summary. Reading it with a
                    // different width would misalign every field after it.
                    detail.player.lostReason = buffer.ReadSByte();
                    detail.player.allActivate = buffer.ReadInt();
                    detail.player.activateCount = buffer.ReadInt();
                    detail.player.damageTimes = buffer.ReadInt(); // 受击数
                    detail.player.recoveryTimes = buffer.ReadInt(); // 回合内回复
                    detail.player.reliveTimes = buffer.ReadInt();	// 复活次数
                    detail.player.magicTimes = buffer.ReadInt(); // 魔法力消耗
                    detail.player.timeOut = buffer.ReadInt();	// 超时次数
                    short detail_player_use_length;
                    // Each SkillUse entry takes two ints, skill id then count. A count of 2 yields
                    // two entries, read as id, count, id, count.
                    detail_player_use_length = buffer.ReadShort();
                    detail.player.use = new SkillUse[detail_player_use_length];
                    for (short j = 0; j < detail_player_use_length; j++)
                    {
                        detail.player.use[j] = new SkillUse();
                        detail.player.use[j].skillId = buffer.ReadInt();
                        detail.player.use[j].count = buffer.ReadInt();
                    }
                }
                sbyte detail_npc_flag;
                detail_npc_flag = buffer.ReadSByte();
                // Reads exactly the same sequence as the player block, so both summaries have
                // their fields filled in the same order.
                if (detail_npc_flag == 1)
                {
                    detail.npc = new FightSummary();
                    detail.npc.action = buffer.ReadInt();
                    detail.npc.three = buffer.ReadInt();
                    detail.npc.four = buffer.ReadInt();
                    detail.npc.five = buffer.ReadInt();
                    detail.npc.move = buffer.ReadInt();
                    detail.npc.moveEli = buffer.ReadInt();
                    detail.npc.skillEli = buffer.ReadInt();
                    detail.npc.hp = buffer.ReadInt();
                    detail.npc.star = buffer.ReadInt();
                    detail.npc.values = buffer.ReadString();
                    detail.npc.remainTimes = buffer.ReadString();
                    detail.npc.sendMsgCount = buffer.ReadInt();
                    detail.npc.connectCount = buffer.ReadInt();
                    detail.npc.restartCount = buffer.ReadInt();
                    detail.npc.lostReason = buffer.ReadSByte();
                    detail.npc.allActivate = buffer.ReadInt();
                    detail.npc.activateCount = buffer.ReadInt();
                    detail.npc.damageTimes = buffer.ReadInt(); // 受击数
                    detail.npc.recoveryTimes = buffer.ReadInt(); // 回合内回复
                    detail.npc.reliveTimes = buffer.ReadInt();	// 复活次数
                    detail.npc.magicTimes = buffer.ReadInt(); // 魔法力消耗
                    detail.npc.timeOut = buffer.ReadInt();		// 超时次数
                    short detail_npc_use_length;
                    detail_npc_use_length = buffer.ReadShort();
                    detail.npc.use = new SkillUse[detail_npc_use_length];
                    for (short k = 0; k < detail_npc_use_length; k++)
                    {
                        detail.npc.use[k] = new SkillUse();
                        detail.npc.use[k].skillId = buffer.ReadInt();
                        detail.npc.use[k].count = buffer.ReadInt();
                    }
                }
                // Read after both optional summaries, so time and turn come last in the detail
                // block even when neither summary was present.
                detail.time = buffer.ReadInt();
                detail.turn = buffer.ReadInt();
            }
        }
    }
}
