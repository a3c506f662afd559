using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The shop page, from the Player's start against the game-server stand-in (its card groups: BootTests).</summary>
public class ShopTests
{
	/// <summary>The lines that draw a lottery box (the shop page's Boxes, Boxes1 ... carry the boxes of SetShopData: 1 for 100 gold, 2 for 300), then show and go back.</summary>
	static string[] Buy(string box, bool show = false)
	{
		return new[] { "click " + box, "wait 1", "click openshopitem(Clone)/objClick/btnBuy", "wait 8" }.Concat(show ? new[] { "show" } : new string[0]).Concat(new[] { "click ShopLottery/backListener", "wait 2" }).ToArray();
	}

	[Fact]
	public void LotteryBoxSpendsItsPriceGivesEquipmentAndTooLittleGoldGetsTheTip()
	{
		using var game = new Harness();
		string output = game.Play(new[] { "wait 5" }.Concat(Buy("Boxes", true)).Concat(Buy("Boxes1", true)).Concat(Buy("Boxes1")).Concat(Buy("Boxes1"))
			.Concat(new[] { "click Boxes", "wait 1", "click openshopitem(Clone)/objClick/btnBuy", "wait 1", "show" }).ToArray());
		string[] shows = output.Split("> show");
		// Box 1 costs 100 of the 1000 gold and gives one card of equipment from the config, box 2 costs 300 and gives four.
		Assert.Contains("label LabGold: 900", shows[1]);
		Assert.Equal(1, Regex.Matches(shows[1], @"label labName: \[ffffff\]").Count);
		Assert.Contains("label LabGold: 600", shows[2]);
		Assert.Equal(4, Regex.Matches(shows[2], @"label labName: \[ffffff\]").Count);
		Assert.Contains("label LabInfo: 还需要100金币", shows[3]);
	}

	[Fact]
	public void SoulBoxOpensOnceEnoughIsOwnedAndDrawsItsMainDrop()
	{
		using var game = new Harness();
		string output = game.Play(new[] { "wait 5", "click specialLottery/listeners/BtnLottery", "show" }.Concat(Buy("Boxes")).Concat(Buy("Boxes1")).Concat(Buy("Boxes1")).Concat(new[] {
			"click uiopenspeciallottery(Clone)/btnSeeDetail", "wait 2", "click specialLottery/listeners/BtnLottery", "wait 1", "show",
			"click openshopitem(Clone)/objClick/btnBuy", "wait 3", "show", "click SpecialLottery/backListener", "wait 2", "show" }).ToArray());
		string[] shows = output.Split("> show");
		// Five things owned at the start: the locked box (459 answers -4) is hidden with ObjLotteryAndMark and takes no click.
		Assert.Contains("no active object specialLottery/listeners/BtnLottery", shows[0]);
		Assert.DoesNotContain("labBornName", shows[1]);
		// A box's close checks the bag as it was before that box (5, 6, 10): the third shows the unlock pop-up, whose
		// btnSeeDetail asks the box info again, so the draw's confirm shows the box's price.
		Assert.DoesNotContain("no active object uiopenspeciallottery", output);
		Assert.Contains("label labMoneyNum: 200", shows[2]);
		// The soul box shows its five main drops (the born name is the last one's), and a draw of 200 gold gives one of
		// them: its card and the five drops name equipment.
		Assert.Contains("label labBornName: [ffffff]铁剑[-]", shows[3]);
		Assert.Contains("label labPrice: 200", shows[3]);
		Assert.Matches(@"label labRefreshTime: \d+小时\d+分后刷新\n", shows[3]);
		Assert.Equal(6, Regex.Matches(shows[3], @"label labName: \[ffffff\](铁剑|皮盔|布靴|皮甲)\[-\]").Count);
		Assert.Contains("label LabGold: 100", shows[4]);
	}

