/*
 * Exercises the friend, chat and invite-code features by scripting game sessions through a Harness
 * and searching their text output. Setting GAME_SDK_UID in game.env selects the account for every
 * following Play until the key is removed. Server state lasts across Play calls on one Harness, so
 * a later session sees requests, friendships and codes left by earlier ones. PlayTogether runs
 * several named accounts at once and returns their outputs in argument order. Each account's
 * summed waits decide which action happens before another's.
 */
using System.Linq;
using Xunit;

/// <summary>Friends, friend and world chat between players, invite codes and their reward, WeChat share.</summary>
public class SocialTests
{
	const string requestsTab = "click pageFriends/objClickListeners/BtnInviteFriend", friendsTab = "click pageFriends/objClickListeners/BtnPlayer";
	/// <summary>
	/// Opens the add-friend panel and searches for Player1 without sending a request, so it can
	/// also be used to check how an existing friend is reported.
	/// </summary>
	static readonly string[] findPlayer = { "click friendList/clickListeners/BtnAddFriend", "wait 0.5", "type friendManage/InputPlayerName Player1", "click friendManage/eventListeners/BtnAddFriend", "wait 0.5" };
	static readonly string[] askPlayer1 = findPlayer.Concat(new[] { "click friendManage/eventListeners/BtnAddFriendConfirm", "wait 1" }).ToArray();

	/// <summary>A Harness whose first account, Player1 (10001), belongs to the SDK uid "alice".</summary>
	static Harness WithAlice()
	{
		// Creating Player1 under this uid before anyone else plays is what makes later sessions
		// that use "alice" reach 10001.
		var game = new Harness();
		game.env["GAME_SDK_UID"] = "alice";
		game.Play("wait 4");
		game.env.Remove("GAME_SDK_UID");
		return game;
	}

	/// <summary>
	/// Cuts the output at the last time the command was echoed. LastIndexOf returns -1 if it is
	/// missing, and Substring then throws, so a misspelt command fails the test.
	/// </summary>
	static string After(string output, string command) { return output.Substring(output.LastIndexOf("> " + command)); }

	[Fact]
	public void FriendRequestReachesTheOtherPlayerWhoAcceptsAndIsDeletedAgain()
	{
		using var game = WithAlice();
		// o[0] is alice's output and o[1] is bob's. Bob waits 14 before asking, so his request
		// exists before alice's first show at about 26.5. His removal of the friend falls within
		// alice's final wait of 26.
		string[] o = game.PlayTogether(
			("alice", new[] { "wait 6", requestsTab, "wait 20", "show", "click inviteItem(Clone)/objClickListeners/BtnAccept", "wait 0.5", friendsTab, "wait 26", "show" }),
			("bob", new[] { "wait 14" }.Concat(askPlayer1).Concat(new[] { "wait 24", "show" }).Concat(findPlayer).Concat(new[] { "show", "click friendManage/eventListeners/BtnClose",
				"click friendItem(Clone)/clickListeners/BtnItem", "wait 0.5", "click ObjFriendManage", "click uidialog(Clone)/objClick/btnConfirm", "wait 2" }).ToArray()));
		Assert.Contains("label LabUserName: Player2", o[0]);
		Assert.Contains("label labOnLineCount: [b]在线好友：1/1[-]", o[1]);
		Assert.Contains("label LabFriendName: Player1", o[1]);
		Assert.Contains("label LabFindError: 对方已是你的好友", o[1]);
		// Cutting at the friends tab keeps alice's earlier list, taken before the removal, out of
		// the check.
		Assert.Contains("label labOnLineCount: [b]在线好友：0/0[-]", After(o[0], friendsTab));
	}

