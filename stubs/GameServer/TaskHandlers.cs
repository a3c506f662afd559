// The game-server stand-in's handlers for sign-in, newcomer and bounty missions, star rewards, stamina and the tutorial guide.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using VALBEZA;

namespace GameServer
{
	public partial class Account
	{
		public long Created = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		public DateTime SignDate;
		public HashSet<int> NewHandSigned = new HashSet<int>(), NewHandDone = new HashSet<int>();
		/// <summary>Bounty missions: refresh tokens (one comes back each hour up to BountyAll), the taken mission and reward (0 none).</summary>
		public int BountyTokens = 3, BountyAll = 5, BountyMission, BountyReward, BountyBase;
		public long BountyNext = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 3600;
		public long PowerTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		public short GuideStep;
		/// <summary>What the newcomer rows counted when their list was last sent (kept while the server runs).</summary>
		internal string NewHandCounts;
	}

	public static partial class Handlers
	{
		/// <summary>What a mission row counts, from the account's world; a kind the world does not keep counts 0.</summary>
		static int Counter(Account a, string kind)
		{
			switch (kind)
			{
				case "stage": return a.Stages.Count(x => x.Finished);
				case "skillUp": return a.Skills.Sum(x => x.Level - 1);
				case "equip": return a.EquipSets[a.CurrentSet].Count(x => x != null);
				case "pvpWin": return a.PvpWin;
				case "sign": return a.SignDays;
				default: return 0;
			}
		}

		// CS_Sign (496): type (0 ask, 1 sign) → SC_Sign (497): type, result, signType (1 signed today), month, days, reward.
		// Signing takes the next day's row of SetSignData for this month; a second sign on the same day is refused (-1).
		static void Sign(Session s, OutStream r)
		{
			Account a = s.Account;
			sbyte type = r.ReadSByte();
			DateTime today = DateTime.UtcNow.Date;
			if (a.SignDate != today) a.SignedToday = false;
			XmlElement row = null;
			sbyte result = 0;
			if (type == 1)
			{
				row = Rows("SetSignData.xml").Find(e => Attr(e, "month") == today.Month && Attr(e, "day") == a.SignDays + 1);
				if (a.SignedToday || row == null) { result = -1; row = null; }
				else
				{
					a.SignedToday = true; a.SignDate = today; a.SignDays++;
					Give(a, Attr(row, "ID"), Attr(row, "num") * (row.GetAttribute("ifDouble") == "1" && a.VipDays > 0 ? 2 : 1));
				}
			}
			s.Send(497, b =>
			{
				b.WriteSByte(type); b.WriteSByte(result); b.WriteInt(a.SignedToday ? 1 : 0);
				b.WriteInt(today.Month); b.WriteInt(a.SignDays);
				b.WriteSByte((sbyte)(row == null ? 0 : 1));
				if (row != null) b.WriteItem(Attr(row, "ID"), Attr(row, "num"), 0, 0, 0);
			});
		}

		/// <summary>
		/// The newcomer days of SetNewHandTask: day N's sign is due from the Nth day of the account (signtype 0 not yet,
		/// 1 due, 2 taken); its mission (type 0 not yet, 1 under way, 2 done) counts the row's "count" kind up to "quota",
		/// and a mission done is rewarded at once.
		/// </summary>
		static void WriteNewHand(InStream b, Account a)
		{
			List<XmlElement> rows = Rows("SetNewHandTask.xml");
			a.NewHandCounts = NewHandCounts(a);
			int day = (int)((Now() - a.Created) / 86400) + 1;
			b.WriteShort((short)rows.Count);
			foreach (XmlElement e in rows)
			{
				int id = Attr(e, "ID"), need = Attr(e, "quota"), have = Math.Min(Counter(a, e.GetAttribute("count")), need);
				if (id <= day && have >= need && a.NewHandDone.Add(id)) Give(a, Attr(e, "reward"), Attr(e, "amount"));
				b.WriteInt(id); b.WriteInt(a.NewHandDone.Contains(id) ? 2 : id <= day ? 1 : 0); b.WriteInt(id);
				b.WriteInt(need); b.WriteInt(have); b.WriteInt(Attr(e, "reward")); b.WriteInt(Attr(e, "amount"));
				b.WriteInt(a.NewHandSigned.Contains(id) ? 2 : id <= day ? 1 : 0); b.WriteInt(Attr(e, "signReward")); b.WriteInt(Attr(e, "signAmount"));
			}
		}

		/// <summary>Result -1 with type 1 tells the client the whole set is done (every sign taken and every mission done). Gold
		/// a mission done gives is told by 286.</summary>
		static void SendNewHandList(Session s, int type)
		{
			Account a = s.Account;
			int count = Rows("SetNewHandTask.xml").Count;
			long gold = a.Gold;
			s.Send(515, b =>
			{
				bool over = a.NewHandSigned.Count == count && a.NewHandDone.Count == count;
				b.WriteSByte((sbyte)(over ? 1 : type)); b.WriteSByte((sbyte)(over ? -1 : 0)); WriteNewHand(b, a);
			});
			if (a.Gold != gold) SendGold(s, gold);
		}

