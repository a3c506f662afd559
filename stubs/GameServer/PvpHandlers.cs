// The game-server stand-in's PvP: matchmaking (two players, or one player and a stand-in opponent), the match-3 board
// the server keeps and checks moves against, turns and time-outs, skills, chat, quitting and the points at the end.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using VALBEZA;

namespace GameServer
{
	public partial class Account
	{
		/// <summary>The session that plays PvP for this account, its place in the queue (0 none) and its match.</summary>
		public Session PvpSession;
		public long QueuedAt;
		public PvpMatch Match;
	}

	/// <summary>One side of a match: an account, or the stand-in opponent when Account is null.</summary>
	public class PvpSide
	{
		public Account Account;
		public int Id, IconId, PvpPoint, Hp, HpMax, Atk;
		public string Name;
		public int[] Magic = new int[10];
		public List<Skill> Skills = new List<Skill>();
		public Dictionary<int, int> Cd = new Dictionary<int, int>();
		public Session Session { get { return Account == null ? null : Account.PvpSession; } }
	}

	public class PvpMatch
	{
		public int Id;
		public PvpSide[] Sides;
		public int[,] Board = new int[Pvp.Size, Pvp.Size];
		public int Current, Turn;
		public long TurnEnds, BotMovesAt;
		public bool Over;
		public Random Rnd;
		public PvpSide Other(PvpSide s) { return Sides[0] == s ? Sides[1] : Sides[0]; }
	}

	/// <summary>One removal of a cascade step: the cells of a run of one gem type.</summary>
	public class PvpRun { public int Type; public List<int[]> Cells = new List<int[]>(); }
	/// <summary>One cascade step: the runs removed, then the gems added at the top of their columns (col, row, type).</summary>
	public class PvpStep { public List<PvpRun> Runs = new List<PvpRun>(); public List<int[]> Adds = new List<int[]>(); }

	/// <summary>The board rules of the client's Fight* code: 8x8, row 0 at the bottom, gems fall to lower rows and new ones enter at the top.</summary>
	public static class Pvp
	{
		public const int Size = 8, EnergyMax = 32;
		static int Setting(string name, int fallback) { int v; return int.TryParse(Environment.GetEnvironmentVariable(name), out v) ? v : fallback; }
		/// <summary>Seconds of a turn, the wait before a lone player gets the stand-in opponent and before it moves (ms), and the board seed.</summary>
		public static readonly int TurnSecs = Setting("GAME_PVP_TURN_SECS", 30), WaitMs = Setting("GAME_PVP_WAIT_MS", 1000),
			BotMs = Setting("GAME_PVP_BOT_MS", 300), Seed = Setting("GAME_PVP_SEED", 0);
		/// <summary>Stars (one a win) that fill the free box, and the gold it gives.</summary>
		public static readonly int BoxStars = Setting("GAME_PVP_BOX_STARS", 5);
		public const int BoxGold = 100;
		public static readonly List<PvpMatch> Matches = new List<PvpMatch>();
		public static readonly List<Account> Queue = new List<Account>();
		static int nextMatch = 1;
		static Timer clock;

		/// <summary>Gem types with a casting row that does something (threeFunc), each with its three, four and five functions.</summary>
		public static readonly Dictionary<int, string[]> GemFuncs = new Dictionary<int, string[]>();
		/// <summary>Skill rows by "id:level": the energies red, blue, yellow, green, purple, cd, casting.</summary>
		public static readonly Dictionary<string, XmlElement> SkillRows = new Dictionary<string, XmlElement>();

		public static void Start()
		{
			if (clock != null) return;
			foreach (XmlElement e in Handlers.Rows("SetGemCastingData.xml"))
				if (e.GetAttribute("threeFunc") != "0") GemFuncs[int.Parse(e.GetAttribute("type"))] = new[] { e.GetAttribute("threeFunc"), e.GetAttribute("foreFunc"), e.GetAttribute("fiveFunc") };
			foreach (XmlElement e in Handlers.Rows("SetSkillData.xml")) SkillRows[e.GetAttribute("ID") + ":" + e.GetAttribute("level")] = e;
			clock = new Timer(_ => { lock (Program.World) try { Tick(); } catch (Exception e) { Console.Error.WriteLine("pvp: " + e); } }, null, 100, 100);
		}

