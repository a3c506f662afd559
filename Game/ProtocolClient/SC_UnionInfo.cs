/*
 * Decodes union info: result and type bytes, then two consecutive short-prefixed lists, union
 * records first and member records second. The second length is read only after every union record
 * is consumed, so both loops must run to completion in order. An empty first list puts the second
 * length right after type.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_UnionInfo : IReadMessage
	{
		public sbyte result;
		public sbyte type;
		public UnionInfoSC[] unionInfoList;
		public UnionPlayerInfo[] unionPlayerInfoList;
		public SC_UnionInfo(OutStream buffer)
		{
			this.result = buffer.ReadSByte();
			this.type = buffer.ReadSByte();
			short unionInfoListLen = buffer.ReadShort();
			this.unionInfoList = new UnionInfoSC[unionInfoListLen];
			for (short i = 0; i < unionInfoListLen; i++)
			{
				// Each union record mixes ints and strings: id, name, type, icon, a players
				// string, chat text and title, then the limitpoints, limitposition, points and
				// limitperson ints, the apply and invite strings, and finally online, player count
				// and gifts.
				this.unionInfoList[i] = new UnionInfoSC();
				this.unionInfoList[i].unionid = buffer.ReadInt();
				this.unionInfoList[i].unionname = buffer.ReadString();
				this.unionInfoList[i].uniontype = buffer.ReadInt();
				this.unionInfoList[i].iconid = buffer.ReadInt();
				this.unionInfoList[i].players = buffer.ReadString();
				this.unionInfoList[i].chatinfo = buffer.ReadString();
				this.unionInfoList[i].title = buffer.ReadString();
				this.unionInfoList[i].limitpoints = buffer.ReadInt();
				this.unionInfoList[i].limitposition = buffer.ReadInt();
				this.unionInfoList[i].points = buffer.ReadInt();
				this.unionInfoList[i].limitperson = buffer.ReadInt();
				this.unionInfoList[i].applyplayer = buffer.ReadString();
				this.unionInfoList[i].inviteplayer = buffer.ReadString();
				this.unionInfoList[i].online = buffer.ReadInt();
				this.unionInfoList[i].playercount = buffer.ReadInt();
				this.unionInfoList[i].presentgifts = buffer.ReadInt();
			}
			short unionPlayerInfoListLen = buffer.ReadShort();
			this.unionPlayerInfoList = new UnionPlayerInfo[unionPlayerInfoListLen];
			for (short i = 0; i < unionPlayerInfoListLen; i++)
			{
				// Each member record is four ints followed by one unionInfo string.
				this.unionPlayerInfoList[i] = new UnionPlayerInfo();
				this.unionPlayerInfoList[i].playerid = buffer.ReadInt();
				this.unionPlayerInfoList[i].playertype = buffer.ReadInt();
				this.unionPlayerInfoList[i].playergifts = buffer.ReadInt();
				this.unionPlayerInfoList[i].playerpoint = buffer.ReadInt();
				this.unionPlayerInfoList[i].unionInfo = buffer.ReadString();
			}
		}
	}
}
