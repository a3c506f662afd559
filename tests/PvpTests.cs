using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>PvP from the lobby's PvP page, against the game-server stand-in.</summary>
public class PvpTests
{
	/// <summary>The first PvP asks for the free rename (to NAME) and the skill-carry reminder, then joins the queue; then the lines given.</summary>
	static string[] Join(string name, params string[] then)
	{
		return new[] { "wait 5", "click pagePvp/objClick/btn_pvp", "wait 1", "type uirename(Clone)/InputName " + name,
			"click uirename(Clone)/clickListeners/BtnConfirm", "wait 1", "click skillcarrytip(Clone)/clickListeners/BtnEnter" }.Concat(then).ToArray();
	}

	/// <summary>Two players matched with each other (no stand-in comes, and it would not move).</summary>
	static readonly Dictionary<string, string> pair = new Dictionary<string, string> { ["GAME_PVP_WAIT_MS"] = "600000", ["GAME_PVP_BOT_MS"] = "600000" };

	[Fact]
	public void CancelledMatchmakingStaysInTheLobby()
	{
		// No stand-in opponent comes while the test cancels.
		using var game = new Harness(new Dictionary<string, string> { ["GAME_PVP_WAIT_MS"] = "600000" });
		game.env["GAME_LOG"] = "1";
		string output = game.Play(Join("Hero", "click pagePvp/objClick/btn_pvp_quit", "wait 30", "show"));
		Assert.Contains("quit ok", output);
		Assert.Contains("scene SceneUi", output);
	}

	/// <summary>
	/// A whole fight against the stand-in that matchmaking alone gets (it moves in its turns, replayed on the board): turns pass by time-out, a chat
	/// line, the quit, the match end's panel with the points lost, and back in the lobby with the new points.
	/// </summary>
	[Fact]
	public void FightWithTimeOutsChatAndQuitEndsInTheLobbyWithThePointsChanged()
	{
		using var game = new Harness(new Dictionary<string, string> { ["GAME_PVP_TURN_SECS"] = "1" });
		game.env["GAME_LOG"] = "1";
		string output = game.Play(Join("Hero", "wait 60", "click playerChatListener", "click textItemArray/listener", "wait 2", "show",
			"click pauseBtn", "click pauseTip/EndBtn", "wait 30", "show", "click btnClose", "wait 10", "show"));
		Assert.True(System.Text.RegularExpressions.Regex.Matches(output, "SetNextPlayer TurnResult").Count >= 3, output);
		Assert.Contains("RtMoving TurnResult", output);
		Assert.DoesNotContain("Exception", output);
		// Matchmaking alone gets the stand-in opponent and opens the fight.
		Assert.Contains("scene SceneFight", output.Split("> show")[1]);
		Assert.Contains("label playerTextLabel: 你好！", output);
		Assert.Contains("label labAddScore: ([ff0000]-10[-])", output);
		string lobby = output.Substring(output.LastIndexOf("> show"));
		Assert.Contains("scene SceneUi", lobby);
		Assert.Contains("label LabPvpScore: 990", lobby);
	}