		static long Ms() { return Environment.TickCount64; }

		/// <summary>Pairs queued players; one alone for WaitMs gets the stand-in. Ends turns that ran out and lets the stand-in move.</summary>
		static void Tick()
		{
			while (Queue.Count >= 2) { Begin(Queue[0], Queue[1]); }
			if (Queue.Count == 1 && Ms() - Queue[0].QueuedAt >= WaitMs) Begin(Queue[0], null);
			foreach (PvpMatch m in Matches.ToList())
			{
				if (m.Over) { Matches.Remove(m); continue; }
				PvpSide side = m.Sides[m.Current];
				if (Ms() >= m.TurnEnds) TimeOut(m, side);
				else if (side.Account == null && Ms() >= m.BotMovesAt) BotMove(m, side);
			}
		}

		public static PvpSide Side(Account a)
		{
			PvpSide s = new PvpSide { Account = a, Id = a.Role.Id, Name = a.Role.Name, IconId = a.Role.IconId, PvpPoint = a.PvpPoint, HpMax = (int)a.Hp, Atk = (int)a.Atk };
			foreach (int id in a.SkillSets[a.CurrentSet]) { Skill k = a.Skills.Find(x => x.Id == id); if (k != null) s.Skills.Add(k); }
			return s;
		}

		/// <summary>The stand-in opponent: the player's own strength, name and skills of the first set.</summary>
		static PvpSide StandIn(Account a)
		{
			PvpSide s = new PvpSide { Id = 1, Name = "Rival", IconId = a.Role.IconId, PvpPoint = a.PvpPoint, HpMax = (int)a.Hp, Atk = (int)a.Atk };
			s.Skills.Add(new Skill { Id = 1001, Level = 1 });
			s.Skills.Add(new Skill { Id = 1002, Level = 1 });
			return s;
		}

		/// <summary>A match of a and b (null: the stand-in): SC_PvPMatch, SC_PvPMatchStart, SC_GameStart and the first SC_GameTurn; a moves first.</summary>
		public static void Begin(Account a, Account b)
		{
			Queue.Remove(a); Queue.Remove(b);
			PvpMatch m = new PvpMatch { Id = nextMatch++, Sides = new[] { Side(a), b == null ? StandIn(a) : Side(b) } };
			m.Rnd = Seed != 0 ? new Random(Seed) : new Random();
			Matches.Add(m);
			foreach (PvpSide s in m.Sides) { s.Hp = s.HpMax; if (s.Account != null) s.Account.Match = m; }
			NewBoard(m);
			foreach (PvpSide s in m.Sides)
			{
				if (s.Session == null) continue;
				PvpSide o = m.Other(s);
				s.Session.Send(310, w => { w.WriteSByte(1); WriteRole(w, o); });
				s.Session.Send(297, w => { w.WriteSByte(0); w.WriteSByte(1); w.WriteLong(m.Id); w.WriteInt(1); w.WriteString("pvp"); WritePlayer(w, s); WritePlayer(w, o); });
				s.Session.Send(298, w => { w.WriteInt(m.Id); WriteBoard(w, m); w.WriteInt(m.Sides[0].Id); });
			}
			NextTurn(m, 0, 0);
		}

		internal static void WriteRole(InStream w, PvpSide s)
		{
			w.WriteInt(s.Id); w.WriteString(s.Name); w.WriteShort(0); w.WriteInt(s.Atk * 2 + s.HpMax / 10);
			w.WriteLong(0); w.WriteLong(0); w.WriteSByte(0); w.WriteInt(s.PvpPoint); w.WriteInt(s.IconId); w.WriteShort(1);
		}

		/// <summary>VALBEZA.PlayerInfo: role, fashionId, skill slots, properties, vipLevel.</summary>
		static void WritePlayer(InStream w, PvpSide s)
		{
			w.WriteSByte(1); w.WriteSByte(1); WriteRole(w, s); w.WriteInt(0);
			w.WriteShort((short)s.Skills.Count);
			for (int i = 0; i < s.Skills.Count; i++) { w.WriteSByte((sbyte)i); w.WriteBool(false); w.WriteShort(0); w.WriteSByte(1); w.WriteInt(s.Skills[i].Id); w.WriteInt(s.Skills[i].Level); }
			w.WriteSByte(1);
			foreach (double v in new double[] { 300, s.Atk, s.HpMax, 0.05, 100, 0 }) w.WriteDouble(v);
			w.WriteInt(0);
			w.WriteSByte(0);
		}

