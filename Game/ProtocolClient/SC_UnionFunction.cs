/*
 * Decodes a union function reply: type and result bytes, then a short-prefixed list of UnionChat
 * entries. Each entry is a long time, five ints, a player name and chat text, then an optional
 * PVPRecordInfo behind its own presence byte. Because that flag is read per entry, entries with
 * and without records can mix in one list. Every flag must be consumed in order for the next entry
 * to line up.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_UnionFunction : IReadMessage
	{
		public sbyte type;
		public sbyte result;
		public UnionChat[] unionChatList;
		public SC_UnionFunction(OutStream buffer)
		{
			this.type = buffer.ReadSByte();
			this.result = buffer.ReadSByte();
			short unionChatListLen = buffer.ReadShort();
			this.unionChatList = new UnionChat[unionChatListLen];
			for (short i = 0; i < unionChatListLen; i++)
			{
				this.unionChatList[i] = new UnionChat();
				this.unionChatList[i].time = buffer.ReadLong();
				this.unionChatList[i].type = buffer.ReadInt();
				this.unionChatList[i].chatid = buffer.ReadInt();
				this.unionChatList[i].unionid = buffer.ReadInt();
				this.unionChatList[i].playerId = buffer.ReadInt();
				this.unionChatList[i].playerType = buffer.ReadInt();
				this.unionChatList[i].playerName = buffer.ReadString();
				this.unionChatList[i].chatInfo = buffer.ReadString();
				// When this flag is 1, a record of both sides follows. It starts with a result
				// byte, an index and a long fight time. Then for the p side come id, name, icon,
				// union name, union id, rank points, added points, star, skills and items, and the
				// same ten fields follow for the t side.
				sbyte isExistForpvpRecordInfo = buffer.ReadSByte();
				if (isExistForpvpRecordInfo == 1)
				{
					this.unionChatList[i].pvpRecordInfo = new PVPRecordInfo();
					this.unionChatList[i].pvpRecordInfo.result = buffer.ReadSByte();
					this.unionChatList[i].pvpRecordInfo.index = buffer.ReadInt();
					this.unionChatList[i].pvpRecordInfo.fighttime = buffer.ReadLong();
					this.unionChatList[i].pvpRecordInfo.playerid = buffer.ReadInt();
					this.unionChatList[i].pvpRecordInfo.pname = buffer.ReadString();
					this.unionChatList[i].pvpRecordInfo.piconid = buffer.ReadInt();
					this.unionChatList[i].pvpRecordInfo.punionname = buffer.ReadString();
					this.unionChatList[i].pvpRecordInfo.punionid = buffer.ReadInt();
					this.unionChatList[i].pvpRecordInfo.prankpoint = buffer.ReadInt();
					this.unionChatList[i].pvpRecordInfo.paddpoint = buffer.ReadInt();
					this.unionChatList[i].pvpRecordInfo.pstar = buffer.ReadInt();
					this.unionChatList[i].pvpRecordInfo.pskills = buffer.ReadString();
					this.unionChatList[i].pvpRecordInfo.pitems = buffer.ReadString();
					this.unionChatList[i].pvpRecordInfo.targetid = buffer.ReadInt();
					this.unionChatList[i].pvpRecordInfo.tname = buffer.ReadString();
					this.unionChatList[i].pvpRecordInfo.ticonid = buffer.ReadInt();
					this.unionChatList[i].pvpRecordInfo.tunionname = buffer.ReadString();
					this.unionChatList[i].pvpRecordInfo.tunionid = buffer.ReadInt();
					this.unionChatList[i].pvpRecordInfo.trankpoint = buffer.ReadInt();
					this.unionChatList[i].pvpRecordInfo.taddpoint = buffer.ReadInt();
					this.unionChatList[i].pvpRecordInfo.tstar = buffer.ReadInt();
					this.unionChatList[i].pvpRecordInfo.tskills = buffer.ReadString();
					this.unionChatList[i].pvpRecordInfo.titems = buffer.ReadString();
				}
			}
		}
	}
}
