/*
 * Decodes a friend-link reply: result and type bytes, then a short-counted FriendLink array;
 * SC_FriendLinkList reads an identical layout.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_FriendLink : IReadMessage
	{
		public sbyte result;
		public sbyte type;
		public FriendLink[] friendlist;

		public SC_FriendLink(OutStream buffer)
		{
			result = buffer.ReadSByte();
			type = buffer.ReadSByte();
			short friendlist_size = buffer.ReadShort();
			friendlist = new FriendLink[friendlist_size];
			for (short friendlist_i = 0; friendlist_i < friendlist_size; friendlist_i++) {
				// Entry fields are positional; the entry's own type byte is distinct from the
				// message-level type read before the count.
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