		static void WriteCell(InStream w, int col, int row, int type) { w.WriteSByte(1); w.WriteSByte((sbyte)col); w.WriteSByte((sbyte)row); w.WriteSByte((sbyte)type); w.WriteSByte(0); }

		static void WriteBoard(InStream w, PvpMatch m)
		{
			w.WriteShort((short)(Size * Size));
			for (int r = 0; r < Size; r++) for (int c = 0; c < Size; c++) WriteCell(w, c, r, m.Board[c, r]);
		}

		/// <summary>VALBEZA.GamingProperties: hp, hpMax, magic (type-indexed), buffs (none), cooldowns, atk.</summary>
		static void WriteProps(InStream w, PvpSide s)
		{
			w.WriteSByte(1); w.WriteInt(s.Hp); w.WriteInt(s.HpMax);
			w.WriteSByte(1); w.WriteShort((short)s.Magic.Length); foreach (int v in s.Magic) w.WriteInt(v);
			w.WriteShort(0);
			w.WriteShort((short)s.Cd.Count); foreach (var cd in s.Cd) { w.WriteInt(cd.Key); w.WriteSByte((sbyte)cd.Value); }
			w.WriteInt(s.Atk);
		}

		/// <summary>VALBEZA.TurnResult: one BoardChange a cascade step; null writes the absent flag.</summary>
		static void WriteResult(InStream w, List<PvpStep> steps)
		{
			if (steps == null) { w.WriteSByte(0); return; }
			w.WriteSByte(1); w.WriteShort((short)steps.Count);
			foreach (PvpStep st in steps)
			{
				w.WriteShort((short)st.Runs.Count);
				foreach (PvpRun run in st.Runs)
				{
					w.WriteShort((short)run.Cells.Count);
					foreach (int[] c in run.Cells) WriteCell(w, c[0], c[1], run.Type);
					w.WriteSByte((sbyte)run.Type); w.WriteShort(0); w.WriteShort(0); w.WriteInt(0);
				}
				w.WriteShort((short)st.Adds.Count);
				foreach (int[] c in st.Adds) WriteCell(w, c[0], c[1], c[2]);
				w.WriteSByte(0);
			}
		}

		static void WriteDamage(InStream w, PvpSide target, int damage, PvpSide source)
		{
			if (damage == 0) { w.WriteShort(0); return; }
			w.WriteShort(1); w.WriteInt(target.Id); w.WriteSByte(0); w.WriteInt(damage); w.WriteInt(target.Hp); w.WriteInt(0); w.WriteInt(source.Id);
		}

		static int RandomType(PvpMatch m) { return GemFuncs.Keys.ElementAt(m.Rnd.Next(GemFuncs.Count)); }

		/// <summary>A board with no run on it and at least one move.</summary>
		static void NewBoard(PvpMatch m)
		{
			do
				for (int c = 0; c < Size; c++)
					for (int r = 0; r < Size; r++)
						do m.Board[c, r] = RandomType(m);
						while ((c >= 2 && m.Board[c - 1, r] == m.Board[c, r] && m.Board[c - 2, r] == m.Board[c, r]) || (r >= 2 && m.Board[c, r - 1] == m.Board[c, r] && m.Board[c, r - 2] == m.Board[c, r]));
			while (FindMove(m.Board) == null);
		}

		static bool In(int c, int r) { return c >= 0 && r >= 0 && c < Size && r < Size; }

		/// <summary>Runs of three or more of one type in a row or a column; a cell may be in two runs.</summary>
		public static List<PvpRun> Runs(int[,] b)
		{
			List<PvpRun> runs = new List<PvpRun>();
			for (int dir = 0; dir < 2; dir++)
				for (int i = 0; i < Size; i++)
					for (int j = 0; j < Size;)
					{
						int k = j;
						while (k < Size && At(b, dir, i, k) == At(b, dir, i, j)) k++;
						if (k - j >= 3 && At(b, dir, i, j) >= 0)
						{
							PvpRun run = new PvpRun { Type = At(b, dir, i, j) };
							for (int x = j; x < k; x++) run.Cells.Add(dir == 0 ? new[] { x, i } : new[] { i, x });
							runs.Add(run);
						}
						j = k;
					}
			return runs;
		}