		static string NewHandCounts(Account a) { return string.Join(",", Rows("SetNewHandTask.xml").Select(e => Counter(a, e.GetAttribute("count")))); }

		/// <summary>After a request: when a newcomer row's count changed since the list was last sent, the list goes again (the client's list handler refreshes the lobby).</summary>
		public static void SendNewHandChanges(Session s)
		{
			if (s.Account != null && s.Account.NewHandCounts != null && s.Account.NewHandCounts != NewHandCounts(s.Account)) SendNewHandList(s, 0);
		}

		// CS_FreshPersonMissionList (514): type → SC_FreshPersonMissionList (515).
		[Request(514)]
		static void NewHandMissionList(Session s, OutStream r) { SendNewHandList(s, r.ReadInt()); }

		// CS_FreshPersonMission (512): type (1 take the day's sign reward), index (day) → SC_FreshPersonMission (513),
		// then the refreshed list. A day not yet due, or taken already, is refused (-1).
		[Request(512)]
		static void NewHandMission(Session s, OutStream r)
		{
			Account a = s.Account;
			int type = r.ReadInt(), index = r.ReadInt();
			XmlElement row = Rows("SetNewHandTask.xml").Find(e => Attr(e, "ID") == index);
			int day = (int)((Now() - a.Created) / 86400) + 1;
			bool ok = type == 1 && row != null && index <= day && a.NewHandSigned.Add(index);
			if (ok) Give(a, Attr(row, "signReward"), Attr(row, "signAmount"));
			s.Send(513, b => { b.WriteSByte((sbyte)type); b.WriteSByte((sbyte)(ok ? 0 : -1)); WriteNewHand(b, a); });
			SendNewHandList(s, 0);
		}

		/// <summary>Tokens come back one an hour; a taken mission done is rewarded and cleared.</summary>
		static void UpdateBounty(Account a, List<XmlElement> pool)
		{
			if (a.BountyTokens >= a.BountyAll) a.BountyNext = Now() + 3600;
			else for (; a.BountyNext <= Now() && a.BountyTokens < a.BountyAll; a.BountyNext += 3600) a.BountyTokens++;
			if (a.BountyMission == 0) return;
			XmlElement m = pool[a.BountyMission - 1], w = pool[a.BountyReward - 1];
			if (Counter(a, m.GetAttribute("count")) - a.BountyBase >= Attr(m, "need")) { Give(a, Attr(w, "reward"), Attr(w, "amount")); a.BountyMission = a.BountyReward = 0; }
		}

		// SC_RewardMissionList (511): type (1 a mission is taken), result, seconds to the next token, tokens, all tokens,
		// the missions (of SetTaskPool: index, type, taskId, need, have) and the rewards (index, type, itemId, count);
		// with a mission taken, only it and its reward.
		static void SendBountyList(Session s)
		{
			Account a = s.Account;
			List<XmlElement> pool = Rows("SetTaskPool.xml");
			UpdateBounty(a, pool);
			List<int> list = Enumerable.Range(1, pool.Count).Where(i => a.BountyMission == 0 || i == a.BountyMission).ToList();
			List<int> rewards = Enumerable.Range(1, pool.Count).Where(i => a.BountyMission == 0 || i == a.BountyReward).ToList();
			s.Send(511, b =>
			{
				b.WriteSByte((sbyte)(a.BountyMission == 0 ? 0 : 1)); b.WriteSByte(0);
				b.WriteLong(a.BountyTokens >= a.BountyAll ? 0 : a.BountyNext - Now()); b.WriteInt(a.BountyTokens); b.WriteInt(a.BountyAll);
				b.WriteShort((short)list.Count);
				foreach (int i in list)
				{
					XmlElement e = pool[i - 1];
					int have = i == a.BountyMission ? Counter(a, e.GetAttribute("count")) - a.BountyBase : 0;
					b.WriteInt(i); b.WriteInt(0); b.WriteInt(Attr(e, "taskID")); b.WriteInt(Attr(e, "need")); b.WriteInt(have);
				}
				b.WriteShort((short)rewards.Count);
				foreach (int i in rewards) { XmlElement e = pool[i - 1]; b.WriteInt(i); b.WriteInt(0); b.WriteInt(Attr(e, "reward")); b.WriteInt(Attr(e, "amount")); }
			});
		}

		// CS_RewardMissionList (510): type → SC_RewardMissionList (511).
		[Request(510)]
		static void RewardMissionList(Session s, OutStream r) { r.ReadInt(); SendBountyList(s); }

