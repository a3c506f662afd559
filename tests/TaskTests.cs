using Xunit;

/// <summary>J27-J31: sign-in, newcomer and bounty missions, stars and stamina, the tutorial guide.</summary>
public class TaskTests
{
	[Fact]
	public void SignInTakesTodaysRewardOnce()
	{
		using var game = new Harness();
		string first = game.Play("wait 6", "click pagePvp/objClick/BtnSignIn", "wait 1", "click signItem(Clone)", "wait 1", "show");
		Assert.Contains("label LabGold: 1010", first);
		string again = game.Play("wait 6", "click pagePvp/objClick/BtnSignIn", "wait 1", "click signItem(Clone)", "wait 1", "show");
		Assert.Contains("label LabSignCount: 本月已签到1天", again);
		Assert.Contains("label LabGold: 1010", again);
	}

	[Fact]
	public void BountyMissionIsTakenAndItsTokenTimerRuns()
	{
		using var game = new Harness();
		string output = game.Play("wait 6", "click pagePvp/objClick/BtnOfferReward", "wait 1", "click ObjRewardItem(Clone)/ObjItemClick", "wait 1",
			"click ObjMissionItem(Clone)/ObjItemClick", "wait 1", "click uiofferreward(Clone)/objClick/BtnConfirm", "wait 1", "show");
		Assert.Contains("label LabTitle: 进行中的任务", output);
		Assert.Contains("label LabMissionProcess: 0/30", output);
		Assert.Matches("label LabCountDown: 59:5[0-9]", output);
	}

	[Fact]
	public void LobbyShowsTheStaminaOfTheWorld()
	{
		using var game = new Harness();
		Assert.Contains("label LabPowerInfo: [b]30/30[-]", game.Play("wait 6", "show"));
	}

	[Fact]
	public void FirstLobbyVisitAsksTheGuideStepAndShowsTheFirstTip()
	{
		using var game = new Harness();
		Assert.Contains("label label: 点这里开始闯关", game.Play("wait 6", "show"));
	}
}