		static int At(int[,] b, int dir, int i, int k) { return dir == 0 ? b[k, i] : b[i, k]; }

		static void Swap(int[,] b, int[] m) { int t = b[m[0], m[1]]; b[m[0], m[1]] = b[m[2], m[3]]; b[m[2], m[3]] = t; }

		/// <summary>The first adjacent swap (col, row, col, row) that makes a run, or null.</summary>
		public static int[] FindMove(int[,] b)
		{
			for (int c = 0; c < Size; c++)
				for (int r = 0; r < Size; r++)
					foreach (int[] d in new[] { new[] { 1, 0 }, new[] { 0, 1 } })
					{
						int[] mv = { c, r, c + d[0], r + d[1] };
						if (!In(mv[2], mv[3])) continue;
						Swap(b, mv);
						bool ok = Runs(b).Count > 0;
						Swap(b, mv);
						if (ok) return mv;
					}
			return null;
		}

		/// <summary>Removes the runs, lets the gems above fall and fills the tops, until no run is left; one step a pass.</summary>
		static List<PvpStep> Resolve(PvpMatch m)
		{
			List<PvpStep> steps = new List<PvpStep>();
			List<PvpRun> runs;
			while ((runs = Runs(m.Board)).Count > 0)
			{
				PvpStep st = new PvpStep { Runs = runs };
				foreach (PvpRun run in runs) foreach (int[] c in run.Cells) m.Board[c[0], c[1]] = -1;
				for (int c = 0; c < Size; c++)
				{
					int to = 0;
					for (int r = 0; r < Size; r++) if (m.Board[c, r] >= 0) m.Board[c, to++] = m.Board[c, r];
					for (int r = to; r < Size; r++) { m.Board[c, r] = RandomType(m); st.Adds.Add(new[] { c, r, m.Board[c, r] }); }
				}
				steps.Add(st);
			}
			return steps;
		}

		/// <summary>Calls of a casting string such as "AddRedEnergy(4)-Damage(2,1)": name and integer arguments.</summary>
		static IEnumerable<KeyValuePair<string, int[]>> Calls(string funcs)
		{
			foreach (string f in funcs.Split('-'))
			{
				int open = f.IndexOf('(');
				if (open < 0) continue;
				yield return new KeyValuePair<string, int[]>(f.Substring(0, open), f.Substring(open + 1).TrimEnd(')').Split(',').Select(int.Parse).ToArray());
			}
		}

		static readonly string[] energyNames = { "AddRedEnergy", "AddBlueEnergy", "AddYellowEnergy", "AddGreenEnergy" };

		/// <summary>
		/// Runs a casting on the caster's side: energies (magic indexed by gem type, purple 9), Damage / Recovery (target 0 both,
		/// 1 self, 2 the other; times the caster's attack) and MagicAdd(target, amount, type). Returns the damage done to the other.
		/// </summary>
		static int Cast(PvpMatch m, PvpSide caster, string funcs)
		{
			int damage = 0;
			foreach (var call in Calls(funcs))
			{
				int[] a = call.Value;
				int energy = Array.IndexOf(energyNames, call.Key);
				if (call.Key == "AddPurpleEnergy") energy = 9;
				List<PvpSide> targets = a.Length == 0 ? null : a[0] == 0 ? m.Sides.ToList() : a[0] == 1 ? new List<PvpSide> { caster } : new List<PvpSide> { m.Other(caster) };
				if (energy >= 0) caster.Magic[energy] = Math.Min(EnergyMax, caster.Magic[energy] + a[0]);
				else if (call.Key == "Damage") foreach (PvpSide t in targets) { int d = a[1] * caster.Atk; t.Hp = Math.Max(0, t.Hp - d); if (t != caster) damage += d; }
				else if (call.Key == "Recovery") foreach (PvpSide t in targets) t.Hp = Math.Min(t.HpMax, t.Hp + a[1] * caster.Atk);
				else if (call.Key == "MagicAdd") foreach (PvpSide t in targets) t.Magic[a[2]] = Math.Min(EnergyMax, t.Magic[a[2]] + a[1]);
			}
			return damage;
		}

