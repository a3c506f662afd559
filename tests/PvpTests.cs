using Xunit;

/// <summary>J36-J39: PvP from the lobby's PvP page, against the game-server stand-in.</summary>
public class PvpTests
{
	/// <summary>The first PvP asks for the free rename and the skill-carry reminder, then joins the queue.</summary>
	static readonly string[] join = { "wait 5", "click pagePvp/objClick/btn_pvp", "wait 1", "type uirename(Clone)/InputName Hero",
		"click uirename(Clone)/clickListeners/BtnConfirm", "wait 1", "click skillcarrytip(Clone)/clickListeners/BtnEnter" };

	[Fact]
	public void MatchmakingAloneGetsTheStandInOpponentAndOpensTheFight()
	{
		using var game = new Harness();
		string output = game.Play(join[0], join[1], join[2], join[3], join[4], join[5], join[6], "wait 30", "show");
		Assert.Contains("scene SceneFight", output);
	}

	[Fact]
	public void CancelledMatchmakingStaysInTheLobby()
	{
		// No stand-in opponent comes while the test cancels.
		using var game = new Harness(new System.Collections.Generic.Dictionary<string, string> { ["GAME_PVP_WAIT_MS"] = "600000" });
		game.env["GAME_LOG"] = "1";
		string output = game.Play(join[0], join[1], join[2], join[3], join[4], join[5], join[6], "click pagePvp/objClick/btn_pvp_quit", "wait 30", "show");
		Assert.Contains("quit ok", output);
		Assert.Contains("scene SceneUi", output);
	}

	/// <summary>
	/// A whole fight against the stand-in (which never moves here): turns pass by time-out, a chat line, the quit, the
	/// match end's panel with the points lost, and back in the lobby with the new points.
	/// </summary>
	[Fact]
	public void FightWithTimeOutsChatAndQuitEndsInTheLobbyWithThePointsChanged()
	{
		using var game = new Harness(new System.Collections.Generic.Dictionary<string, string> { ["GAME_PVP_TURN_SECS"] = "1", ["GAME_PVP_BOT_MS"] = "600000" });
		game.env["GAME_LOG"] = "1";
		string output = game.Play(join[0], join[1], join[2], join[3], join[4], join[5], join[6], "wait 60", "click playerChatListener",
			"click textItemArray/listener", "show", "click pauseTip/EndBtn", "wait 30", "show", "click btnClose", "wait 10", "show");
		Assert.True(System.Text.RegularExpressions.Regex.Matches(output, "SetNextPlayer TurnResult").Count >= 3, output);
		Assert.Contains("label playerTextLabel: 你好！", output);
		Assert.Contains("label labAddScore: ([ff0000]-10[-])", output);
		string lobby = output.Substring(output.LastIndexOf("> show"));
		Assert.Contains("scene SceneUi", lobby);
		Assert.Contains("label LabPvpScore: 990", lobby);
	}
}
