using System.Text.RegularExpressions;
using Xunit;

/// <summary>J18-J23: the shop page, from the Player's start against the game-server stand-in.</summary>
public class ShopTests
{
	static readonly string[] buyBox = { "wait 5", "click Boxes", "wait 1", "click openshopitem(Clone)/objClick/btnBuy", "wait 8" };

	[Fact]
	public void LotteryBoxSpendsItsPriceGivesEquipmentAndTooLittleGoldGetsTheTip()
	{
		using var game = new Harness();
		string output = game.Play(buyBox[0], buyBox[1], buyBox[2], buyBox[3], buyBox[4], "show",
			"click ShopLottery/backListener", "wait 2", "click Boxes", "wait 1", "click openshopitem(Clone)/objClick/btnBuy", "wait 1", "show");
		string[] shows = output.Split("> show");
		// Box 0 costs 600 of the 1000 gold and gives seven cards of equipment from the config.
		Assert.Contains("label LabGold: 400", shows[1]);
		Assert.Equal(7, Regex.Matches(shows[1], @"label labName: \[ffffff\]").Count);
		Assert.Contains("label LabInfo: 还需要200金币", shows[2]);
	}

	[Fact]
	public void SoulBoxOpensOnceEnoughIsOwnedAndDrawsItsMainDrop()
	{
		using var game = new Harness();
		string output = game.Play("wait 5", "show", buyBox[1], buyBox[2], buyBox[3], buyBox[4], "click ShopLottery/backListener", "wait 2",
			"click specialLottery/listeners/BtnLottery", "wait 1", "click openshopitem(Clone)/objClick/btnBuy", "wait 3", "show",
			"click SpecialLottery/backListener", "wait 2", "show");
		string[] shows = output.Split("> show");
		Assert.Contains("label labBornName: 0", shows[1]);
		// Five things owned at the start, twelve after the box: the soul box opens showing its five main drops (the born
		// name is the last one's), and a draw of 200 gold gives one of them: its card and the five drops name equipment.
		Assert.Contains("label labBornName: [ffffff]铁剑[-]", shows[2]);
		Assert.Contains("label labPrice: 200", shows[2]);
		Assert.Equal(6, Regex.Matches(shows[2], @"label labName: \[ffffff\](铁剑|皮盔|布靴|皮甲)\[-\]").Count);
		Assert.Contains("label LabGold: 200", shows[3]);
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
	public void ChargeRewardPanelShowsWhatIsStillToChargeAndATakeOfNothingDueIsRefused()
	{
		using var game = new Harness();
		string first = game.Play("wait 5", "click uiCharge/ObjBtnChargeReward", "show", "click chargeReward/clickListeners/BtnGet", "wait 2");
		string again = game.Play("wait 5", "show");
		// Nothing is charged (billing answers unpaid): the first tier (6) is still to charge, so a take sends no due key and
		// the server gives nothing. At the next start its 50 gold would show, and the next tier (30) would be the one to charge.
		Assert.Contains("label LabRemainGoldCount: [b]6[-]", first);
		Assert.Contains("label LabGold: 1000", again);
		Assert.Contains("label labObjName: 购买即得6个", again);
	}

	[Fact]
	public void CardGroupsAreTheConfigsChargeRowsOfTypeFour()
	{
		using var game = new Harness();
		string output = game.Play("wait 5", "show");
		foreach (string name in new[] { "一", "二", "三", "四" })
			Assert.Contains("label LabName: 超值卡组" + name, output);
		Assert.Contains("label labMoney: ￥18", output);
	}
}