		/// <summary>A move of side: checked against the board; SC_GameMove to both; then the end, or the next turn (a run of four or more plays again).</summary>
		public static sbyte Move(PvpMatch m, PvpSide side, int[] mv)
		{
			if (m.Over || m.Sides[m.Current] != side) return -2;
			bool adjacent = In(mv[0], mv[1]) && In(mv[2], mv[3]) && Math.Abs(mv[0] - mv[2]) + Math.Abs(mv[1] - mv[3]) == 1;
			if (!adjacent) return -1;
			Swap(m.Board, mv);
			if (Runs(m.Board).Count == 0) { Swap(m.Board, mv); return -1; }
			List<PvpStep> steps = Resolve(m);
			int damage = 0, longest = 0;
			foreach (PvpRun run in steps.SelectMany(x => x.Runs))
			{
				longest = Math.Max(longest, run.Cells.Count);
				damage += Cast(m, side, GemFuncs[run.Type][Math.Min(run.Cells.Count, 5) - 3]);
			}
			PvpSide other = m.Other(side);
			foreach (PvpSide s in m.Sides)
				if (s.Session != null)
					s.Session.Send(304, w =>
					{
						w.WriteSByte(0); w.WriteInt(side.Id);
						w.WriteSByte(1); w.WriteSByte((sbyte)mv[0]); w.WriteSByte((sbyte)mv[1]);
						w.WriteSByte(1); w.WriteSByte((sbyte)mv[2]); w.WriteSByte((sbyte)mv[3]);
						WriteResult(w, steps); WriteProps(w, side); WriteProps(w, other); w.WriteShort(0);
						WriteDamage(w, other, damage, side);
					});
			if (!CheckEnd(m)) NextTurn(m, longest >= 4 ? m.Current : 1 - m.Current, (sbyte)(longest >= 4 ? 1 : 0));
			return 0;
		}

		/// <summary>A skill of side: known, not cooling down, energy enough; SC_GameUseSkill to both (only the caster hears a refusal).</summary>
		public static void UseSkill(PvpMatch m, PvpSide side, int skillId, string par)
		{
			Skill k = side.Skills.Find(x => x.Id == skillId);
			XmlElement row = null;
			if (k != null) SkillRows.TryGetValue(k.Id + ":" + k.Level, out row);
			int[] cost = row == null ? null : new[] { "red", "blue", "yellow", "green" }.Select(x => int.Parse(row.GetAttribute(x))).Append(int.Parse(row.GetAttribute("purple"))).ToArray();
			int[] slots = { 0, 1, 2, 3, 9 };
			sbyte ret = 0;
			if (m.Over || m.Sides[m.Current] != side || row == null) ret = -3;
			else if (side.Cd.ContainsKey(skillId)) ret = -1;
			else if (Enumerable.Range(0, 5).Any(i => side.Magic[slots[i]] < cost[i])) ret = -2;
			int damage = 0, cd = 0;
			if (ret == 0)
			{
				for (int i = 0; i < 5; i++) side.Magic[slots[i]] -= cost[i];
				damage = Cast(m, side, row.GetAttribute("casting"));
				cd = int.Parse(row.GetAttribute("cd"));
				if (cd > 0) side.Cd[skillId] = cd;
			}
			PvpSide other = m.Other(side);
			foreach (PvpSide s in m.Sides)
				if (s.Session != null && (ret == 0 || s == side))
					s.Session.Send(301, w =>
					{
						w.WriteSByte(ret); w.WriteInt(side.Id); w.WriteInt(skillId); w.WriteString(par ?? "");
						w.WriteSByte(0); WriteProps(w, side); WriteProps(w, other); w.WriteShort(0);
						WriteDamage(w, other, damage, side); w.WriteSByte((sbyte)cd);
					});
			if (ret == 0) CheckEnd(m);
		}