	[Fact]
	public void RefusedAndAllRefusedRequestsAreGone()
	{
		using var game = WithAlice();
		game.PlayTogether(("carol", new[] { "wait 6" }.Concat(askPlayer1).ToArray()), ("dave", new[] { "wait 6" }.Concat(askPlayer1).ToArray()));
		game.env["GAME_SDK_UID"] = "alice";
		string refuse = game.Play("wait 6", requestsTab, "wait 0.5", "show", "click inviteItem(Clone)/objClickListeners/BtnRefuse", "wait 0.5", "show", "click playerInvite/clickListeners/BtnRefuseAll", "wait 1");
		Assert.Contains("label LabInviteInfo: [b]好友申请：2[-]", refuse);
		// The prefix matches the BtnRefuse click, so only the list shown after one refusal is
		// checked.
		Assert.Contains("label LabInviteInfo: [b]好友申请：1[-]", After(refuse, "click inviteItem(Clone)"));
		Assert.Contains("label LabInviteInfo: [b]好友申请：0[-]", game.Play("wait 6", requestsTab, "wait 0.5", "show"));
	}

	[Fact]
	public void FindingAnUnknownPlayerOrOneselfSaysWhy()
	{
		using var game = new Harness();
		// Searching by the number 10001 finds the player's own account, which is why it is refused
		// differently from an unknown name.
		string output = game.Play("wait 6", "click friendList/clickListeners/BtnAddFriend", "wait 0.5", "type friendManage/InputPlayerName Nobody", "click friendManage/eventListeners/BtnAddFriend", "wait 0.5", "show",
			"type friendManage/InputPlayerName 10001", "click friendManage/eventListeners/BtnAddFriend", "wait 0.5", "show");
		Assert.Contains("label LabFindError: 找不到该玩家", output);
		Assert.Contains("label LabFindError: 不能添加自己为好友", After(output, "type friendManage/InputPlayerName 10001"));
	}

	[Fact]
	public void FriendChatLineReachesTheFriendAndAnOfflineFriendCannotBeWritten()
	{
		using var game = WithAlice();
		game.PlayTogether(("bob", new[] { "wait 6" }.Concat(askPlayer1).ToArray()));
		string alice = game.PlayTogether(
			("alice", new[] { "wait 8", requestsTab, "wait 1", "click inviteItem(Clone)/objClickListeners/BtnAccept", "wait 0.5", friendsTab, "wait 20", "show", "click friendItem(Clone)/clickListeners/BtnChat", "wait 0.5", "show",
				"wait 24", "type chatWithFriend/InputMsg are you there", "click chatWithFriend/objListeners/BtnSend", "wait 0.5", "show" }),
			("bob", new[] { "wait 16", "click friendItem(Clone)/clickListeners/BtnChat", "wait 0.5", "type chatWithFriend/InputMsg hello friend", "click chatWithFriend/objListeners/BtnSend", "wait 26" }))[0];
		// Bob's line arrives while alice has the friends list open, so it is counted as unread
		// there.
		Assert.Contains("label LabNewMsgCount: 1", alice);
		// The row shows the friend's side alone.
		string chat = alice.Split("> show")[2];
		Assert.Contains("label LabOtherChatInfo: hello friend", chat);
		Assert.DoesNotContain("LabOurChatInfo", chat);
		// Alice's waits add up to 54 before her send, but bob's whole script waits only 42.5, so
		// bob has already left when she writes.
		Assert.Contains("label labMsg: 对方不在线", After(alice, "click chatWithFriend/objListeners/BtnSend"));
	}

	static readonly string[] openWorldChat = { "wait 6", "click pageFriends/objClickListeners/BtnWorldChat", "wait 0.5" };

