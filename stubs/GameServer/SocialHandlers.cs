// The game-server stand-in's social handlers: friends and their presence, friend and world chat, invite codes and their rewards; all shared across accounts in the world.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using VALBEZA;

namespace GameServer
{
	/// <summary>A world chat line: WeChatLink.type 2 (from the server), its index, the sender's id and text.</summary>
	public class WorldChatLine { public int Index, PlayerId; public string Content; }

	public partial class Account
	{
		/// <summary>Friends and the players asking to be friends, by role id.</summary>
		public List<int> Friends = new List<int>(), FriendInvites = new List<int>();
		/// <summary>The session of the account while it is online.</summary>
		public Session Online;
		public long LastLogin;
		/// <summary>The role id of the player whose invite code this account confirmed (0 none); the roles it invited.</summary>
		public int InvitedBy;
		public List<int> Invited = new List<int>(), InviteRewardsTaken = new List<int>();
	}

	public static partial class Handlers
	{
		static readonly List<WorldChatLine> worldChat = new List<WorldChatLine>();
		/// <summary>The sessions that opened the world chat (CS_WeChatLink 3), kept after a close (2) until the connection closes.</summary>
		static readonly HashSet<Session> worldChatRoom = new HashSet<Session>();
		const int ChatPage = 20;

		static Account Player(Session s, int roleId) { return s.World.Accounts.FirstOrDefault(a => a.Role != null && a.Role.Id == roleId); }

		/// <summary>Sends to another player's session; a connection that has just closed loses the message.</summary>
		static void Push(Account a, short id, Action<InStream> body) { if (a != null) Push(a.Online, id, body); }
		static void Push(Session to, short id, Action<InStream> body)
		{
			if (to == null) return;
			try { to.Send(id, body); } catch (Exception e) { Console.Error.WriteLine("tcp: push " + id + ": " + e.Message); }
		}

		/// <summary>
		/// Called by the session at login and when its connection closes: the account's online friends get
		/// SC_NotifyFriendLink (478): type (0 online, 1 offline), the player's id, status (2 may be challenged, 0 offline).
		/// </summary>
		public static void Presence(Session s, bool online)
		{
			Account a = s.Account;
			if (!online && a.Online != s) return;
			a.Online = online ? s : null;
			a.LastLogin = Now();
			if (!online) worldChatRoom.Remove(s);
			if (a.Role == null) return;
			foreach (int id in a.Friends)
				Push(Player(s, id), 478, b => { b.WriteSByte((sbyte)(online ? 0 : 1)); b.WriteInt(a.Role.Id); b.WriteSByte((sbyte)(online ? 2 : 0)); });
		}

		/// <summary>VALBEZA.FriendLink: playerid, name, iconid, pvppoint, type (0 online), status, lastLoginTime, vipLevel.</summary>
		static void WriteLinks(InStream b, IEnumerable<Account> list)
		{
			List<Account> links = list.Where(x => x != null).ToList();
			b.WriteShort((short)links.Count);
			foreach (Account a in links)
			{
				bool on = a.Online != null;
				b.WriteInt(a.Role.Id); b.WriteString(a.Role.Name); b.WriteInt(a.Role.IconId); b.WriteInt(a.PvpPoint);
				b.WriteSByte((sbyte)(on ? 0 : 1)); b.WriteSByte((sbyte)(on ? 2 : 0)); b.WriteLong(a.LastLogin); b.WriteInt(a.VipLevel);
			}
		}

		/// <summary>SC_FriendLinkList (480) of type 0 (friends) or 1 (requests): result, type, links.</summary>
		static void SendLinkList(Session s, Account a, sbyte type)
		{
			List<int> ids = type == 0 ? a.Friends : a.FriendInvites;
			Action<InStream> body = b => { b.WriteSByte(0); b.WriteSByte(type); WriteLinks(b, ids.Select(id => Player(s, id))); };
			if (a == s.Account) s.Send(480, body); else Push(a, 480, body);
		}

		// CS_FriendLinkList (479): type (0 friends, 1 requests), targetId → SC_FriendLinkList (480).
		[Request(479)]
		static void FriendLinkList(Session s, OutStream r)
		{
			sbyte type = r.ReadSByte();
			r.ReadInt();
			SendLinkList(s, s.Account, type);
		}