		/// <summary>
		/// The turn goes to side index next: a board with no move left is dealt again (SC_GameBoardReset) first, then each
		/// player gets SC_GameTurn with itself as self. Cooldowns of the side whose turn ends count down.
		/// </summary>
		static void NextTurn(PvpMatch m, int next, sbyte type)
		{
			if (next != m.Current)
			{
				PvpSide ended = m.Sides[m.Current];
				foreach (int id in ended.Cd.Keys.ToList()) if (--ended.Cd[id] <= 0) ended.Cd.Remove(id);
			}
			if (FindMove(m.Board) == null)
			{
				NewBoard(m);
				foreach (PvpSide s in m.Sides) if (s.Session != null) s.Session.Send(379, w => { w.WriteInt(m.Id); WriteBoard(w, m); });
			}
			m.Current = next;
			if (type == 0 && next == 0) m.Turn++;
			m.TurnEnds = Ms() + TurnSecs * 1000L;
			m.BotMovesAt = Ms() + BotMs;
			foreach (PvpSide s in m.Sides)
				if (s.Session != null)
					s.Session.Send(299, w =>
					{
						w.WriteInt(m.Sides[next].Id); w.WriteShort((short)m.Turn); w.WriteShort(0); w.WriteSByte(type); w.WriteInt(TurnSecs);
						WriteProps(w, s); WriteProps(w, m.Other(s)); w.WriteShort(0); w.WriteSByte(0);
					});
		}

		/// <summary>The turn ran out: SC_GameTurnTimeOut to both, and the turn passes.</summary>
		static void TimeOut(PvpMatch m, PvpSide side)
		{
			foreach (PvpSide s in m.Sides)
				if (s.Session != null)
					s.Session.Send(302, w => { w.WriteInt(side.Id); WriteProps(w, side); w.WriteShort(0); });
			NextTurn(m, 1 - m.Current, 0);
		}

		/// <summary>The stand-in plays the first move the board has.</summary>
		static void BotMove(PvpMatch m, PvpSide side)
		{
			Move(m, side, FindMove(m.Board));
		}

		/// <summary>A side at 0 hp loses.</summary>
		static bool CheckEnd(PvpMatch m)
		{
			PvpSide loser = m.Sides.FirstOrDefault(x => x.Hp <= 0);
			if (loser != null) End(m, m.Other(loser));
			return loser != null;
		}

		public const int WinPoints = 20, LosePoints = 10;

		/// <summary>SC_PvPMatchEnd to each player: result 0 won, its points before and the change, one star for a win (up to the free box's); the record is kept.</summary>
		public static void End(PvpMatch m, PvpSide winner)
		{
			m.Over = true;
			foreach (PvpSide s in m.Sides)
			{
				bool won = s == winner;
				int add = won ? WinPoints : -Math.Min(LosePoints, s.PvpPoint);
				PvpSide o = m.Other(s);
				int oAdd = won ? -Math.Min(LosePoints, o.PvpPoint) : WinPoints;
				Account a = s.Account;
				if (a == null) continue;
				a.Match = null;
				a.PvpPoint = s.PvpPoint + add; a.PvpTotal++; if (won) { a.PvpWin++; a.PvpStars = Math.Min(BoxStars, a.PvpStars + 1); }
				a.PvpHistory.Insert(0, new PvpRecord { Self = s, Target = o, Won = won, Add = add, TargetAdd = oAdd, Time = DateTimeOffset.UtcNow.ToUnixTimeSeconds() });
				if (s.Session != null)
					s.Session.Send(442, w =>
					{
						w.WriteSByte((sbyte)(won ? 0 : 1));
						w.WriteSByte(1); w.WriteInt(s.Id); w.WriteInt(s.PvpPoint); w.WriteInt(add);
						w.WriteSByte(1); w.WriteInt(o.Id); w.WriteInt(o.PvpPoint); w.WriteInt(oAdd);
						w.WriteSByte(0);
						w.WriteInt(a.PvpWin); w.WriteInt(won ? 1 : 0); w.WriteSByte(0); w.WriteSByte(1); w.WriteSByte(1); w.WriteInt(0); w.WriteInt(a.PvpPoint);
					});
			}
			// The points changed the ranking (type 11 drops the client's pages); a win's star counts toward the free box (the lottery info, as CS_RollLotteryInfo answers it).
			foreach (PvpSide s in m.Sides) if (s.Session != null) { Handlers.Ranking(s.Session, 0, 0, 11); if (s == winner) Handlers.Table[418](s.Session, null); }
		}
	}

	/// <summary>A finished match as the player's history keeps it: both sides as they entered it, and the points each got.</summary>
	public class PvpRecord { public PvpSide Self, Target; public int Add, TargetAdd; public bool Won; public long Time; }

