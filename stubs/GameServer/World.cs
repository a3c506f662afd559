// The game-server stand-in's world: one account per login name, each with the starting kit made at its first login; kept in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using System.Threading;

namespace GameServer
{
	public partial class World
	{
		readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
		/// <summary>Session id → account name, so a reconnect (SESSION_OPEN openType 1) resumes its account.</summary>
		public readonly Dictionary<string, string> Sessions = new Dictionary<string, string>();
		int nextAccountId = 1, nextRoleId = 10001, nextSession = 1;

		public Account Find(string name)
		{
			Account a;
			return name != null && accounts.TryGetValue(name, out a) ? a : null;
		}

		public Account Create(string name, string password)
		{
			Account a = new Account(nextAccountId++, name, password);
			accounts[name] = a;
			return a;
		}

		public IEnumerable<Account> Accounts { get { return accounts.Values; } }
		public Account FindOrCreate(string name) { return Find(name) ?? Create(name, ""); }
		public int NewRoleId() { return nextRoleId++; }
		public string NewSessionId() { return "S" + nextSession++ + "_" + Environment.TickCount; }

		/// <summary>What the file keeps: the id counters and the accounts. Sessions, matches and challenges live only while the
		/// server runs, and a PvP record's sides keep no link to their accounts.</summary>
		public class Kept { public int NextAccountId, NextRoleId; public List<Account> Accounts; }
		static readonly Type[] running = { typeof(Session), typeof(PvpMatch), typeof(PvpInvite) };
		static readonly JsonSerializerOptions json = new JsonSerializerOptions
		{
			IncludeFields = true,
			TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { t => {
				foreach (JsonPropertyInfo p in t.Properties.ToList())
					if (running.Contains(p.PropertyType) || t.Type == typeof(PvpSide) && p.PropertyType == typeof(Account)) t.Properties.Remove(p);
			} } },
		};
		string file;
		bool changed;
		readonly object writing = new object();
		/// <summary>Stopping the server (SIGTERM, as start.sh stops it) writes the last change first.</summary>
		static PosixSignalRegistration stop;

