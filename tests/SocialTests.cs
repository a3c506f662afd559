using System.Linq;
using Xunit;

/// <summary>J25-J26: world chat between two players, invite codes and their reward, WeChat share.</summary>
public class SocialTests
{
	static readonly string[] openWorldChat = { "wait 6", "click pageFriends/objClickListeners/BtnWorldChat", "wait 0.5" };

	[Fact]
	public void WorldChatLineReachesAnotherPlayer()
	{
		using var game = new Harness();
		string[] outputs = game.PlayTogether(
			("reader", new[] { "wait 2" }.Concat(openWorldChat).Concat(new[] { "wait 10", "show" }).ToArray()),
			("writer", openWorldChat.Concat(new[] { "wait 2", "type worldChat/InputMsg hello all", "click worldChat/clickListeners/BtnSend", "wait 1" }).ToArray()));
		Assert.Contains("label LabInfo: hello all", outputs[0]);
	}

	static readonly string[] inputCode = { "wait 6", "click uishare(Clone)/objClickListeners/BtnInputCode" };

	[Fact]
	public void ConfirmedInviteCodeNamesItsOwnerAndMakesTheRewardClaimable()
	{
		using var game = new Harness();
		Assert.Contains("label LabInviteCode: C010001", game.Play("wait 6", "show"));
		game.env["GAME_SDK_UID"] = "invitee";
		string confirm = game.Play(inputCode.Concat(new[] { "type inviteInfo/InputCode C010001", "click inviteInfo/ObjClickListeners/BtnControl", "wait 0.2", "show", "click inviteInfo/ObjClickListeners/BtnControl", "wait 0.2" }).ToArray());
		Assert.Contains("label labPlayerName: [b]Player1[-]", confirm);
		game.env.Remove("GAME_SDK_UID");
		game.env["GAME_LOG"] = "1";
		string reward = game.Play("wait 6", "click ObjInviteItem(Clone)/clickListener", "wait 0.5", "click ObjInviteItem(Clone)/clickListener", "wait 0.5");
		Assert.Contains("领取结果0", reward);
		Assert.DoesNotContain("领取结果-1", reward);
	}

	[Fact]
	public void WrongInviteCodeIsRefused()
	{
		using var game = new Harness();
		string output = game.Play(inputCode.Concat(new[] { "type inviteInfo/InputCode C999999", "click inviteInfo/ObjClickListeners/BtnControl", "wait 0.2", "show" }).ToArray());
		Assert.Contains("label LabError: [b]邀请码不存在[-]", output);
	}

	[Fact]
	public void OwnInviteCodeIsRefused()
	{
		using var game = new Harness();
		string output = game.Play(inputCode.Concat(new[] { "type inviteInfo/InputCode C010001", "click inviteInfo/ObjClickListeners/BtnControl", "wait 0.2", "show" }).ToArray());
		Assert.Contains("label LabError: [b]不能输入自己的邀请码[-]", output);
	}

	[Fact]
	public void WeChatShareGoesThroughTheSdkAndShowsItsResult()
	{
		using var game = new Harness();
		game.env["GAME_LOG"] = "1";
		string output = game.Play("wait 6", "click uishare(Clone)/objClickListeners/BtnFriend", "wait 0.5", "show");
		Assert.Contains("_WXShare", output);
		Assert.Contains("label labMsg: 分享成功", output);
	}
}