	public partial class Account { public List<PvpRecord> PvpHistory = new List<PvpRecord>(); public int PvpStars; }

	public static partial class Handlers
	{
		// CS_PvPJoin (308) → SC_PvPJoin (309): result; -1 when already queued or in a match. The match comes from the clock.
		[Request(308)]
		static void PvpJoin(Session s, OutStream r)
		{
			Pvp.Start();
			Account a = s.Account;
			bool ok = a.Match == null && !Pvp.Queue.Contains(a);
			if (ok) { a.PvpSession = s; a.QueuedAt = Environment.TickCount64; Pvp.Queue.Add(a); }
			s.Send(309, b => b.WriteSByte((sbyte)(ok ? 0 : -1)));
		}

		// CS_PvPQuit (416) → SC_PvPQuit (417): result; -1 when not queued (a match was already found).
		[Request(416)]
		static void PvpQuit(Session s, OutStream r)
		{
			bool ok = Pvp.Queue.Remove(s.Account);
			s.Send(417, b => b.WriteSByte((sbyte)(ok ? 0 : -1)));
		}

		static PvpSide MySide(Session s) { PvpMatch m = s.Account.Match; return m == null ? null : m.Sides.First(x => x.Account == s.Account); }

		// CS_GameMove (303): from, to → SC_GameMove (304) to both; a refused move (ret -1 no run, -2 not your turn) to the mover only.
		[Request(303)]
		static void GameMove(Session s, OutStream r)
		{
			int[] mv = new int[4];
			for (int i = 0; i < 2; i++) if (r.ReadSByte() == 1) { mv[i * 2] = r.ReadSByte(); mv[i * 2 + 1] = r.ReadSByte(); }
			PvpSide side = MySide(s);
			sbyte ret = side == null ? (sbyte)-2 : Pvp.Move(s.Account.Match, side, mv);
			if (ret != 0)
				s.Send(304, b =>
				{
					b.WriteSByte(ret); b.WriteInt(s.Account.Role.Id);
					b.WriteSByte(1); b.WriteSByte((sbyte)mv[0]); b.WriteSByte((sbyte)mv[1]); b.WriteSByte(1); b.WriteSByte((sbyte)mv[2]); b.WriteSByte((sbyte)mv[3]);
					b.WriteSByte(0); b.WriteSByte(0); b.WriteSByte(0); b.WriteShort(0); b.WriteShort(0);
				});
		}

		// CS_GameUseSkill (300): skillId, skillParams → SC_GameUseSkill (301).
		[Request(300)]
		static void GameUseSkill(Session s, OutStream r)
		{
			int skillId = r.ReadInt();
			string par = r.ReadString();
			PvpSide side = MySide(s);
			if (side != null) Pvp.UseSkill(s.Account.Match, side, skillId, par);
		}

		// CS_GameChat (453): id → SC_GameChat (454): playerId, id, to both players.
		[Request(453)]
		static void GameChat(Session s, OutStream r)
		{
			int id = r.ReadInt();
			PvpSide side = MySide(s);
			if (side == null) return;
			foreach (PvpSide p in s.Account.Match.Sides)
				if (p.Session != null) p.Session.Send(454, b => { b.WriteInt(side.Id); b.WriteInt(id); });
		}

		// CS_GameQuit (414) → SC_GameQuit (415): playerId, reason (0 quit) to both; the quitter loses the match.
		[Request(414)]
		static void GameQuit(Session s, OutStream r)
		{
			PvpSide side = MySide(s);
			if (side == null) return;
			PvpMatch m = s.Account.Match;
			foreach (PvpSide p in m.Sides)
				if (p.Session != null) p.Session.Send(415, b => { b.WriteInt(side.Id); b.WriteSByte(0); });
			Pvp.End(m, m.Other(side));
		}

		/// <summary>"id,id,id,id|lv,lv,lv,lv": the side's skill slots as the history item reads them (0 an empty slot).</summary>
		static string SkillSlots(PvpSide s)
		{
			IEnumerable<Skill> slots = s.Skills.Concat(Enumerable.Repeat(new Skill(), Math.Max(0, 4 - s.Skills.Count)));
			return string.Join(",", slots.Select(k => k.Id)) + "|" + string.Join(",", slots.Select(k => k.Level));
		}

