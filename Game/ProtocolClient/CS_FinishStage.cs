/*
 * Serializes a stage-finish request into an InStream in a fixed field order: instance id, result,
 * player hp, then an optional fight detail. Each optional object is preceded by a one-byte
 * presence flag, 1 when present and 0 when absent. Each array is preceded by a short element
 * count, and a null array is written as count 0. The player and npc blocks use identical layouts,
 * and getProtocol supplies the id 358 that tags this layout.
 */
using VALBEZA;
namespace ProtocolClient
{
	public class CS_FinishStage : IWriteMessage
	{
		public long instanceId;
		public sbyte result;
		public int playerHp;
		public FightDetail detail;
		public CS_FinishStage ()
		{
		}
		public void write (InStream buffer)
		{
			buffer.WriteLong(instanceId);
			buffer.WriteSByte(result);
			buffer.WriteInt(playerHp);
			// When detail is null, only a single 0 byte follows playerHp and nothing else is
			// written.
			if(detail != null)
			{
				buffer.WriteSByte( 1 );
				// A null skills array is written as count 0, so a reader cannot tell null apart
				// from empty.
				int detailskillsLength = detail.skills != null ? detail.skills.Length : 0;
				buffer.WriteShort((short)detailskillsLength);
				for(short detailskills = 0; detailskills < detailskillsLength; detailskills++)
				{
					buffer.WriteInt(detail.skills[detailskills]);
				}
				// The player block's layout is repeated exactly for the npc block below, so a
				// field changed in one must also be changed in the other.
				if(detail.player != null)
				{
					buffer.WriteSByte( 1 );
					buffer.WriteInt(detail.player.action);
					buffer.WriteInt(detail.player.three);
					buffer.WriteInt(detail.player.four);
					buffer.WriteInt(detail.player.five);
					buffer.WriteInt(detail.player.move);
					buffer.WriteInt(detail.player.moveEli);
					buffer.WriteInt(detail.player.skillEli);
					buffer.WriteInt(detail.player.hp);
					buffer.WriteInt(detail.player.star);
					buffer.WriteString(detail.player.values);
					buffer.WriteString(detail.player.remainTimes);
					buffer.WriteInt(detail.player.sendMsgCount);
					buffer.WriteInt(detail.player.connectCount);
					buffer.WriteInt(detail.player.restartCount);
					buffer.WriteSByte(detail.player.lostReason);
					buffer.WriteInt(detail.player.allActivate);
					buffer.WriteInt(detail.player.activateCount);
					buffer.WriteInt(detail.player.damageTimes);
					buffer.WriteInt(detail.player.recoveryTimes);
					buffer.WriteInt(detail.player.reliveTimes);
					buffer.WriteInt(detail.player.magicTimes);
					buffer.WriteInt(detail.player.timeOut);
					// Each use entry becomes two ints, skillId then count; two entries produce a
					// short 2 followed by four ints.
					int playeruseLength = detail.player.use != null ? detail.player.use.Length : 0;
					buffer.WriteShort((short)playeruseLength);
					for(short playeruse = 0; playeruse < playeruseLength; playeruse++)
					{
						buffer.WriteInt(detail.player.use[playeruse].skillId);
						buffer.WriteInt(detail.player.use[playeruse].count);
					}


				}
				else{
					buffer.WriteSByte( 0 );
				}
				if(detail.npc != null)
				{
					buffer.WriteSByte( 1 );
					buffer.WriteInt(detail.npc.action);
					buffer.WriteInt(detail.npc.three);
					buffer.WriteInt(detail.npc.four);
					buffer.WriteInt(detail.npc.five);
					buffer.WriteInt(detail.npc.move);
					buffer.WriteInt(detail.npc.moveEli);
					buffer.WriteInt(detail.npc.skillEli);
					buffer.WriteInt(detail.npc.hp);
					buffer.WriteInt(detail.npc.star);
					buffer.WriteString(detail.npc.values);
					buffer.WriteString(detail.npc.remainTimes);
					buffer.WriteInt(detail.npc.sendMsgCount);
					buffer.WriteInt(detail.npc.connectCount);
					buffer.WriteInt(detail.npc.restartCount);
					buffer.WriteSByte(detail.npc.lostReason);
					buffer.WriteInt(detail.npc.allActivate);
					buffer.WriteInt(detail.npc.activateCount);
					buffer.WriteInt(detail.npc.damageTimes);
					buffer.WriteInt(detail.npc.recoveryTimes);
					buffer.WriteInt(detail.npc.reliveTimes);
					buffer.WriteInt(detail.npc.magicTimes);
					buffer.WriteInt(detail.npc.timeOut);
					int npcuseLength = detail.npc.use != null ? detail.npc.use.Length : 0;
					buffer.WriteShort((short)npcuseLength);
					for(short npcuse = 0; npcuse < npcuseLength; npcuse++)
					{
						buffer.WriteInt(detail.npc.use[npcuse].skillId);
						buffer.WriteInt(detail.npc.use[npcuse].count);
					}


				}
				else{
					buffer.WriteSByte( 0 );
				}
				// Time and turn are written after both optional blocks, whether or not either
				// block is present.
				buffer.WriteInt(detail.time);
				buffer.WriteInt(detail.turn);


			}
			else{
				buffer.WriteSByte( 0 );
			}
		}
		/// <summary>
		/// The receiver uses this id to pick the layout written above.
		/// </summary>
		public short getProtocol ()
		{
			return 358;
		}
	};
}
