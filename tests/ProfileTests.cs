using System.IO;
using System.Linq;
using Xunit;

/// <summary>J14-J17: mail, names and head icons, redeem codes and settings, WeChat binding, notices, the language switch, a player's details; from the Player's start.</summary>
public class ProfileTests
{
	/// <summary>The lines that open the player panel's tab (tabMail, tabSetting ...) from the start, then the given ones. Loading
	/// takes about 4 of the first seconds, so the runs wait 8 before the lobby's first click.</summary>
	static string[] Open(string tab, params string[] lines) { return new[] { "wait 8", "click topBar/objClick/BtnPlayer", "wait 1", "click togListeners/" + tab, "wait 1" }.Concat(lines).ToArray(); }

	[Fact]
	public void MailIsReadItsAttachmentsTakenAndItIsDeleted()
	{
		using var game = new Harness();
		// The read panel's attachment icons are found by a deep search by name (MonoTool.GetGameObjectByName), which
		// the blank art can't answer, so the attachment (10 equipment segments; the new role holds 5) is taken with "get all".
		// The list's rows sit outside the blank scroll view that a delete clears, so the next start shows the deletion.
		string output = game.Play(Open("tabMail", "click listeners/SprIsRead", "wait 1", "show", "click uiMail/clickListeners/btnBack", "click uiMail/clickListeners/btnGetAll", "wait 1", "show",
			"click listeners/SprFlag", "click uiMail/clickListeners/btnDel", "wait 1"));
		string next = game.Play(Open("tabMail", "show"));
		string[] shows = output.Split("> show");
		Assert.Contains("label labContent: Welcome! Take the attachment.", shows[1]);
		Assert.Contains("label LabEquipSegment: 15", shows[2]);
		Assert.DoesNotContain("label labSendName: System", next);
	}

	[Fact]
	public void ARedeemCodeGivesItsRewardOnceAndAMailCodeArrivesAsNewMail()
	{
		using var game = new Harness();
		string output = game.Play(Open("tabSetting", "click uiSetting/objClick/Expiry", "type inputValue GIFT2017", "click uiSetting/objClick/btnGet", "wait 1", "show",
			"click uiSetting/objClick/Expiry", "type inputValue GIFT2017", "click uiSetting/objClick/btnGet", "wait 1", "show",
			"click uiSetting/objClick/Expiry", "type inputValue MAILGOLD", "click uiSetting/objClick/btnGet", "wait 1", "click togListeners/tabMail", "click uiMail/clickListeners/btnGetAll", "wait 1", "show"));
		string[] shows = output.Split("> show");
		Assert.Contains("能量药水[-]+3", shows[1]);
		Assert.Contains("label labMsg: 该兑换码已被领取", shows[2]);
		Assert.Contains("label labTitle: Redeem code MAILGOLD", shows[3]);
		Assert.Contains("label LabGold: 1100", shows[3]);
		// "Get all" claimed both unread mails (the welcome and the code's): no unread count is left.
		Assert.DoesNotContain("label labNotReadCount", shows[3]);
	}

	[Fact]
	public void AnUnknownCodeIsRefused()
	{
		using var game = new Harness();
		string output = game.Play(Open("tabSetting", "click uiSetting/objClick/Expiry", "type inputValue NOPE", "click uiSetting/objClick/btnGet", "wait 1", "show"));
		Assert.Contains("label labMsg: 兑换码不正确", output);
	}

	[Fact]
	public void TheMusicSwitchIsKeptAcrossStarts()
	{
		using var game = new Harness();
		string first = game.Play(Open("tabSetting", "click uiSetting/objClick/Music", "show"));
		string second = game.Play(Open("tabSetting", "show"));
		// The button offers the other action: open (开启) once the music is off; the sound stays on (关闭 offered).
		Assert.Contains("label Music0: 开启", first.Split("> show")[1]);
		Assert.Contains("label btnMusic0: 开启", second.Split("> show")[1]);
		Assert.Contains("label btnSound0: 关闭", second.Split("> show")[1]);
	}

	[Fact]
	public void TheLanguageSwitchGoesBackToLoginAndLoadsTheOtherLanguage()
	{
		using var game = new Harness();
		game.env["GAME_LOG"] = "1";
		string output = game.Play(Open("tabSetting", "click uiSetting/objClick/FontStyle", "wait 5", "show"));
		Assert.Contains("Start SceneLogin", output.Substring(output.IndexOf("> click uiSetting/objClick/FontStyle")));
		Assert.True(File.Exists(Path.Combine(game.dataPath, "XMLConfig", "language_config1.xml")));
	}