		// CS_RewardMission (508): type (1 take, 0 give up), rewardindex, missionindex → SC_RewardMission (509): type, result,
		// items (none: the reward comes when the mission is done), then the refreshed list. Taking needs no mission
		// under way and a mission and reward of the pool; giving up spends a token.
		[Request(508)]
		static void RewardMission(Session s, OutStream r)
		{
			Account a = s.Account;
			int type = r.ReadInt(), reward = r.ReadInt(), mission = r.ReadInt();
			List<XmlElement> pool = Rows("SetTaskPool.xml");
			UpdateBounty(a, pool);
			bool ok;
			if (type == 1)
			{
				ok = a.BountyMission == 0 && mission >= 1 && mission <= pool.Count && reward >= 1 && reward <= pool.Count;
				if (ok) { a.BountyMission = mission; a.BountyReward = reward; a.BountyBase = Counter(a, pool[mission - 1].GetAttribute("count")); }
			}
			else
			{
				ok = a.BountyTokens > 0;
				if (ok) { a.BountyTokens--; a.BountyMission = a.BountyReward = 0; }
			}
			s.Send(509, b => { b.WriteSByte((sbyte)type); b.WriteSByte((sbyte)(ok ? 0 : -1)); b.WriteShort(0); });
			SendBountyList(s);
		}

		// CS_GetChapterReward (404): chapterId, index → SC_GetChapterReward (405): result, chapterId, index, reward.
		// The reward (gold, as the client counts it) needs the chapter's stars; too few, or taken already, is refused (-1).
		[Request(404)]
		static void GetChapterReward(Session s, OutStream r)
		{
			Account a = s.Account;
			int chapter = r.ReadInt();
			short index = r.ReadShort();
			StarReward w = a.StarRewards.Find(x => x.Chapter == chapter && x.Index == index);
			bool ok = w != null && w.Taken == 0 && a.Stages.Where(x => x.Chapter == chapter).Sum(x => x.Star) >= w.StarCount;
			if (ok) { w.Taken = -1; a.Gold += w.RewardCount; }
			s.Send(405, b =>
			{
				b.WriteSByte((sbyte)(ok ? 0 : -1)); b.WriteInt(chapter); b.WriteShort(index);
				b.WriteSByte((sbyte)(ok ? 1 : 0));
				if (ok) { b.WriteInt(0); b.WriteInt(0); b.WriteShort(0); b.WriteShort(0); b.WriteInt(w.RewardCount); }
			});
		}

		/// <summary>Stamina comes back one point each PowerRecover seconds up to PowerMax.</summary>
		static void RecoverPower(Account a)
		{
			if (a.Power >= a.PowerMax) { a.PowerTime = Now(); return; }
			int n = (int)((Now() - a.PowerTime) / (long)a.PowerRecover);
			a.Power = (short)Math.Min(a.PowerMax, a.Power + n);
			a.PowerTime += n * (long)a.PowerRecover;
		}

		// CS_PlayerPowerInfo (408): playerid → SC_PlayerPowerInfo (409): power, powerMax, isFullPower (0 full), seconds to the next point.
		[Request(408)]
		static void PlayerPowerInfo(Session s, OutStream r)
		{
			Account a = s.Account;
			r.ReadInt();
			RecoverPower(a);
			bool full = a.Power >= a.PowerMax;
			s.Send(409, b => { b.WriteShort(a.Power); b.WriteShort(a.PowerMax); b.WriteSByte((sbyte)(full ? 0 : 1)); b.WriteLong(full ? 0 : a.PowerTime + (long)a.PowerRecover - Now()); });
		}

		// CS_PowerExchange (344) → SC_PowerExchange (345): result, power, total, gold. Fills stamina for the config's
		// energyMaxCost gold; too little gold is refused (-1).
		[Request(344)]
		static void PowerExchange(Session s, OutStream r)
		{
			Account a = s.Account;
			int price = Attr(Rows("SaveGlobelData.xml")[0], "energyMaxCost");
			RecoverPower(a);
			bool ok = a.Gold >= price;
			if (ok) { a.Gold -= price; a.Power = a.PowerMax; a.PowerTime = Now(); }
			s.Send(345, b => { b.WriteSByte((sbyte)(ok ? 0 : -1)); b.WriteShort(a.Power); b.WriteShort(a.PowerMax); b.WriteInt((int)a.Gold); });
		}

		// CS_GetGuideStep (392) → SC_GetGuideStep (393): the saved tutorial step (0 none yet).
		[Request(392)]
		static void GetGuideStep(Session s, OutStream r) { s.Send(393, b => b.WriteShort(s.Account.GuideStep)); }

		// CS_SaveGuideStep (394): step → SC_SaveGuideStep (395): result.
		[Request(394)]
		static void SaveGuideStep(Session s, OutStream r)
		{
			s.Account.GuideStep = r.ReadShort();
			s.Send(395, b => b.WriteSByte(0));
		}

		// CS_StageInfo (406): stageId → SC_StageInfo (407): the account's stage, absent (0) when it has none of that id.
		[Request(406)]
		static void StageInfo(Session s, OutStream r)
		{
			int id = r.ReadInt();
			Stage t = s.Account.Stages.Find(x => x.Id == id);
			s.Send(407, b =>
			{
				b.WriteSByte((sbyte)(t == null ? 0 : 1));
				if (t != null) { b.WriteInt(t.Id); b.WriteString(t.Name); b.WriteBool(t.Finished); b.WriteBool(t.Open); b.WriteSByte(t.RemainTimes); b.WriteSByte(t.Star); }
			});
		}
	}
}
