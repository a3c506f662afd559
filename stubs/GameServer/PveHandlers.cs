// The game-server stand-in's handlers for the PvE stages: start (stamina, the monster and its AI), restart, revive for gold and finish (stars, rewards, the next stage opened).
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
		/// <summary>The stage being played (0 none), its instance id and the gold revives used in it.</summary>
		public int PveStage, PveRevives;
		public long PveInstance;

		/// <summary>Setting GAME_FIRST_BATTLE=1: a new account has played nothing, so loading sends it into the first battle.</summary>
		void BeforeTheFirstBattle()
		{
			SavedStage = 0;
			Stages.RemoveAll(x => x.Id != 101);
			Stages[0].Finished = false;
			Stages[0].Star = 0;
			GuideStep = 0;
		}
	}

	public static partial class Handlers
	{
		static long nextInstance = 1;

		/// <summary>The guide's first step outside the first battle (its rows of pages 5 and 6, the board and the game over, come first).</summary>
		internal static short GuideAfterTheFirstBattle() { return (short)Rows("SetGuideData.xml").Where(e => Attr(e, "page") < 5).Min(e => Attr(e, "ID")); }

		/// <summary>A stage's tries (its SetBattleData fightCount).</summary>
		internal static sbyte FightCount(int stage) { return (sbyte)Int(Row("SetBattleData", e => Int(e, "ID") == stage), "fightCount"); }

		/// <summary>A text of the account's language table (language_configN, as the client reads its des indexes).</summary>
		static string PveWords(Account a, int index)
		{
			XmlElement row = Row("language_config" + a.Language, e => Int(e, "index") == index);
			return row == null ? "" : row.GetAttribute("words");
		}

		// CS_PlayStage (319): stageId → SC_PlayStage (320): result (-2 not open, -3 not enough stamina, -4 no tries left),
		// stageId, instanceId, the monster of the stage's boss row with its AI factors (SetAiData row of the monster's "ai").
		[Request(319)]
		static void PlayStage(Session s, OutStream r)
		{
			Account a = s.Account;
			int id = r.ReadInt();
			XmlElement battle = Row("SetBattleData", e => Int(e, "ID") == id);
			Stage stage = a.Stages.Find(x => x.Id == id);
			int power = Int(battle, "power");
			sbyte result = (sbyte)(battle == null || stage == null || !stage.Open ? -2 : stage.RemainTimes <= 0 ? -4 : a.Power < power ? -3 : 0);
			XmlElement monster = result == 0 ? Row("SetMonsterData", e => Int(e, "id") == Int(battle, "bossID")) : null;
			XmlElement ai = monster == null ? null : Row("SetAiData", e => Int(e, "ID") == Int(monster, "ai"));
			if (result == 0)
			{
				a.Power -= (short)power;
				a.PveStage = id;
				a.PveInstance = nextInstance++;
				a.PveRevives = 0;
			}
			s.Send(320, b =>
			{
				b.WriteSByte(result); b.WriteInt(id); b.WriteLong(result == 0 ? a.PveInstance : 0);
				b.WriteSByte((sbyte)(monster == null ? 0 : 1));
				if (monster == null) return;
				b.WriteInt(Int(monster, "id")); b.WriteSByte((sbyte)Int(monster, "type")); b.WriteString(PveWords(a, Int(monster, "des")));
				b.WriteDouble(Real(monster, "atk")); b.WriteDouble(Real(monster, "hp")); b.WriteDouble(0);
				int[] skills = Enumerable.Range(0, 4).Select(i => Int(monster, "skill" + i)).Where(k => k != 0).ToArray();
				b.WriteInts(skills);
				b.WriteSByte((sbyte)Int(monster, "turn"));
				b.WriteSByte((sbyte)(ai == null ? 0 : 1));
				if (ai != null)
				{
					b.WriteInt(Int(ai, "ID"));
					foreach (string c in new[] { "red", "yellow", "blue", "green", "purple" }) b.WriteDouble(Real(ai, c));
					b.WriteInt(Int(ai, "hp")); b.WriteString(ai.GetAttribute("hpHigher")); b.WriteString(ai.GetAttribute("hpLower"));
					b.WriteDouble(Real(ai, "eliPoints")); b.WriteInt(Int(ai, "hpParams")); b.WriteInt(Int(ai, "miss"));
				}
				b.WriteInt(id);
				b.WriteInts(new int[0]);
			});
		}

		// CS_PlayStageRestart (321): stageId → SC_PlayStageRestart (322): result. The stage being played starts over in
		// the same instance (the reply carries no new one), its revives counted afresh; anything else is refused.
		[Request(321)]
		static void PlayStageRestart(Session s, OutStream r)
		{
			Account a = s.Account;
			bool ok = a.PveStage != 0 && a.PveStage == r.ReadInt();
			if (ok) a.PveRevives = 0;
			s.Send(322, b => b.WriteSByte((sbyte)(ok ? 0 : -1)));
		}

		// CS_VipFunction (422) type 1: a revive in the stage being played, for the gold of config reliveCost at the
		// revive's turn (the last price repeats) → SC_VipFunction (423): result (-1 no stage, -2 not enough gold), type, vip info;
		// the new gold goes first (286).
		[Request(422)]
		static void VipFunction(Session s, OutStream r)
		{
			Account a = s.Account;
			sbyte type = r.ReadSByte();
			short result = -1;
			if (type == 1 && a.PveStage != 0)
			{
				int[] cost = Rows("SaveGlobelData.xml")[0].GetAttribute("reliveCost").Split(',').Select(int.Parse).ToArray();
				int price = cost[Math.Min(a.PveRevives, cost.Length - 1)];
				result = (short)(a.Gold < price ? -2 : 0);
				if (result == 0) { a.Gold -= price; a.PveRevives++; SendGold(s, a.Gold + price); }
			}
			s.Send(423, b => { b.WriteShort(result); b.WriteSByte(type); WriteVipInfo(b, a); });
		}

		// CS_FinishStage (358): instanceId, result (0 won, 1 lost), playerHp, detail → SC_FinishStage (359). A win earns a
		// star for each of the battle's star1..3 hp marks the player's hp reaches, the items of its prizeID drop row (equipment or goods), saves
		// the stage and opens its next; a loss costs losePower on top of the stamina spent at the start. After a win the stage's chapter
		// list (318) follows, so the client knows a stage opened during this start.
		[Request(358)]
		static void FinishStage(Session s, OutStream r)
		{
			Account a = s.Account;
			long instance = r.ReadLong();
			bool won = r.ReadSByte() == 0;
			int hp = r.ReadInt();
			int id = a.PveStage;
			XmlElement battle = id == 0 || instance != a.PveInstance ? null : Row("SetBattleData", e => Int(e, "ID") == id);
			Stage stage = a.Stages.Find(x => x.Id == id);
			sbyte result = (sbyte)(battle == null || stage == null ? -1 : 0);
			sbyte star = 0;
			int consume = 0;
			List<int> items = new List<int>();
			if (result == 0)
			{
				a.PveStage = 0;
				stage.RemainTimes--;
				consume = Int(battle, "power");
				if (won)
				{
					star = (sbyte)new[] { "star1", "star2", "star3" }.Count(k => hp >= Int(battle, k));
					XmlElement drop = Row("SetBattleDropData", e => Int(e, "ID") == Int(battle, "prizeID"));
					items = Enumerable.Range(0, 5).Select(i => Int(drop, "pID" + i)).Where(x => x != 0).ToList();
					foreach (int item in items) Give(a, item, 1);
					stage.Finished = true;
					stage.Star = Math.Max(stage.Star, star);
					a.SavedStage = id;
					int next = Int(battle, "next");
					XmlElement nextRow = next == 0 ? null : Row("SetBattleData", e => Int(e, "ID") == next);
					if (nextRow != null && !a.Stages.Exists(x => x.Id == next))
						a.Stages.Add(new Stage { Id = next, Chapter = Int(nextRow, "chapterID"), Name = nextRow.GetAttribute("name"), Open = true, RemainTimes = (sbyte)Int(nextRow, "fightCount") });
				}
				else
				{
					int lose = Int(battle, "losePower");
					a.Power = (short)Math.Max(0, a.Power - lose);
					consume += lose;
				}
			}
			s.Send(359, b =>
			{
				b.WriteSByte(result); b.WriteLong(instance); b.WriteInt(consume);
				b.WriteSByte((sbyte)(won && result == 0 ? 1 : 0));
				if (won && result == 0)
				{
					b.WriteInt(0); b.WriteInt(0);
					b.WriteShort((short)items.Count); foreach (int item in items) b.WriteItem(item, 1, 1, 0, 0);
					b.WriteShort(0); b.WriteInt(0);
				}
				b.WriteShort((short)items.Count); foreach (int item in items) b.WriteItem(item, 1, 1, 0, 0);
				b.WriteSByte(star); b.WriteInt(id);
				b.WriteShort(0);
			});
			if (result == 0) SendStages(s, stage.Chapter);
		}
	}
}
