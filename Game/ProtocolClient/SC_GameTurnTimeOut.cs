/*
 * Reads a turn-timeout notice: a player id, an optional snapshot of that player's state, and a
 * list of damage records. The snapshot uses the same layout as the self and target snapshots of
 * the turn and skill messages: hp, hpMax, optional magic values, buff and cooldown lists, then
 * atk. The damage list is always read and follows the snapshot, so it starts only after every
 * count inside the snapshot has been consumed.
 */
using VALBEZA;

namespace ProtocolClient
{
    public class SC_GameTurnTimeOut : IReadMessage
    {
        public int playerId;
        public GamingProperties player;
        public Damage[] damageList;

        public SC_GameTurnTimeOut(OutStream buffer)
        {
            playerId = buffer.ReadInt();
            sbyte player_flag;
            player_flag = buffer.ReadSByte();
            // Only 1 creates the snapshot. Any other value leaves player null, and the next read
            // is the damage count.
            if (player_flag == 1)
            {
                player = new GamingProperties();
                player.hp = buffer.ReadInt();
                player.hpMax = buffer.ReadInt();
                sbyte player_magic_flag;
                player_magic_flag = buffer.ReadSByte();
                // Magic has its own flag, so player can be present while player.magic is null.
                if (player_magic_flag == 1)
                {
                    player.magic = new GamingMagic();
                    short player_magic_value_length;
                    player_magic_value_length = buffer.ReadShort();
                    player.magic.value = new int[player_magic_value_length];

                    for (short i = 0; i < player_magic_value_length; i++)
                    {
                        player.magic.value[i] = buffer.ReadInt();
                    }

                }
                short player_buffList_length;
                player_buffList_length = buffer.ReadShort();
                player.buffList = new GamingBuff[player_buffList_length];

                for (short j = 0; j < player_buffList_length; j++)
                {
                    player.buffList[j] = new GamingBuff();
                    player.buffList[j].buffId = buffer.ReadInt();
                    player.buffList[j].turn = buffer.ReadSByte();
                }
                short player_cdList_length;
                player_cdList_length = buffer.ReadShort();
                player.cdList = new CD[player_cdList_length];

                for (short k = 0; k < player_cdList_length; k++)
                {
                    player.cdList[k] = new CD();
                    player.cdList[k].skillId = buffer.ReadInt();
                    player.cdList[k].turn = buffer.ReadSByte();
                }
                player.atk = buffer.ReadInt();
            }
            short damageList_length;
            // Always present; a count of 0 gives an empty array. Each record reads an int id, a
            // signed-byte type, then four ints, in the same order as the turn message.
            damageList_length = buffer.ReadShort();
            damageList = new Damage[damageList_length];

            for (short L = 0; L < damageList_length; L++)
            {
                damageList[L] = new Damage();
                damageList[L].playerId = buffer.ReadInt();
                damageList[L].type = buffer.ReadSByte();
                damageList[L].damageValue = buffer.ReadInt();
                damageList[L].remainHP = buffer.ReadInt();
                damageList[L].sourceId = buffer.ReadInt();
                damageList[L].sourcePlayerId = buffer.ReadInt();
            }
        }
    }
}
