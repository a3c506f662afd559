// The game-server stand-in's handlers for the skill and equipment page and the bag: fitting, skill sets, upgrade and compose.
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
		/// <summary>The count held of a bag item (0 when none).</summary>
		public int Count(int itemId) { Goods g = Bag.Find(x => x.ItemId == itemId); return g == null ? 0 : g.Count; }

		/// <summary>Adds (or with a negative count takes) bag items; a new item takes the next bag index.</summary>
		public Goods AddItem(int itemId, int count)
		{
			Goods g = Bag.Find(x => x.ItemId == itemId);
			if (g == null) Bag.Add(g = new Goods { BagIndex = Bag.Count == 0 ? 0 : Bag.Max(x => x.BagIndex) + 1, ItemId = itemId });
			g.Count += count;
			BagVersion++;
			return g;
		}
	}

	public static partial class Handlers
	{
		const int SkillPiece = 8000000, EquipPiece = 9000000, Soul = 210013;

		static void WriteBagItems(InStream b, ICollection<Goods> list)
		{
			b.WriteShort((short)list.Count);
			foreach (Goods g in list) { b.WriteInt(g.BagIndex); b.WriteInt(g.ItemId); b.WriteInt(g.Count); b.WriteInt(0); }
		}

		// CS_AvatarItemOn (293): pId, idx → SC_AvatarItemOn (294): result, idx, the current set's four slots, properties.
		// The item moves into slot idx of the current set (out of any other slot of that set).
		[Request(293)]
		static void AvatarItemOn(Session s, OutStream r)
		{
			Account a = s.Account;
			string pId = r.ReadString();
			sbyte idx = r.ReadSByte();
			string[] set = a.EquipSets[a.CurrentSet];
			bool ok = idx >= 0 && idx < set.Length && a.Equips.Exists(x => x.PId == pId);
			if (ok) { for (int i = 0; i < set.Length; i++) if (set[i] == pId) set[i] = null; set[idx] = pId; }
			s.Send(294, b =>
			{
				b.WriteSByte((sbyte)(ok ? 0 : -1)); b.WriteSByte(idx);
				b.WriteSByte(1);
				foreach (string id in set)
				{
					Equip e = a.Equips.Find(x => x.PId == id);
					b.WriteSByte((sbyte)(e == null ? 0 : 1));
					if (e != null) { b.WriteInt(e.ItemId); b.WriteString(e.PId); b.WriteInt(e.Level); }
				}
				b.WriteInt(0);
				b.WriteSByte(1);
				b.WriteDouble(a.PowerRecover); b.WriteDouble(a.Atk); b.WriteDouble(a.Hp);
				b.WriteDouble(a.DoubleAtk); b.WriteDouble(a.Morale); b.WriteDouble(a.Sta); b.WriteInt(a.Fight());
			});
		}

		// CS_SkillOn (360): skillId, slotIndex → SC_SkillOn (361): result, skillId, slotIndex. An owned skill goes into
		// an unlocked slot of the current set (out of any other slot of that set).
		[Request(360)]
		static void SkillOn(Session s, OutStream r)
		{
			Account a = s.Account;
			int skillId = r.ReadInt();
			sbyte slot = r.ReadSByte();
			int[] set = a.SkillSets[a.CurrentSet];
			bool ok = slot >= 0 && slot < set.Length && a.Role.Level >= slotUnlockLevel[slot] && a.Skills.Exists(x => x.Id == skillId);
			if (ok) { for (int i = 0; i < set.Length; i++) if (set[i] == skillId) set[i] = 0; set[slot] = skillId; }
			s.Send(361, b => { b.WriteSByte((sbyte)(ok ? 0 : -1)); b.WriteInt(skillId); b.WriteSByte(slot); });
		}

		// CS_ChangeAvatarSkillSet (446): id → SC_ChangeAvatarSkillSet (447): result, id. The set the account plays with.
		[Request(446)]
		static void ChangeSkillSet(Session s, OutStream r)
		{
			Account a = s.Account;
			sbyte id = r.ReadSByte();
			bool ok = id >= 0 && id < a.SkillSets.Length;
			if (ok) a.CurrentSet = id;
			s.Send(447, b => { b.WriteSByte((sbyte)(ok ? 0 : -1)); b.WriteSByte(id); });
		}

		// CS_SkillAndItemOff (498): index → SC_SkillAndItemOff (499): result. Empties the current set's skill and
		// equipment slots, as the client empties its current page (it never fills in index).
		[Request(498)]
		static void SkillAndItemOff(Session s, OutStream r)
		{
			Account a = s.Account;
			r.ReadSByte();
			Array.Clear(a.SkillSets[a.CurrentSet]);
			Array.Clear(a.EquipSets[a.CurrentSet]);
			s.Send(499, b => b.WriteSByte(0));
		}

		// CS_StrengthenLevel (502): type (1 equipment by pId, 2 skill by id), useReplace, itemId → SC_StrengthenLevel (503):
		// type, result, the raised item. Costs the silver of SetStrengthenSpendData (stencil = type, update = the current
		// level) and the souls of SetUpgrade for the next level, counted and taken as the client does (its point item beside
		// the all-purpose soul; the point item first). -1: not enough silver or souls; -2: no such item or already level 5.
		[Request(502)]
		static void StrengthenLevel(Session s, OutStream r)
		{
			Account a = s.Account;
			int type = r.ReadInt();
			r.ReadBool();
			string itemId = r.ReadString();
			Equip e = type == 1 ? a.Equips.Find(x => x.PId == itemId) : null;
			Skill k = type == 2 ? a.Skills.Find(x => x.Id.ToString() == itemId) : null;
			int id = e != null ? e.ItemId : k != null ? k.Id : 0, level = e != null ? e.Level : k != null ? k.Level : 0;
			XmlElement spend = Row("SetStrengthenSpendData", x => Int(x, "stencilID") == type && Int(x, "update") == level);
			XmlElement upgrade = Row("SetUpgrade", x => Int(x, "ID") == id && Int(x, "level") == level + 1);
			int silver = Int(spend, "silver"), souls = Int(upgrade, "num"), point = Int(upgrade, "pointItemID");
			sbyte result = (sbyte)(id == 0 || level >= 5 ? -2 : a.Silver < silver || a.Count(point) + a.Count(Soul) < souls ? -1 : 0);
			if (result == 0)
			{
				a.Silver -= silver;
				int fromPoint = Math.Min(souls, a.Count(point));
				if (fromPoint > 0) a.AddItem(point, -fromPoint);
				if (souls > fromPoint) a.AddItem(Soul, fromPoint - souls);
				if (e != null) e.Level++; else k.Level++;
			}
			s.Send(503, b =>
			{
				b.WriteSByte((sbyte)type); b.WriteSByte(result); b.WriteSByte((sbyte)(result == 0 ? 1 : 0));
				if (result == 0) b.WriteItem(id, 1, type, k == null ? 0 : k.Id, level + 1);
			});
		}

		// CS_SynthesisItem (354): itemId (a skill's skillItemID or an equipment's EquipItemID), oneKey → SC_SynthesisItem
		// (355): result, oneKey, itemId, bag version, the changed bag items. Spends SetComposeData's num of skill or
		// equipment pieces and makes the skill (level 1) or a new piece of equipment. -1: not enough pieces;
		// -2: unknown item or a skill already owned.
		[Request(354)]
		static void SynthesisItem(Session s, OutStream r)
		{
			Account a = s.Account;
			int itemId = r.ReadInt();
			bool oneKey = r.ReadBool();
			XmlElement skill = Row("SetSkillData", x => Int(x, "skillItemID") == itemId);
			XmlElement equip = Row("SetEquipData", x => Int(x, "EquipItemID") == itemId);
			int num = Int(Row("SetComposeData", x => Int(x, "ID") == itemId), "num"), piece = skill != null ? SkillPiece : EquipPiece;
			int made = Int(skill ?? equip, "ID");
			sbyte result = (sbyte)(made == 0 || skill != null && a.Skills.Exists(x => x.Id == made) ? -2 : a.Count(piece) < num ? -1 : 0);
			List<Goods> changed = new List<Goods>();
			if (result == 0)
			{
				changed.Add(a.AddItem(piece, -num));
				if (skill != null) a.Skills.Add(new Skill { Id = made, Level = 1 });
				else a.Equips.Add(new Equip { PId = "E" + a.Id + "_" + (a.Equips.Count + 1), ItemId = made, Level = 1, BagIndex = a.Equips.Count });
			}
			s.Send(355, b => { b.WriteSByte(result); b.WriteBool(oneKey); b.WriteInt(itemId); b.WriteInt(a.BagVersion); WriteBagItems(b, changed); });
		}
	}
}