		/// <summary>The world kept in the file, or a new one when there is none yet. A writer of its own keeps the file from then
		/// on, and the last change is written when the server is stopped.</summary>
		public static World Load(string file)
		{
			World w = new World { file = file };
			if (File.Exists(file))
			{
				Kept k = JsonSerializer.Deserialize<Kept>(File.ReadAllText(file), json);
				w.nextAccountId = k.NextAccountId;
				w.nextRoleId = k.NextRoleId;
				foreach (Account a in k.Accounts) w.accounts[a.Name] = a;
			}
			new Thread(w.Keep) { IsBackground = true }.Start();
			stop = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => w.Write());
			return w;
		}

		/// <summary>Marks the world changed (a request was answered); the writer writes it within a quarter second.</summary>
		public void Changed() { changed = true; }

		void Keep()
		{
			// The serializer's first use is slow: it is made on an account of its own, outside the world's lock.
			JsonSerializer.Serialize(new Account(0, "", ""), json);
			while (true) { Write(); Thread.Sleep(250); }
		}

		/// <summary>Writes the world, if changed, to its file: read under the world's lock, written as a new file moved over the old one.</summary>
		void Write()
		{
			lock (writing)
			{
				string text;
				lock (this)
				{
					if (!changed) return;
					changed = false;
					text = JsonSerializer.Serialize(new Kept { NextAccountId = nextAccountId, NextRoleId = nextRoleId, Accounts = accounts.Values.ToList() }, json);
				}
				Directory.CreateDirectory(Path.GetDirectoryName(file));
				File.WriteAllText(file + ".new", text);
				File.Move(file + ".new", file, true);
			}
		}
	}

	public class Role
	{
		public int Id, IconId, Level = 1;
		public string Name;
		public sbyte Gender;
		public short NameModifyTimes;
	}

	public class Skill { public int Id, Level; }
	public class Equip { public string PId; public int ItemId, Level, BagIndex; }
	public class Goods { public int BagIndex, ItemId, Count; }
	public class Stage { public int Id, Chapter; public string Name; public bool Finished, Open; public sbyte RemainTimes, Star; }
	public class MailItem { public int ItemId, Count, ItemType; }
	public class Mail { public int Id; public sbyte Type, Status; public string From, Title; public long Time; public List<MailItem> Items = new List<MailItem>(); }
	public class StarReward { public int Chapter, Index, StarCount, Reward, RewardCount; public sbyte Taken; }
	public class MarketItem { public sbyte Type; public int Index, ItemId, ItemNum, NeedItemId, NeedItemNum; }

	/// <summary>An account and everything its player owns. The role itself is made by CS_CreateRole.</summary>
	public partial class Account
	{
		public int Id;
		public string Name, Password;
		public Role Role;
		public int Language;
		public long Gold = 1000, Silver = 5000;
		/// <summary>Stamina; GAME_POWER starts new accounts with another amount.</summary>
		public short Power = short.TryParse(Environment.GetEnvironmentVariable("GAME_POWER"), out short power) ? power : (short)30, PowerMax = 30;
		public double PowerRecover = 300, Atk = 100, Hp = 1000, DoubleAtk = 0.05, Morale = 100, Sta = 0;
		public int VipLevel, VipDays, TotalCharge, TotalChargeTimeLimit, PvpPoint = 1000, PvpTotal, PvpWin;
		public bool VipGoldTaken, SignedToday;
		public int SignDays;
		public List<int> FirstCharged = new List<int>();
		public List<int> Icons = new List<int>();
		public List<Skill> Skills = new List<Skill>();
		public List<Equip> Equips = new List<Equip>();
		/// <summary>Three formation pages of four equipment slots (pIds) and four skill slots (skill ids, 0 empty).</summary>
		public string[][] EquipSets = { new string[4], new string[4], new string[4] };
		public int[][] SkillSets = { new int[4], new int[4], new int[4] };
		/// <summary>The skill set in use; GAME_SKILL_SET starts new accounts on another one.</summary>
		public sbyte CurrentSet = sbyte.TryParse(Environment.GetEnvironmentVariable("GAME_SKILL_SET"), out sbyte set) ? set : (sbyte)0;
		public List<Goods> Bag = new List<Goods>();
		public List<Mail> Mails = new List<Mail>();
		public List<Stage> Stages = new List<Stage>();
		public List<StarReward> StarRewards = new List<StarReward>();
		public List<MarketItem> Market = new List<MarketItem>();
		/// <summary>The last finished stage, sent in SC_EnterGame; the client plays its config "next".</summary>
		public int SavedStage;
		public int BagVersion = 1;

		public Account(int id, string name, string password)
		{
			Id = id; Name = name; Password = password;
			Skills.Add(new Skill { Id = 1001, Level = 1 });
			Skills.Add(new Skill { Id = 1002, Level = 1 });
			Skills.Add(new Skill { Id = 1003, Level = 1 });
			Equips.Add(new Equip { PId = "E" + id + "_1", ItemId = 2001, Level = 1, BagIndex = 0 });
			Equips.Add(new Equip { PId = "E" + id + "_2", ItemId = 2002, Level = 1, BagIndex = 1 });
			EquipSets[0][0] = Equips[0].PId;
			SkillSets[0][0] = 1001;
			SkillSets[0][1] = 1002;
			Bag.Add(new Goods { BagIndex = 0, ItemId = 3001, Count = 5 });
			Bag.Add(new Goods { BagIndex = 1, ItemId = 3002, Count = 2 });
			// Souls for upgrades, skill pieces for one compose, equipment pieces short of one.
			Bag.Add(new Goods { BagIndex = 2, ItemId = 210013, Count = 30 });
			Bag.Add(new Goods { BagIndex = 3, ItemId = 8000000, Count = 10 });
			Bag.Add(new Goods { BagIndex = 4, ItemId = 9000000, Count = 5 });
			Mail m = new Mail { Id = 1, Type = 0, Status = 0, From = "System", Title = "Welcome", Time = DateTimeOffset.UtcNow.ToUnixTimeSeconds() };
			m.Items.Add(new MailItem { ItemId = 9000000, Count = 10, ItemType = 1 });
			Mails.Add(m);
			// Battle 101 (the first battle) is done and 102 is open, so loading ends in the lobby.
			Stages.Add(new Stage { Id = 101, Chapter = 1, Name = "1-1", Finished = true, Open = true, RemainTimes = Handlers.FightCount(101), Star = 3 });
			Stages.Add(new Stage { Id = 102, Chapter = 1, Name = "1-2", Finished = false, Open = true, RemainTimes = Handlers.FightCount(102), Star = 0 });
			SavedStage = 101;
			GuideStep = Handlers.GuideAfterTheFirstBattle();
			if (Environment.GetEnvironmentVariable("GAME_FIRST_BATTLE") == "1") BeforeTheFirstBattle();
			StarRewards.Add(new StarReward { Chapter = 1, Index = 1, StarCount = 3, Reward = 3001, RewardCount = 50 });
			StarRewards.Add(new StarReward { Chapter = 1, Index = 2, StarCount = 6, Reward = 3001, RewardCount = 100 });
			StarRewards.Add(new StarReward { Chapter = 1, Index = 3, StarCount = 9, Reward = 3001, RewardCount = 150 });
			Market.Add(new MarketItem { Type = 0, Index = 1, ItemId = 3001, ItemNum = 1, NeedItemId = 3002, NeedItemNum = 5 });
		}

		public int Fight() { return (int)(Atk * 2 + Hp / 10); }
	}
}
