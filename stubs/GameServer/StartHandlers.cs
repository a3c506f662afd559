// The game-server stand-in's handlers for the start-up requests the loading scene sends after entering the game.
using System;
using System.Collections.Generic;
using System.Linq;
using VALBEZA;

namespace GameServer
{
	public static partial class Handlers
	{
		static long Now() { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
		static long EndOfDay() { return new DateTimeOffset(DateTime.UtcNow.Date.AddDays(1)).ToUnixTimeSeconds(); }

		// CS_MySkills (366) → SC_MySkills (367): skillId, skillLevel of each owned skill.
		static void MySkills(Session s, OutStream r)
		{
			List<Skill> list = s.Account.Skills;
			s.Send(367, b => { b.WriteShort((short)list.Count); foreach (Skill k in list) { b.WriteInt(k.Id); b.WriteInt(k.Level); } });
		}

		static readonly short[] slotUnlockLevel = { 0, 0, 5, 10 };

		// CS_RoleDetail (287) → SC_RoleDetail (288): formation pages, skill slots, properties, power, silver, gold, sign detail.
		static void RoleDetail(Session s, OutStream r)
		{
			Account a = s.Account;
			s.Send(288, b =>
			{
				b.WriteSByte(0);
				b.WriteSByte(1);
				foreach (string[] set in a.EquipSets)
				{
					b.WriteSByte(1);
					foreach (string pId in set)
					{
						Equip e = a.Equips.Find(x => x.PId == pId);
						b.WriteSByte((sbyte)(e == null ? 0 : 1));
						if (e != null) { b.WriteInt(e.ItemId); b.WriteString(e.PId); b.WriteInt(e.Level); }
					}
					b.WriteInt(0);
				}
				b.WriteSByte(a.CurrentSet);
				b.WriteInts(a.Icons);
				b.WriteSByte(1);
				foreach (int[] set in a.SkillSets)
				{
					b.WriteShort((short)set.Length);
					for (int i = 0; i < set.Length; i++)
					{
						b.WriteSByte((sbyte)i);
						b.WriteBool(a.Role.Level < slotUnlockLevel[i]);
						b.WriteShort(slotUnlockLevel[i]);
						Skill k = a.Skills.Find(x => x.Id == set[i]);
						b.WriteSByte((sbyte)(k == null ? 0 : 1));
						if (k != null) { b.WriteInt(k.Id); b.WriteInt(k.Level); }
					}
				}
				b.WriteSByte(a.CurrentSet);
				b.WriteSByte(1);
				b.WriteDouble(a.PowerRecover); b.WriteDouble(a.Atk); b.WriteDouble(a.Hp);
				b.WriteDouble(a.DoubleAtk); b.WriteDouble(a.Morale); b.WriteDouble(a.Sta); b.WriteInt(a.Fight());
				b.WriteSByte(1);
				b.WriteShort(a.Power); b.WriteShort(a.PowerMax);
				b.WriteLong(a.Silver); b.WriteLong(a.Gold);
				b.WriteSByte(1);
				int today = ((int)DateTime.UtcNow.DayOfWeek + 6) % 7;
				b.WriteShort(7);
				for (int i = 0; i < 7; i++) b.WriteSByte((sbyte)(i == today && a.SignedToday ? 1 : 0));
				b.WriteSByte((sbyte)a.SignDays); b.WriteSByte(0); b.WriteShort(0);
			});
		}

		/// <summary>A page of a list: the request's page and page size, or everything for a size of 0 or less.</summary>
		static List<T> Page<T>(List<T> all, int page, int size, out int totalPage)
		{
			if (size <= 0) size = Math.Max(all.Count, 1);
			totalPage = (all.Count + size - 1) / size;
			return all.Skip(page * size).Take(size).ToList();
		}

		// CS_EquipBag (350): sheet, page, pageSize, version → SC_EquipBag (351).
		static void EquipBag(Session s, OutStream r)
		{
			Account a = s.Account;
			sbyte sheet = r.ReadSByte(), page = r.ReadSByte(), size = r.ReadSByte();
			int totalPage;
			List<Equip> list = Page(a.Equips, page, size, out totalPage);
			s.Send(351, b =>
			{
				b.WriteSByte(sheet); b.WriteSByte(page); b.WriteSByte(size); b.WriteSByte((sbyte)totalPage);
				b.WriteShort((short)a.Equips.Count); b.WriteInt(a.BagVersion);
				b.WriteShort((short)list.Count);
				foreach (Equip e in list) { b.WriteInt(e.BagIndex); b.WriteString(e.PId); b.WriteInt(e.ItemId); b.WriteInt(e.Level); b.WriteSByte(0); }
			});
		}

		// CS_Bag (323): sheet, page, pageSize, version → SC_Bag (324).
		static void Bag(Session s, OutStream r)
		{
			Account a = s.Account;
			sbyte sheet = r.ReadSByte(), page = r.ReadSByte(), size = r.ReadSByte();
			int totalPage;
			List<Goods> list = Page(a.Bag, page, size, out totalPage);
			s.Send(324, b =>
			{
				b.WriteSByte(sheet); b.WriteSByte(page); b.WriteSByte(size); b.WriteSByte((sbyte)totalPage);
				b.WriteShort((short)a.Bag.Count); b.WriteInt(a.BagVersion);
				b.WriteShort((short)list.Count);
				foreach (Goods g in list) { b.WriteInt(g.BagIndex); b.WriteInt(g.ItemId); b.WriteInt(g.Count); b.WriteInt(0); }
			});
		}

		// CS_PVPInfo (438): playerId → SC_PVPInfo (439): playerId, the PvP record and the fight history.
		static void PvpInfo(Session s, OutStream r)
		{
			Account a = s.Account;
			int playerId = r.ReadInt();
			s.Send(439, b =>
			{
				b.WriteInt(playerId);
				b.WriteSByte(1);
				b.WriteInt(a.PvpPoint); b.WriteInt(a.PvpTotal); b.WriteInt(a.PvpWin); b.WriteInt(0); b.WriteInt(0);
				b.WriteSByte(1);
				WriteRecords(b, a);
			});
		}

		// CS_ListStageByChapter (317): chapaterId → SC_ListStageByChapter (318): result, chapterId, its stages.
		static void StagesByChapter(Session s, OutStream r) { SendStages(s, r.ReadInt()); }

		/// <summary>SC_ListStageByChapter (318): a chapter's stages, asked for or pushed after a finished stage.</summary>
		static void SendStages(Session s, int chapter)
		{
			List<Stage> list = s.Account.Stages.FindAll(x => x.Chapter == chapter);
			s.Send(318, b =>
			{
				b.WriteSByte(0); b.WriteInt(chapter); b.WriteShort((short)list.Count);
				foreach (Stage t in list) { b.WriteInt(t.Id); b.WriteString(t.Name); b.WriteBool(t.Finished); b.WriteBool(t.Open); b.WriteSByte(t.RemainTimes); b.WriteSByte(t.Star); }
			});
		}

		// CS_RewardList (402): chapterID → SC_RewardList (403): the chapter's star rewards.
		static void StarRewardList(Session s, OutStream r)
		{
			int chapter = r.ReadInt();
			List<StarReward> list = s.Account.StarRewards.FindAll(x => x.Chapter == chapter);
			s.Send(403, b =>
			{
				b.WriteShort((short)list.Count);
				foreach (StarReward w in list) { b.WriteInt(w.Index); b.WriteInt(w.StarCount); b.WriteSByte(w.Taken); b.WriteInt(w.Reward); b.WriteInt(w.RewardCount); }
			});
		}

		// CS_BillBoard (486): type (language) → SC_BillBoard (487): result, type, version, the world's notices of that language
		// (index, image file under xml0/<type>/).
		static void BillBoard(Session s, OutStream r)
		{
			int type = r.ReadInt();
			string[] notices = World.Notices[type == 1 ? 1 : 0];
			s.Send(487, b => { b.WriteSByte(0); b.WriteInt(type); b.WriteInt(World.NoticeVersion); b.WriteShort((short)notices.Length); for (int i = 0; i < notices.Length; i++) { b.WriteInt(i); b.WriteString(notices[i]); } });
		}

		// CS_MailList (278): page, pageSize → SC_MailList (279): page, pageSize, totalPage, totalMail, mails, unread count.
		static void MailList(Session s, OutStream r)
		{
			Account a = s.Account;
			sbyte page = r.ReadSByte(), size = r.ReadSByte();
			int totalPage;
			List<Mail> list = Page(a.Mails, page, size, out totalPage);
			s.Send(279, b =>
			{
				b.WriteSByte(page); b.WriteSByte(size); b.WriteSByte((sbyte)totalPage); b.WriteShort((short)a.Mails.Count);
				b.WriteShort((short)list.Count);
				foreach (Mail m in list)
				{
					b.WriteInt(m.Id); b.WriteSByte(m.Type); b.WriteInt(0); b.WriteString(m.From); b.WriteString(m.Title);
					b.WriteLong(m.Time); b.WriteSByte(m.Status);
					b.WriteShort((short)m.Items.Count);
					foreach (MailItem i in m.Items) b.WriteItem(i.ItemId, i.Count, i.ItemType, 0, 0);
				}
				b.WriteShort((short)a.Mails.Count(x => x.Status == 0));
			});
		}

	}
}
