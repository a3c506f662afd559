using System.Collections.Generic;
using Xunit;

/// <summary>Sign-in, newcomer and bounty missions, stars and stamina, the tutorial guide.</summary>
public class TaskTests
{
	[Fact]
	public void SignInTakesTodaysRewardOnce()
	{
		using var game = new Harness();
		string first = game.Play("wait 6", "click pagePvp/objClick/BtnSignIn", "wait 1", "click signItem(Clone)", "wait 1", "show");
		Assert.Contains("label LabGold: 1010", first);
		Assert.Contains("label LabSignCount: 本月已签到1天", first);
		string again = game.Play("wait 6", "click pagePvp/objClick/BtnSignIn", "wait 1", "click signItem(Clone)", "wait 1", "show");
		Assert.Contains("label LabSignCount: 本月已签到1天", again);
		Assert.Contains("label LabGold: 1010", again);
	}

	[Fact]
	public void NewcomerDaysShowAndADaysClaimGivesItsRewardWhileLaterRepliesAreStillHandled()
	{
		using var game = new Harness(new Dictionary<string, string> { ["GAME_POWER"] = "0" });
		string output = game.Play("wait 6", "click pagePvp/objClick/BtnNewHandTask", "wait 1", "show", "click uinewhandtask(Clone)/BtnSignGet", "wait 2",
			"click uinewhandtask(Clone)/BtnSignGet", "click uinewhandtask(Clone)/BtnRight", "click uinewhandtask(Clone)/BtnSignGet", "wait 1", "show",
			"click btnBuyPower", "wait 1", "click uigolddialog(Clone)/objClick/btnConfirm", "wait 1", "show");
		Assert.Contains("label LabDayInfo: 第7天", output);
		Assert.Contains("label LabTaskInfo: 通关第一关", output);
		// Day 1's sign reward (1 gold) is taken; taken, and day 2 not yet due, its button takes no click.
		Assert.Contains("not clickable uinewhandtask(Clone)/BtnSignGet\n> click uinewhandtask(Clone)/BtnRight\n> click uinewhandtask(Clone)/BtnSignGet\nnot clickable", output);
		Assert.Contains("label LabGold: 1001", output);
		// The stamina bought after it (20 gold) is still answered.
		Assert.Contains("label LabGold: 981", output);
		Assert.Contains("label LabPowerInfo: [b]30/30[-]", output);
	}

	[Fact]
	public void BountyMissionIsTakenAndDoneAndItsTokenTimerRuns()
	{
		using var game = new Harness();
		string output = game.Play("wait 6", "click pagePvp/objClick/BtnOfferReward", "wait 1", "click ObjRewardItem(Clone)/ObjItemClick", "wait 1",
			"click ObjMissionItem(Clone)/ObjItemClick", "wait 1", "click uiofferreward(Clone)/objClick/BtnConfirm", "wait 1", "show",
			"click uiofferreward(Clone)/objClick/BtnClose", "click pagePvp/objClick/BtnSignIn", "wait 1", "click signItem(Clone)", "wait 1");
		Assert.Contains("label LabTitle: 进行中的任务", output);
		// The first mission of the list (one sign-in) is the one taken, for the first reward (50 gold).
		Assert.Contains("label LabMissionInfo: 任务内容：签到1次", output);
		Assert.Contains("label LabMissionProcess: 0/1\n", output);
		Assert.Matches("label LabCountDown: 59:[0-5][0-9]", output);
		// Signed in, the mission is done: the next start finds it rewarded (10 gold for the sign, 50 for the mission) and none taken.
		string again = game.Play("wait 6", "click pagePvp/objClick/BtnOfferReward", "wait 1", "show");
		Assert.Contains("label LabGold: 1060", again);
		Assert.Contains("label LabTitle: 悬赏任务", again);
	}

	[Fact]
	public void StarRewardDueIsTakenAndOneWithTooFewStarsTakesNoClick()
	{
		using var game = new Harness();
		string first = game.Play("wait 6", "click topBar/objClick/BtnStar", "wait 1", "click starreward(Clone)/rewardItems1/btnBg",
			"click starreward(Clone)/rewardItems/btnBg", "wait 4", "show");
		Assert.Contains("not clickable starreward(Clone)/rewardItems1/btnBg", first);
		// The top bar shows the new gold once the coins have flown (GetGoldEffect's coin count starts at its range's low end).
		Assert.Contains("label LabGold: 1050", first);
		string again = game.Play("wait 6", "show");
		Assert.Contains("label LabGold: 1050", again);
		Assert.Contains("label LabStarInfo: 3/6", again);
	}

	[Fact]
	public void StaminaIsBoughtForGoldWhenItRunsOut()
	{
		using var game = new Harness(new Dictionary<string, string> { ["GAME_POWER"] = "0" });
		string output = game.Play("wait 6", "show", "click btnBuyPower", "wait 1", "click uigolddialog(Clone)/objClick/btnConfirm", "wait 1", "show");
		int buy = output.IndexOf("> click btnBuyPower");
		Assert.Contains("label LabPowerInfo: [b]0/30[-]", output.Substring(0, buy));
		Assert.Contains("label LabPowerInfo: [b]30/30[-]", output.Substring(buy));
		Assert.Contains("label LabGold: 980", output.Substring(buy));
	}

	[Fact]
	public void FirstLobbyVisitShowsTheGuideTipAndTheStepDoneOnTheStageButtonIsSaved()
	{
		using var game = new Harness();
		string first = game.Play("wait 6", "show", "click pagePve/clickListeners/btn_pve", "wait 1", "show");
		int click = first.IndexOf("> click");
		Assert.Contains("label label: 点这里开始闯关", first.Substring(0, click));
		Assert.DoesNotContain("label label: 点这里开始闯关", first.Substring(click));
		string again = game.Play("wait 6", "show");
		Assert.Contains("scene SceneUi", again);
		Assert.DoesNotContain("label label: 点这里开始闯关", again);
	}
}