		/// <summary>The PVPRecordList of SC_PVPInfo: the account's matches, oldest first (the history page shows the last first).</summary>
		internal static void WriteRecords(InStream b, Account a)
		{
			b.WriteShort((short)a.PvpHistory.Count);
			int index = a.PvpHistory.Count;
			foreach (PvpRecord p in a.PvpHistory.AsEnumerable().Reverse())
			{
				b.WriteSByte((sbyte)(p.Won ? 0 : 1)); b.WriteInt(index--); b.WriteLong(p.Time);
				foreach (var side in new[] { (p.Self, p.Add), (p.Target, p.TargetAdd) })
				{
					b.WriteInt(side.Item1.Id); b.WriteString(side.Item1.Name); b.WriteInt(side.Item1.IconId); b.WriteString(""); b.WriteInt(0);
					b.WriteInt(side.Item1.PvpPoint); b.WriteInt(side.Item2); b.WriteInt(0); b.WriteString(SkillSlots(side.Item1)); b.WriteString("0");
				}
			}
		}

		const int SeasonName = 30130;

		static void WriteRank(InStream b, int rank, Account a)
		{
			b.WriteInt(rank); b.WriteInt(a.Role.Id); b.WriteString(a.Role.Name); b.WriteInt(a.Fight()); b.WriteInt(a.PvpPoint);
			b.WriteSByte((sbyte)a.VipLevel); b.WriteInt(0); b.WriteInt(a.Role.IconId); b.WriteInt(0); b.WriteInt(0); b.WriteString("");
		}

		// CS_PlayerFCRanking (410): page, pageSize, type → SC_PlayerFCRanking (411).
		[Request(410)]
		static void PlayerFCRanking(Session s, OutStream r)
		{
			short page = r.ReadShort(), size = r.ReadShort();
			Ranking(s, page, size, r.ReadSByte());
		}

		/// <summary>
		/// SC_PlayerFCRanking: type 1, this season: the world's players by PvP points (ties by id), the page asked and the player's
		/// own row; type 11 (pushed when a match changed the points): no page, the own row, and the client drops its cached pages;
		/// type 2, the last season: none (the world starts now).
		/// </summary>
		internal static void Ranking(Session s, short page, short size, sbyte type)
		{
			List<Account> all = type == 2 ? new List<Account>() : s.World.Accounts.Where(x => x.Role != null).OrderByDescending(x => x.PvpPoint).ThenBy(x => x.Role.Id).ToList();
			List<Account> list = type == 1 ? all.Skip(page * size).Take(size).ToList() : new List<Account>();
			int self = all.IndexOf(s.Account);
			s.Send(411, b =>
			{
				b.WriteShort(page); b.WriteShort(size); b.WriteShort((short)(size == 0 ? 0 : (all.Count + size - 1) / size)); b.WriteShort((short)all.Count); b.WriteSByte(type);
				b.WriteShort((short)list.Count);
				for (int i = 0; i < list.Count; i++) WriteRank(b, page * size + i + 1, list[i]);
				b.WriteLong(0); b.WriteString(SeasonName.ToString()); b.WriteLong(30 * 86400);
				b.WriteShort((short)(self < 0 ? 0 : 1));
				if (self >= 0) WriteRank(b, self + 1, s.Account);
			});
		}

		/// <summary>
		/// CS_RollLottery (420) type 8, the PvP free box (ShopHandlers.RollLottery hands it here): once the wins' stars fill it,
		/// BoxGold gold and the stars start again → SC_RollLottery (421): result (-1 not full yet), type, remainTime, reward, lottery info.
		/// </summary>
		static void FreeBox(Session s, sbyte type)
		{
			Account a = s.Account;
			bool full = a.PvpStars >= Pvp.BoxStars;
			if (full) { a.PvpStars = 0; Give(a, GoldId, Pvp.BoxGold); }
			s.Send(421, b =>
			{
				b.WriteShort((short)(full ? 0 : -1)); b.WriteSByte(type); b.WriteLong(0);
				if (full) { b.WriteSByte(1); b.WriteInt(0); b.WriteInt(0); b.WriteShort(1); b.WriteItem(GoldId, Pvp.BoxGold, 0, 0, 1); b.WriteShort(0); b.WriteInt(0); }
				else b.WriteSByte(0);
				WriteLotteryInfo(b, a);
			});
		}
	}
}