	[Fact]
	public void BlackMarketRefreshRestocksForGoldAndABuyPaysItsPrice()
	{
		using var game = new Harness();
		string output = game.Play("wait 5", "show", "click blackMark/ObjClick/BtnRefresh", "wait 2", "show", "click ObjItem(Clone)/ObjBtnBuy", "wait 2", "show");
		string[] shows = output.Split("> show");
		Assert.Matches(@"label LabRefreshTime: [0-5]\d:[0-5]\d\n", shows[1]);
		Assert.Contains("label LabGetCount: 1", shows[1]);
		// The refresh costs 50 and the next one 100; the new stock is 2 of goods 3002 for 20 gold.
		Assert.Contains("label LabGold: 950", shows[2]);
		Assert.Contains("100[-]", shows[2]);
		Assert.Contains("label LabGetCount: 2", shows[2]);
		Assert.Contains("label LabNeedSegCount: 20", shows[2]);
		Assert.Contains("label LabGold: 930", shows[3]);
	}

	[Fact]
	public void ChargeGoesThroughOrderSignAndSdkButUnpaidBillingAddsNoGold()
	{
		using var game = new Harness();
		game.env["GAME_LOG"] = "1";
		string output = game.Play("wait 5", "click topBar/objClick/BtnVip", "wait 1", "show", "click uivipinfo(Clone)/objClick/BtnBuy", "wait 5", "show");
		string[] shows = output.Split("> show");
		Assert.Contains("label labRemainTime: [b]未开通[-]", shows[1]);
		Assert.Contains("/pay/createorder.php?account_id=1&buy_id=3", shows[2]);
		Assert.Contains("/pay/ali/sign.php?content=accountId=sdk_uid1001amount=30.00", shows[2]);
		Assert.Contains("[Log] sdkCharge", shows[2]);
		Assert.DoesNotContain("stream_id", output);
		Assert.Contains("label LabGold: 1000", shows[2]);
	}

	[Fact]
	public void TimeLimitedChargeRewardTiersAreTakenOneAfterTheOtherAndTheCardShowsTheirEquipment()
	{
		// Billing answers unpaid; the test keeps an account of 30 charged this week for the SDK user, which reaches both tiers (6 and 30).
		using var game = new Harness(world: "{\"NextAccountId\":2,\"NextRoleId\":10001,\"Accounts\":[{\"Id\":1,\"Name\":\"sdk_uid1001\",\"TotalCharge\":30,\"TotalChargeTimeLimit\":30}]}");
		string output = game.Play("wait 5", "click uiCharge/ObjBtnChargeReward", "click TabLimitReward", "wait 2", "show",
			"click rewardByTime/ObjClickToGet/BtnGet", "wait 3", "show", "click rewardByTime/ObjClickToGet/BtnGet", "wait 3", "show",
			"click rewardByTime/ObjClickToGet/BtnGet", "wait 1");
		string[] shows = output.Split("> show");
		// The week's time-limited event counts down on its own page; each take shows its tier's equipment as new, and the
		// second take is the second tier's, which the server gives too. Neither gives gold. With no tier left due the take
		// button is hidden with the claimable reward, so a third press finds nothing.
		Assert.Matches(@"label LabCountDown: \d天", shows[1]);
		Assert.Contains("label labGetSkill: 获得新装备", shows[2]);
		Assert.Contains("label LabName: 布靴", shows[2]);
		Assert.Contains("label LabName: 皮甲", shows[3]);
		Assert.Contains("label LabGold: 1000", shows[3]);
		Assert.Contains("no active object rewardByTime/ObjClickToGet/BtnGet", shows[3]);
		Assert.DoesNotContain("Exception", output);
		Assert.Contains("\"ChargeLimitRewardsTaken\":[1,2]", File.ReadAllText(Path.Combine(game.dataPath, "server", "world.json")));
	}

	[Fact]
	public void TheTimeLimitedPageCountsWhatIsStillToChargeFromTheWeeksTotal()
	{
		// 30 charged in all reaches both tiers, but 3 this week leaves the event's first tier (6) waiting for 3 more.
		using var game = new Harness(world: "{\"NextAccountId\":2,\"NextRoleId\":10001,\"Accounts\":[{\"Id\":1,\"Name\":\"sdk_uid1001\",\"TotalCharge\":30,\"TotalChargeTimeLimit\":3}]}");
		string output = game.Play("wait 5", "click uiCharge/ObjBtnChargeReward", "click TabLimitReward", "wait 2", "show");
		Assert.Contains("label LabRemainGoldCount: [b]3[-]", output);
	}
}