	[Fact]
	public void ThePlayerButtonShowsTheRolesDetails()
	{
		using var game = new Harness();
		string output = game.Play("wait 8", "click topBar/objClick/BtnPlayer", "wait 1", "show");
		Assert.Contains("label labId: 10001", output);
		Assert.Contains("label labOftenSkill: 火球术", output);
		Assert.Contains("label labTreasure: 2", output);
	}

	/// <summary>The first PvP asks for a name: the lines that open the rename panel and confirm the typed or random name.</summary>
	static readonly string[] firstPvp = { "wait 8", "click pagePvp/objClick/btn_pvp", "wait 1" };

	[Fact]
	public void TheFirstPvpTakesARandomNameThatTheTopBarShows()
	{
		using var game = new Harness();
		string output = game.Play(firstPvp.Concat(new[] { "click uirename(Clone)/clickListeners/BtnRandomName", "wait 1", "click uirename(Clone)/clickListeners/BtnConfirm", "wait 1", "show" }).ToArray());
		Assert.Matches(@"label LabPlayerName: (Swift|Brave|Quiet|Lucky)(Fox|Bear|Hawk|Wolf)\d{3}\n", output);
	}

	[Fact]
	public void ANameAnotherRoleHoldsIsRefusedWithItsTip()
	{
		using var game = new Harness();
		string[] hero = firstPvp.Concat(new[] { "type uirename(Clone)/InputName Hero", "click uirename(Clone)/clickListeners/BtnConfirm", "wait 1", "show" }).ToArray();
		game.env["GAME_SDK_UID"] = "first";
		game.Play(hero);
		game.env["GAME_SDK_UID"] = "second";
		string output = game.Play(hero);
		Assert.Contains("label labMsg: 名字已存在", output);
		Assert.DoesNotContain("label LabPlayerName: Hero", output);
	}

	[Fact]
	public void AHeadIconCodeBringsTheNewIconNoticeAtTheNextStart()
	{
		using var game = new Harness();
		// Changing the head (UiAlterHead) is not reachable: its icons are the image bundle's asset names, which blank bundles lack.
		game.Play(Open("tabSetting", "click uiSetting/objClick/Expiry", "type inputValue HEAD2", "click uiSetting/objClick/btnGet", "wait 1"));
		string output = game.Play("wait 8", "show");
		Assert.Contains("label labGetIconInfo: 获得新头像山贼", output);
	}

	[Fact]
	public void TheBindButtonLinksTheWeChatAccount()
	{
		using var game = new Harness();
		// The settings' bind button is hidden by a line marked as for testing; the PvP page's is the route.
		string output = game.Play("wait 8", "click pagePvp/objClick/BtnBindWeChat", "wait 1", "click uibindwechatinfo(Clone)/objClick/BtnBindWeChat", "wait 3",
			"click topBar/objClick/BtnPlayer", "wait 1", "click togListeners/tabSetting", "wait 1", "show");
		Assert.Contains("label labWeChatManage: [b]已绑定微信[-]", output);
		Assert.Contains("macAddress\ts\tunion_wxcode_uid1001", File.ReadAllText(Path.Combine(game.dataPath, "PlayerPrefs.txt")));
	}

	[Fact]
	public void TheNoticeButtonShowsTheWorldsNoticesAndTheTickHidesThemForToday()
	{
		using var game = new Harness();
		string output = game.Play(Open("tabSetting", "click uiSetting/objClick/BtnNotice", "wait 1", "click uinotice(Clone)/clickListeners/BtnSelect", "click uinotice(Clone)/clickListeners/BtnClose", "wait 1"));
		Assert.DoesNotContain("no active object", output);
		Assert.Equal(2, Directory.GetFiles(Path.Combine(game.dataPath, "NoticeImage", "0")).Length);
		Assert.Contains("SHOW_NOTICE_INFO\ts\t" + System.Uri.EscapeDataString(System.DateTime.Now.ToShortDateString()), File.ReadAllText(Path.Combine(game.dataPath, "PlayerPrefs.txt")));
	}
}