		// CS_FriendLink (476): type, targetId, targetName, targetIdList → SC_FriendLink (477): result, type, links.
		// 2 find by name or id (-2 none), 3 ask to be friends (the target gets SC_FriendLink 3 with the asker), 4 accept,
		// 5 refuse, 6 delete, 7 refuse all in the list. -3: not a player, oneself, already friends or no such request.
		// Accepting and deleting send both sides their new friend list.
		[Request(476)]
		static void FriendLink(Session s, OutStream r)
		{
			Account me = s.Account;
			sbyte type = r.ReadSByte();
			int targetId = r.ReadInt();
			string name = r.ReadString();
			short n = r.ReadShort();
			List<int> ids = new List<int>();
			for (int i = 0; i < n; i++) ids.Add(r.ReadInt());
			Account target = Player(s, targetId);
			sbyte result = 0;
			List<Account> links = new List<Account>();
			switch (type)
			{
				case 2:
					target = s.World.Accounts.FirstOrDefault(a => a.Role != null && (a.Role.Name == name || a.Role.Id.ToString() == name));
					if (target == null) result = -2; else links.Add(target);
					break;
				case 3:
					if (target == null) result = -2;
					else if (target == me || me.Friends.Contains(targetId)) result = -3;
					else if (!target.FriendInvites.Contains(me.Role.Id))
					{
						target.FriendInvites.Add(me.Role.Id);
						Push(target, 477, b => { b.WriteSByte(0); b.WriteSByte(3); WriteLinks(b, new[] { me }); });
					}
					break;
				case 4:
					if (target == null || !me.FriendInvites.Remove(targetId)) { result = -3; break; }
					target.FriendInvites.Remove(me.Role.Id);
					if (!me.Friends.Contains(targetId)) { me.Friends.Add(targetId); target.Friends.Add(me.Role.Id); }
					break;
				case 5:
					if (!me.FriendInvites.Remove(targetId)) result = -3;
					break;
				case 6:
					if (target == null || !me.Friends.Remove(targetId)) { result = -3; break; }
					target.Friends.Remove(me.Role.Id);
					break;
				case 7:
					me.FriendInvites.RemoveAll(ids.Contains);
					break;
				default:
					result = -3;
					break;
			}
			s.Send(477, b => { b.WriteSByte(result); b.WriteSByte(type); WriteLinks(b, links); });
			if (result == 0 && (type == 4 || type == 6)) { SendLinkList(s, me, 0); SendLinkList(s, target, 0); }
		}

		// CS_FriendLinkChat (481): targetId, content → SC_FriendLinkChat (482): result, fromID, content, to the friend
		// (when online) and back to the sender, whose client skips its own lines. -1: not a friend or offline.
		[Request(481)]
		static void FriendLinkChat(Session s, OutStream r)
		{
			Account me = s.Account;
			int targetId = r.ReadInt();
			string content = r.ReadString();
			Account target = me.Friends.Contains(targetId) ? Player(s, targetId) : null;
			sbyte result = (sbyte)(target != null && target.Online != null ? 0 : -1);
			Action<InStream> body = b => { b.WriteSByte(result); b.WriteInt(me.Role.Id); b.WriteString(content); };
			if (result == 0) Push(target, 482, body);
			s.Send(482, body);
		}

		/// <summary>SC_WeChatLink (484): type, result, lines (type 2, index, playerId, pvp point, vip, icon, name, content).</summary>
		static Action<InStream> WorldChatBody(Session s, sbyte type, IList<WorldChatLine> lines)
		{
			return b =>
			{
				b.WriteSByte(type); b.WriteSByte(0); b.WriteShort((short)lines.Count);
				foreach (WorldChatLine l in lines)
				{
					Account a = Player(s, l.PlayerId);
					b.WriteSByte(2); b.WriteInt(l.Index); b.WriteInt(l.PlayerId); b.WriteInt(a.PvpPoint); b.WriteInt(a.VipLevel);
					b.WriteInt(a.Role.IconId); b.WriteString(a.Role.Name); b.WriteString(l.Content);
				}
			};
		}

		// CS_WeChatLink (483): type, count, index, content → SC_WeChatLink (484). 3 opens the world chat (the last
		// lines), 1 the lines before index, 2 closes it, 0 says a line: everyone who opened the chat gets it as type 10, a closed
		// chat too (the client rebuilds its lines on the next open when one came while closed).
		[Request(483)]
		static void WeChatLink(Session s, OutStream r)
		{
			sbyte type = r.ReadSByte();
			r.ReadInt();
			int index = r.ReadInt();
			string content = r.ReadString();
			switch (type)
			{
				case 0:
					WorldChatLine line = new WorldChatLine { Index = worldChat.Count + 1, PlayerId = s.Account.Role.Id, Content = content };
					worldChat.Add(line);
					foreach (Session to in worldChatRoom.ToList()) Push(to, 484, WorldChatBody(s, 10, new[] { line }));
					break;
				case 1:
					List<WorldChatLine> before = worldChat.Where(l => l.Index < index).ToList();
					s.Send(484, WorldChatBody(s, 1, before.Skip(Math.Max(0, before.Count - ChatPage)).ToList()));
					break;
				case 2:
					s.Send(484, WorldChatBody(s, 2, new WorldChatLine[0]));
					break;
				case 3:
					worldChatRoom.Add(s);
					s.Send(484, WorldChatBody(s, 3, worldChat.Skip(Math.Max(0, worldChat.Count - ChatPage)).ToList()));
					break;
			}
		}

