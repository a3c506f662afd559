/*
 * Decodes a friend-link list reply with the same layout as SC_FriendLink: result and type, then a
 * counted array of FriendLink entries.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_FriendLinkList : IReadMessage
	{
		public sbyte result;
		public sbyte type;
		public FriendLink[] friendlist;

		public SC_FriendLinkList(OutStream buffer)
		{
			result = buffer.ReadSByte();
			type = buffer.ReadSByte();
			// A zero count yields an empty array; lastLoginTime is the one long per entry, read
			// after the two signed bytes.
			short friendlist_size = buffer.ReadShort();
			friendlist = new FriendLink[friendlist_size];
			for (short friendlist_i = 0; friendlist_i < friendlist_size; friendlist_i++) {
				friendlist[friendlist_i] = new FriendLink();
				friendlist[friendlist_i].playerid = buffer.ReadInt();
				friendlist[friendlist_i].name = buffer.ReadString();
				friendlist[friendlist_i].iconid = buffer.ReadInt();
				friendlist[friendlist_i].pvppoint = buffer.ReadInt();
				friendlist[friendlist_i].type = buffer.ReadSByte();
				friendlist[friendlist_i].status = buffer.ReadSByte();
				friendlist[friendlist_i].lastLoginTime = buffer.ReadLong();
				friendlist[friendlist_i].vipLevel = buffer.ReadInt();
			}
		}
	}
}