	/// <summary>
	/// The fight's board (seed 1): a swap without a match is swapped back; a red match gives the fire skill its energy and the
	/// stand-in's move is replayed; the skill ends the fight by hp, and the lobby shows the points won.
	/// </summary>
	[Fact]
	public void MovesAndASkillEndTheFightByHpInTheLobbyWithThePointsWon()
	{
		using var game = new Harness(new Dictionary<string, string> { ["GAME_PVP_SEED"] = "1" });
		game.env["GAME_LOG"] = "1";
		string output = game.Play(Join("Hero", "wait 20", "show", "swap 1 0 2 0", "wait 2", "show", "swap 2 0 3 0", "wait 10", "show",
			"skill 1", "wait 15", "show", "click btnClose", "wait 10", "show"));
		string[] shows = output.Split("> show").Skip(1).ToArray();
		Assert.Contains("board 0: 0 0 1 0 3 1 0 1", shows[0]);
		Assert.Contains("board 0: 0 0 1 0 3 1 0 1", shows[1]);
		Assert.Contains("移动失败!", output);
		Assert.DoesNotContain("board 0: 0 0 1 0 3 1 0 1", shows[2]);
		Assert.Contains("label redLabel: 3", shows[2]);
		Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(output, "RtMoving TurnResult").Count);
		Assert.Contains("label hpLabel1: 0/1000", shows[3]);
		Assert.Contains("label labAddScore: ([ff0000]+20[-])", shows[3]);
		Assert.Contains("scene SceneUi", shows[4]);
		Assert.Contains("label LabPvpScore: 1020", shows[4]);
		Assert.DoesNotContain("Exception", output);
	}

	/// <summary>
	/// Bob quits, Hero wins: Hero's history shows the win over Bob and copies his skills, the ranking lists both by their new
	/// points, and the win's star fills the free box (one star here), which gives its gold.
	/// </summary>
	[Fact]
	public void AfterAWinTheHistoryCopiesTheRivalsSkillsTheRankingListsBothAndTheFreeBoxOpens()
	{
		using var game = new Harness(new Dictionary<string, string>(pair) { ["GAME_PVP_BOX_STARS"] = "1" });
		string[] outputs = game.PlayTogether(
			("ua", Join("Hero", "wait 60", "click btnClose", "wait 10", "click pagePvp/objClick/btn_history", "wait 2", "click ObjItem(Clone)/objClick/BtnCopy",
				"wait 2", "click pagePvp/objClick/BtnPlayerRank", "wait 3", "show", "click freeBoxInfo/objClick/BtnGetBox", "wait 5", "show")),
			("ub", Join("Bob", "wait 20", "click pauseBtn", "click pauseTip/EndBtn", "wait 30")));
		string lobby = outputs[0].Substring(outputs[0].IndexOf("> click pagePvp/objClick/btn_history")), box = lobby.Substring(lobby.LastIndexOf("> show"));
		Assert.Contains("label textInfoRight: Bob", lobby);
		Assert.Contains("label winner: [F62358FF]胜利[-]", lobby);
		Assert.Contains("label labMsg: 已复制到你的技能栏", lobby);
		Assert.Contains("label labPlayerName: Hero\nlabel labRankIndex: 1\nlabel labScore: 1020\nlabel labPlayerName: Bob\nlabel labRankIndex: 2\nlabel labScore: 990", lobby);
		Assert.Contains("label LabTimeInfo: 可以开启", lobby.Substring(0, lobby.LastIndexOf("> show")));
		Assert.Contains("label LabGold: 1100", box);
		Assert.Contains("label LabTimeInfo: 0/1", box);
	}

	/// <summary>Bob makes Alice (Player1) his friend; the lines she then begins with take his request.</summary>
	static void Befriend(Harness game)
	{
		game.PlayTogether(("alice", new[] { "wait 4" }));
		game.PlayTogether(("bob", new[] { "wait 6", "click friendList/clickListeners/BtnAddFriend", "wait 0.5", "type friendManage/InputPlayerName Player1",
			"click friendManage/eventListeners/BtnAddFriend", "wait 0.5", "click friendManage/eventListeners/BtnAddFriendConfirm", "wait 1" }));
	}

	static readonly string[] accept = { "wait 6", "click pageFriends/objClickListeners/BtnInviteFriend", "wait 0.5", "click inviteItem(Clone)/objClickListeners/BtnAccept" };
	const string invite = "click friendItem(Clone)/clickListeners/BtnInvite";

	/// <summary>
	/// A friend's challenge: Bob (a friend of Alice's, Player1) challenges her from the friend list; she sees his name and refuses, which he is
	/// told; he challenges again, she accepts, both pick their set and are ready, and both open the fight. Bob's game closes
	/// mid-match: Alice's quit from the pause menu still ends her match (the points lost).
	/// </summary>
	[Fact]
	public void ChallengedFriendRefusesThenAcceptsAndBothOpenTheFight()
	{
		using var game = new Harness();
		Befriend(game);
		const string start = "click ObjSelectGroup/clickListeners/BtnStart";
		string[] o = game.PlayTogether(
			("alice", accept.Concat(new[] { "wait 40", "show",
				"click ObjInviteConfirm/eventListeners/BtnRefuse", "wait 40", "click ObjInviteConfirm/eventListeners/BtnAccept", "wait 1", start, "wait 40", "show",
				"wait 40", "click pauseBtn", "click pauseTip/EndBtn", "wait 30", "show" }).ToArray()),
			("bob", new[] { "wait 26", invite, "wait 40", "show", invite, "wait 40", start, "wait 20", "show" }));
		Assert.Contains("label LabPlayerName: Player2", o[0]);
		Assert.Contains("label labMsg: 对方拒绝或取消了挑战", o[1]);
		string[] alice = o[0].Split("> show");
		Assert.Contains("scene SceneFight", alice[^2]);
		Assert.Contains("label labAddScore: ([ff0000]-10[-])", alice[^1]);
		Assert.Contains("scene SceneFight", o[1].Substring(o[1].LastIndexOf("> show")));
	}

	/// <summary>
	/// A challenge reaches Alice in a PvE stage: Bob's icon there does nothing (the info panel is the lobby's), she refuses, and
	/// quitting the stage still takes her back to the lobby.
	/// </summary>
	[Fact]
	public void AChallengeInAPveStageLetsTheChallengersIconBeTappedAndTheStageBeLeft()
	{
		using var game = new Harness();
		Befriend(game);
		string[] o = game.PlayTogether(
			("alice", accept.Concat(new[] { "wait 1", "click pagePve/clickListeners/btn_pve", "wait 1", "click skillcarrytip(Clone)/clickListeners/BtnEnter", "wait 40",
				"click ObjInviteConfirm/eventListeners/PlayerIcon", "wait 2", "click ObjInviteConfirm/eventListeners/BtnRefuse", "wait 2",
				"click pauseBtn", "click pauseTip/quitListener", "wait 6", "show" }).ToArray()),
			("bob", new[] { "wait 40", invite, "wait 30" }));
		Assert.DoesNotContain("no active object ObjInviteConfirm", o[0]);
		Assert.DoesNotContain("[Exception]", o[0]);
		Assert.Contains("scene SceneUi", o[0].Substring(o[0].LastIndexOf("> show")));
	}
}