		/// <summary>An account's invite code: seven characters made from its role id.</summary>
		static string InviteCode(Account a) { return "C" + a.Role.Id.ToString("D6"); }

		/// <summary>The rows of SetInvite.xml: ID, type (1 friends invited, 2 invited friends past stage type_par), need_num, itemID, itemNum.</summary>
		static List<XmlElement> InviteRewards()
		{
			return Rows("SetInvite.xml");
		}


		/// <summary>The ids of the invite rewards the account has reached.</summary>
		static List<int> InviteRewardsReached(Session s, Account a)
		{
			return InviteRewards().Where(e =>
			{
				int count = Attr(e, "type") == 1 ? a.Invited.Count
					: a.Invited.Count(id => Player(s, id).Stages.Exists(x => x.Id == Attr(e, "type_par") && x.Finished));
				return count >= Attr(e, "need_num");
			}).Select(e => Attr(e, "ID")).ToList();
		}

		// CS_InviteFriendCDK (463): type, key → SC_InviteFriendCDK (464): type, result, listGet, listAwait, name, iconID,
		// cdkey, count. 4 the account's own code; 1 looks a code up (its owner's name and icon), 2 confirms it;
		// 3 the rewards taken and reached, and the number invited. -1 no such code, -2 one's own, -3 a code confirmed before.
		[Request(463)]
		static void InviteFriendCDK(Session s, OutStream r)
		{
			Account me = s.Account;
			sbyte type = r.ReadSByte();
			string key = r.ReadString();
			Account owner = null;
			short result = 0;
			if (type == 1 || type == 2)
			{
				owner = s.World.Accounts.FirstOrDefault(a => a.Role != null && InviteCode(a) == key);
				result = (short)(owner == null ? -1 : owner == me ? -2 : me.InvitedBy != 0 ? -3 : 0);
				if (result == 0 && type == 2) { me.InvitedBy = owner.Role.Id; owner.Invited.Add(me.Role.Id); }
			}
			s.Send(464, b =>
			{
				b.WriteSByte(type); b.WriteShort(result);
				b.WriteString(type == 3 ? string.Join(",", me.InviteRewardsTaken) : "");
				b.WriteString(type == 3 ? string.Join(",", InviteRewardsReached(s, me)) : "");
				b.WriteString(result == 0 && owner != null ? owner.Role.Name : "");
				b.WriteInt(result == 0 && owner != null ? owner.Role.IconId : 0);
				b.WriteString(type == 4 ? InviteCode(me) : "");
				b.WriteSByte((sbyte)me.Invited.Count);
			});
		}

		// CS_GetInviteFriendReward (465): the reward id → SC_GetInviteFriendReward (466): result, the ids taken, the reward
		// (silver, exp, items, equips, gold): gold to the purse (told by 286), anything else to the bag. -1: not reached or taken before.
		[Request(465)]
		static void GetInviteFriendReward(Session s, OutStream r)
		{
			Account a = s.Account;
			int id = r.ReadSByte();
			XmlElement row = InviteRewards().FirstOrDefault(e => Attr(e, "ID") == id);
			bool ok = row != null && !a.InviteRewardsTaken.Contains(id) && InviteRewardsReached(s, a).Contains(id);
			int itemId = ok ? Attr(row, "itemID") : 0, count = ok ? Attr(row, "itemNum") : 0;
			long gold = a.Gold;
			if (ok) { a.InviteRewardsTaken.Add(id); Give(a, itemId, count); }
			s.Send(466, b =>
			{
				b.WriteShort((short)(ok ? 0 : -1)); b.WriteString(string.Join(",", a.InviteRewardsTaken));
				b.WriteSByte((sbyte)(ok ? 1 : 0));
				if (ok) { b.WriteInt(0); b.WriteInt(0); b.WriteShort(1); b.WriteItem(itemId, count, 1, 0, 0); b.WriteShort(0); b.WriteInt(0); }
			});
			if (a.Gold != gold) SendGold(s, gold);
		}
	}
}