	[Fact]
	public void WorldChatLineReachesAnotherPlayer()
	{
		using var game = new Harness();
		// The reader closes the chat (the friends tab) before the writer's third line and sees it when reopening; one in the lobby all along who
		// opens the chat for the first time after them sees every line said before.
		string[] outputs = game.PlayTogether(
			("reader", new[] { "wait 4" }.Concat(openWorldChat).Concat(new[] { "wait 30", "show", friendsTab, "wait 70", "click pageFriends/objClickListeners/BtnWorldChat", "wait 2", "show" }).ToArray()),
			("writer", new[] { "wait 4" }.Concat(openWorldChat).Concat(new[] { "wait 2", "type worldChat/InputMsg hello all", "click worldChat/clickListeners/BtnSend", "wait 1",
				"type worldChat/InputMsg bye all", "click worldChat/clickListeners/BtnSend", "wait 60",
				"type worldChat/InputMsg while away", "click worldChat/clickListeners/BtnSend", "wait 1" }).ToArray()),
			("late", new[] { "wait 100" }.Concat(openWorldChat).Concat(new[] { "wait 2", "show" }).ToArray()));
		// The reader shows at 40.5 and closes the chat. The writer sends at 12.5, 13.5 and 74.5.
		// The reader reopens at 110.5, so the third line only appears in the second show.
		string[] shows = outputs[0].Split("> show");
		Assert.Contains("label LabInfo: hello all", shows[1]);
		Assert.DoesNotContain("label LabInfo: while away", shows[1]);
		Assert.Contains("label LabInfo: while away", shows[2]);
		// The late player opens the chat at 106.5, after the writer's last command at 75.5, so
		// these lines reach it only as history.
		foreach (string line in new[] { "hello all", "bye all", "while away" }) Assert.Contains("label LabInfo: " + line, outputs[2]);
		Assert.DoesNotContain("[Error]", outputs[2]);
	}

	static readonly string[] inputCode = { "wait 6", "click uishare(Clone)/objClickListeners/BtnInputCode" };

	[Fact]
	public void ConfirmedInviteCodeNamesItsOwnerAndMakesTheRewardClaimable()
	{
		using var game = new Harness();
		// The default Harness account is Player1, and this is the code its share panel shows.
		Assert.Contains("label LabInviteCode: C010001", game.Play("wait 6", "show"));
		game.env["GAME_SDK_UID"] = "invitee";
		// The first BtnControl click looks up the code and shows its owner; the second click
		// confirms it.
		string confirm = game.Play(inputCode.Concat(new[] { "type inviteInfo/InputCode C010001", "click inviteInfo/ObjClickListeners/BtnControl", "wait 0.2", "show", "click inviteInfo/ObjClickListeners/BtnControl", "wait 0.2" }).ToArray());
		Assert.Contains("label labPlayerName: [b]Player1[-]", confirm);
		game.env.Remove("GAME_SDK_UID");
		// GAME_LOG adds log lines to the output, which is where the claim results in Chinese
		// appear.
		game.env["GAME_LOG"] = "1";
		string reward = game.Play("wait 6", "click ObjInviteItem(Clone)/clickListener", "wait 0.5", "click ObjInviteItem(Clone)/clickListener", "wait 0.5");
		// Clicking the invite item twice must log result 0 and never -1.
		Assert.Contains("领取结果0", reward);
		Assert.DoesNotContain("领取结果-1", reward);
	}

	[Fact]
	public void AnUnknownOrOwnInviteCodeIsRefused()
	{
		using var game = new Harness();
		// Without a uid this session is Player1, so C010001 is its own code.
		string output = game.Play(inputCode.Concat(new[] { "type inviteInfo/InputCode C999999", "click inviteInfo/ObjClickListeners/BtnControl", "wait 0.2", "show",
			"type inviteInfo/InputCode C010001", "click inviteInfo/ObjClickListeners/BtnControl", "wait 0.2", "show" }).ToArray());
		string[] shows = output.Split("> show");
		Assert.Contains("label LabError: [b]邀请码不存在[-]", shows[1]);
		Assert.Contains("label LabError: [b]不能输入自己的邀请码[-]", shows[2]);
	}

	[Fact]
	public void WeChatShareGoesThroughTheSdkAndShowsItsResult()
	{
		using var game = new Harness();
		game.env["GAME_LOG"] = "1";
		string output = game.Play("wait 6", "click uishare(Clone)/objClickListeners/BtnFriend", "wait 0.5", "show");
		// The SDK call shows up only because logging is on.
		Assert.Contains("_WXShare", output);
		Assert.Contains("label labMsg: 分享成功", output);
	}
}
