// The game-server stand-in's shop handlers: lottery boxes, the soul box, the black market, card groups, VIP and charge rewards,
// answered from the account's world and the config rows (gold spent, rewards given).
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
		/// <summary>Lottery draws left until the guaranteed one (SC LotteryInfo skill / equip remain counts).</summary>
		public sbyte SkillDrawsLeft = 10, EquipDrawsLeft = 10;
		public int SoulDrawsLeft = 12, MarketRefreshes, MarketStocks, NextPId = 100;
		/// <summary>The hour (Unix time / 3600) the black market's stock is of; at the next hour it restocks.</summary>
		public long MarketHour = DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 3600;
		public List<int> CardGroupsBought = new List<int>(), ChargeRewardsTaken = new List<int>(), ChargeLimitRewardsTaken = new List<int>();
	}

	public static partial class Handlers
	{
		const int SoulKeyId = 210012, SoulPrice = 200, VipDailyGold = 100, MarketRefreshPrice = 50;

		/// <summary>How many of an item the account has: gold, or a bag stack.</summary>
		static long Have(Account a, int itemId)
		{
			if (itemId == GoldId) return a.Gold;
			Goods g = a.Bag.Find(x => x.ItemId == itemId);
			return g == null ? 0 : g.Count;
		}

		static Equip GiveEquip(Account a, int itemId)
		{
			Equip e = new Equip { PId = "E" + a.Id + "_" + a.NextPId++, ItemId = itemId, Level = 1, BagIndex = a.Equips.Count == 0 ? 0 : a.Equips.Max(x => x.BagIndex) + 1 };
			a.Equips.Add(e);
			a.BagVersion++;
			return e;
		}

		/// <summary>The equipment ids of the config, best quality first.</summary>
		static List<int> EquipIds()
		{
			return Rows("SetEquipData.xml").GroupBy(x => Attr(x, "ID")).OrderByDescending(g => Attr(g.First(), "quality")).ThenBy(g => g.Key).Select(g => g.Key).ToList();
		}

		/// <summary>A Reward: silver, exp, items (itemId, count, itemType 1 = equipment), no equips detail, gold.</summary>
		static void WriteReward(InStream b, List<int> equips)
		{
			b.WriteSByte(1); b.WriteInt(0); b.WriteInt(0);
			b.WriteShort((short)equips.Count);
			foreach (int id in equips) b.WriteItem(id, 1, 1, 0, 1);
			b.WriteShort(0); b.WriteInt(0);
		}

		static void WriteLotteryInfo(InStream b, Account a)
		{
			b.WriteSByte(1);
			b.WriteInt(a.Role.Id);
			b.WriteLong(0); b.WriteLong(0); b.WriteLong(0);
			List<XmlElement> shop = Rows("SetShopData.xml");
			for (int i = 1; i <= 6; i++) { XmlElement row = shop.Find(x => Attr(x, "index") == i); b.WriteInt(row == null ? 0 : Attr(row, "price")); }
			b.WriteInt(Pvp.BoxStars);
			b.WriteSByte((sbyte)a.PvpStars); b.WriteSByte(a.SkillDrawsLeft); b.WriteSByte(a.EquipDrawsLeft);
		}

		// CS_RollLotteryInfo (418) → SC_RollLotteryInfo (419): free-draw times (0 = ready), the six box prices of SetShopData, draws left.
		static void LotteryInfo(Session s, OutStream r)
		{
			s.Send(419, b => WriteLotteryInfo(b, s.Account));
		}

		// CS_RollLottery (420): type (the box's index in SetShopData) → SC_RollLottery (421): result (0, -1 no such box,
		// -2 too little gold), type, remainTime, reward, lottery info. A box key of the row's itemID in the bag pays instead
		// of its gold price; the box gives 1, 4 or 7 pieces of equipment as the client lays out cards (type % 3 = 1, 2, 0).
		[Request(420)]
		static void RollLottery(Session s, OutStream r)
		{
			Account a = s.Account;
			sbyte type = r.ReadSByte();
			if (type == 8) { FreeBox(s, type); return; }
			XmlElement box = Rows("SetShopData.xml").Find(x => Attr(x, "index") == type);
			short result = 0;
			List<int> won = new List<int>();
			if (box == null) result = -1;
			else if (Have(a, Attr(box, "itemID")) > 0) Give(a, Attr(box, "itemID"), -1);
			else if (a.Gold < Attr(box, "price")) result = -2;
			else a.Gold -= Attr(box, "price");
			if (result == 0)
			{
				List<int> ids = EquipIds();
				int cards = new[] { 7, 1, 4 }[type % 3];
				bool skillBox = type >= 1 && type <= 3;
				for (int i = 0; i < cards; i++)
				{
					int left = skillBox ? --a.SkillDrawsLeft : --a.EquipDrawsLeft;
					// The guaranteed draw (none left) is the best equipment; the others go round the rest.
					int id = left <= 0 ? ids[0] : ids[(a.NextPId + i) % ids.Count];
					if (left <= 0) { if (skillBox) a.SkillDrawsLeft = 10; else a.EquipDrawsLeft = 10; }
					won.Add(id);
				}
				foreach (int id in won) GiveEquip(a, id);
			}
			s.Send(421, b =>
			{
				b.WriteShort(result); b.WriteSByte(type); b.WriteLong(0);
				if (result == 0) WriteReward(b, won); else b.WriteSByte(0);
				WriteLotteryInfo(b, a);
			});
		}

		// CS_RollSoulBox (459): id, type (1 info, 0 draw) → SC_RollSoulBox (460): result, type, remainTime, reward, soul box info.
		// The box opens once the player owns unlockNeedNum skills and equipment (SaveGlobelData); before that the result is -4.
		// A draw takes a special key (210012) from the bag, or SoulPrice gold (-2 when short), and gives one of the box's main drops.
		// The box shows its pools: every equipment as the main drops, every skill as the second ones.
		[Request(459)]
		static void SoulBox(Session s, OutStream r)
		{
			Account a = s.Account;
			r.ReadSByte();
			sbyte type = r.ReadSByte();
			int need = Attr(Rows("SaveGlobelData.xml")[0], "unlockNeedNum");
			List<int> ids = EquipIds();
			// The box shows five main and five second drops, the config's pools in turn.
			List<int> main = Enumerable.Range(0, 5).Select(i => ids[i % ids.Count]).ToList();
			short result = (short)(a.Skills.Count + a.Equips.Count < need ? -4 : 0);
			List<int> won = new List<int>();
			if (result == 0 && type == 0)
			{
				if (Have(a, SoulKeyId) > 0) Give(a, SoulKeyId, -1);
				else if (a.Gold < SoulPrice) result = -2;
				else a.Gold -= SoulPrice;
				if (result == 0)
				{
					won.Add(SoulDraw(main));
					GiveEquip(a, won[0]);
					if (--a.SoulDrawsLeft <= 0) a.SoulDrawsLeft = 12;
				}
			}
			s.Send(460, b =>
			{
				b.WriteShort(result); b.WriteSByte(type); b.WriteLong(EndOfDay() - Now());
				if (won.Count > 0) WriteReward(b, won); else b.WriteSByte(0);
				b.WriteSByte((sbyte)(result == 0 ? 1 : 0));
				if (result == 0)
				{
					b.WriteInt(1); b.WriteInt(a.SoulDrawsLeft); b.WriteInt(SoulPrice);
					List<int> skills = Rows("SetSkillData.xml").Select(x => Attr(x, "ID")).Distinct().ToList();
					b.WriteString(string.Join(",", main));
					b.WriteString(string.Join(",", Enumerable.Range(0, 5).Select(i => skills[i % skills.Count])));
				}
			});
		}

		static readonly Random soulRandom = new Random();

		/// <summary>One of the box's main drops, each as the equipment config weighs it by quality: the best quality once,
		/// each lower quality once more than the one above it.</summary>
		static int SoulDraw(List<int> main)
		{
			Dictionary<int, int> quality = Rows("SetEquipData.xml").GroupBy(x => Attr(x, "ID")).ToDictionary(g => g.Key, g => Attr(g.First(), "quality"));
			int best = main.Max(id => quality[id]);
			int n = soulRandom.Next(main.Sum(id => best + 1 - quality[id]));
			foreach (int id in main) if ((n -= best + 1 - quality[id]) < 0) return id;
			return main[0];
		}

		/// <summary>The refresh price grows with each refresh; the market refreshes itself on the hour.</summary>
		static int MarketPrice(Account a) { return MarketRefreshPrice * (a.MarketRefreshes + 1); }

		/// <summary>Stocks the market's slots anew from the goods rows of types 1 and 2, each sold for its gold price.</summary>
		static void Restock(Account a)
		{
			a.MarketStocks++;
			a.MarketHour = Now() / 3600;
			List<XmlElement> goods = Rows("SetGoodsData.xml").FindAll(x => Attr(x, "type") == 1 || Attr(x, "type") == 2);
			int slots = Math.Max(a.Market.Count, 1);
			a.Market.Clear();
			for (int i = 0; i < slots; i++)
			{
				XmlElement g = goods[(a.MarketStocks + i) % goods.Count];
				int num = 1 + (a.MarketStocks + i) % 3;
				a.Market.Add(new MarketItem { Type = 0, Index = i + 1, ItemId = Attr(g, "ID"), ItemNum = num, NeedItemId = GoldId, NeedItemNum = num * Attr(g, "gold") });
			}
		}

		static void SendMarketList(Session s, int type)
		{
			Account a = s.Account;
			// The list asked for when the countdown has ended (a new hour) finds the market restocked.
			if (a.MarketHour != Now() / 3600) Restock(a);
			s.Send(505, b =>
			{
				b.WriteSByte((sbyte)type); b.WriteSByte(0); b.WriteInt(MarketPrice(a)); b.WriteLong(3600 - Now() % 3600);
				WriteMarket(b, a);
			});
		}

		static void WriteMarket(InStream b, Account a)
		{
			b.WriteShort((short)a.Market.Count);
			foreach (MarketItem m in a.Market) { b.WriteSByte(m.Type); b.WriteInt(m.Index); b.WriteInt(m.ItemId); b.WriteInt(m.ItemNum); b.WriteInt(m.NeedItemId); b.WriteInt(m.NeedItemNum); }
		}

		// CS_BlackMarketlist (504): type → SC_BlackMarketlist (505): type, result, refresh price, seconds to the next refresh, items.
		static void BlackMarketList(Session s, OutStream r)
		{
			SendMarketList(s, r.ReadInt());
		}

		// CS_BlackMarket (506): type (0 refresh, 1 buy), index → SC_BlackMarket (507): type, result, items. A refresh costs the
		// refresh price in gold (-1 when short) and restocks the market; the new list follows as SC_BlackMarketlist. A buy (type 0
		// items only, -1 otherwise or when the cost is not there) takes the cost and gives the item.
		[Request(506)]
		static void BlackMarket(Session s, OutStream r)
		{
			Account a = s.Account;
			int type = r.ReadInt(), index = r.ReadInt();
			sbyte result = 0;
			if (type == 0)
			{
				int price = MarketPrice(a);
				if (a.Gold < price) result = -1;
				else
				{
					a.Gold -= price;
					a.MarketRefreshes++;
					Restock(a);
				}
			}
			else
			{
				MarketItem m = a.Market.Find(x => x.Index == index);
				if (m == null || m.Type != 0 || Have(a, m.NeedItemId) < m.NeedItemNum) result = -1;
				else { Give(a, m.NeedItemId, -m.NeedItemNum); Give(a, m.ItemId, m.ItemNum); m.Type = 1; }
			}
			s.Send(507, b => { b.WriteSByte((sbyte)type); b.WriteSByte(result); WriteMarket(b, a); });
			if (type == 0 && result == 0) SendMarketList(s, 0);
		}

		/// <summary>A VipInfo: one, then its eighteen ints. Remaining time goes in seconds.</summary>
		static void WriteVipInfo(InStream b, Account a)
		{
			bool vip = a.VipDays > 0;
			int[] v = { a.VipDays * 86400, 0, 0, a.VipLevel, a.TotalCharge, 100, 0, 300, 3, 270,
				vip ? 10 : 0, vip ? 20 : 0, vip ? 1 : 0, vip ? 86400 : 0, vip ? 1 : 0, vip ? 86400 : 0, vip ? 1 : 0, vip ? 1 : 0 };
			b.WriteSByte(1); foreach (int x in v) b.WriteInt(x);
		}

		// CS_VipInfo (424) → SC_VipInfo (425): the VipInfo.
		static void VipInfo(Session s, OutStream r)
		{
			s.Send(425, b => WriteVipInfo(b, s.Account));
		}

		// CS_VIPGold (494): type (0 ask, 1 take) → SC_VIPGold (495): type, result (-2 taken today, -1 not VIP), item. A VIP
		// takes VipDailyGold gold once a day (the client's text 39095 says the same).
		static void VipGold(Session s, OutStream r)
		{
			Account a = s.Account;
			sbyte type = r.ReadSByte();
			sbyte result = (sbyte)(a.VipGoldTaken ? -2 : a.VipDays <= 0 ? -1 : 0);
			bool give = type == 1 && result == 0;
			if (give) { a.VipGoldTaken = true; a.Gold += VipDailyGold; }
			s.Send(495, b => { b.WriteSByte(type); b.WriteSByte(result); b.WriteSByte((sbyte)(give ? 1 : 0)); if (give) b.WriteItem(GoldId, VipDailyGold, 0, 0, 0); });
		}

		// CS_GetBuyGoldRewardList (500): type → SC_GetBuyGoldRewardList (501): result, the card groups (SetChargeData rows of
		// type 4): group, id, item ids, counts, icon name, type (1 bought).
		static void CardGroup(Session s, OutStream r)
		{
			Account a = s.Account;
			List<XmlElement> groups = Rows("SetChargeData.xml").FindAll(x => Attr(x, "type") == 4);
			s.Send(501, b =>
			{
				b.WriteSByte(0); b.WriteShort((short)groups.Count);
				for (int i = 0; i < groups.Count; i++)
				{
					int id = Attr(groups[i], "ID");
					b.WriteInt(i + 1); b.WriteInt(id); b.WriteString(groups[i].GetAttribute("itemID")); b.WriteString(groups[i].GetAttribute("num"));
					b.WriteString("cardgroup" + id + ".png"); b.WriteInt(a.CardGroupsBought.Contains(id) ? 1 : 0);
				}
			});
		}

		// CS_ChargeReward (488): type (0 ask, 1 take), rewardKey → SC_ChargeReward (489): type, result, total charged, keys
		// taken, all keys, the items given. The tiers are the SetChargeRewardData rows; a tier is due once the total charged
		// reaches its needNum, and taking one that is not due (or taken, or no tier) is refused with -1.
		static void ChargeReward(Session s, OutStream r)
		{
			Account a = s.Account;
			int type = r.ReadInt(), key = r.ReadInt();
			List<XmlElement> tiers = Rows("SetChargeRewardData.xml");
			XmlElement tier = tiers.Find(x => Attr(x, "key") == key);
			sbyte result = TakeTier(s, a.ChargeRewardsTaken, type, tier, a.TotalCharge);
			bool given = type == 1 && result == 0;
			s.Send(489, b =>
			{
				b.WriteInt(type); b.WriteSByte(result); b.WriteInt(a.TotalCharge);
				b.WriteInts(a.ChargeRewardsTaken);
				b.WriteInts(tiers.Select(x => Attr(x, "key")).ToList());
				b.WriteShort((short)(given ? 1 : 0));
				if (given) b.WriteItem(Attr(tier, "itemID"), Attr(tier, "itemNum"), 0, 0, 0);
			});
		}

		/// <summary>A take (type 1) of a charge reward tier: refused with -1 when there is no tier, it is taken, or the total
		/// given is below its needNum; else it is marked taken and its item given, new gold told by 286 (the client asks its skills,
		/// equipment and bag again itself). An ask (type 0) is answered 0.</summary>
		static sbyte TakeTier(Session s, List<int> taken, int type, XmlElement tier, int total)
		{
			Account a = s.Account;
			if (type != 1) return 0;
			if (tier == null || taken.Contains(Attr(tier, "key")) || total < Attr(tier, "needNum")) return -1;
			taken.Add(Attr(tier, "key"));
			long gold = a.Gold;
			Give(a, Attr(tier, "itemID"), Attr(tier, "itemNum"));
			if (a.Gold != gold) SendGold(s, gold);
			return 0;
		}

		// CS_ChargeRewardTimeLimit (490): type, rewardKey → SC_ChargeRewardTimeLimit (491): type, result, the event's begin and
		// end (seconds), total charged in the event, keys taken, all keys, the tiers (key, needNum, item, count). A time-limited
		// event runs each week (Monday to Monday, UTC) with the SetChargeRewardData tiers; a take follows the same rule as 488's
		// on the event's total.
		static void ChargeRewardTimeLimit(Session s, OutStream r)
		{
			Account a = s.Account;
			int type = r.ReadInt(), key = r.ReadInt();
			List<XmlElement> tiers = Rows("SetChargeRewardData.xml");
			sbyte result = TakeTier(s, a.ChargeLimitRewardsTaken, type, tiers.Find(x => Attr(x, "key") == key), a.TotalChargeTimeLimit);
			DateTime today = DateTime.UtcNow.Date;
			long begin = new DateTimeOffset(today.AddDays(-(((int)today.DayOfWeek + 6) % 7)), TimeSpan.Zero).ToUnixTimeSeconds();
			s.Send(491, b =>
			{
				b.WriteInt(type); b.WriteSByte(result); b.WriteLong(begin); b.WriteLong(begin + 7 * 86400); b.WriteInt(a.TotalChargeTimeLimit);
				b.WriteInts(a.ChargeLimitRewardsTaken);
				b.WriteInts(tiers.Select(x => Attr(x, "key")).ToList());
				b.WriteShort((short)tiers.Count);
				foreach (XmlElement x in tiers) foreach (string n in new[] { "key", "needNum", "itemID", "itemNum" }) b.WriteInt(Attr(x, n));
			});
		}
	}
}
