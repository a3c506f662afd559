using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>Mail, names and head icons, redeem codes and settings, WeChat binding, notices, a player's details; from the Player's start (the language switch: LoginTests).</summary>
public class ProfileTests
{
	/// <summary>The lines that open the player panel's tab (tabMail, tabSetting ...) from the start, then the given ones. Loading
	/// takes about 4 of the first seconds, so the runs wait 8 before the lobby's first click.</summary>
	static string[] Open(string tab, params string[] lines) { return new[] { "wait 8", "click topBar/objClick/BtnPlayer", "wait 1", "click togListeners/" + tab, "wait 1" }.Concat(lines).ToArray(); }

	[Fact]
	public void MailIsReadItsAttachmentsTakenAndItIsDeleted()
	{
		using var game = new Harness();
		// The welcome mail is read, its attachment (10 equipment segments; the new role holds 5) taken alone and the mail deleted;
		// then a code's mail (100 gold) arrives, is read and its attachment taken alone. A second take press finds the button greyed.
		string output = game.Play(Open("tabMail", "click listeners/SprIsRead", "wait 1", "show", "click uiMail/btnGetAttachment", "wait 3",
			"click uiMail/btnGetAttachment", "click uiMail/clickListeners/btnBack", "click listeners/SprFlag", "click uiMail/clickListeners/btnDel", "wait 1", "show",
			"click togListeners/tabSetting", "click uiSetting/objClick/Expiry", "type inputValue MAILGOLD", "click uiSetting/objClick/btnGet", "wait 1",
			"click togListeners/tabMail", "wait 1", "click listeners/SprIsRead", "wait 1", "click uiMail/btnGetAttachment", "wait 3", "show"));
		string next = game.Play(Open("tabMail", "show"));
		string[] shows = output.Split("> show");
		Assert.Contains("label labContent: Welcome! Take the attachment.", shows[1]);
		Assert.Contains("not clickable uiMail/btnGetAttachment", shows[1]);
		Assert.Contains("label LabEquipSegment: 15", shows[2]);
		Assert.DoesNotContain("label labSendName: System", shows[2]);
		Assert.Contains("label LabGold: 1100", shows[3]);
		Assert.Single(shows[3].Split("label labSendName: System").Skip(1));
		Assert.Contains("label labTitle: Redeem code MAILGOLD", next);
		Assert.DoesNotContain("label labTitle: Welcome", next);
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void ARedeemCodeGivesItsRewardOnceAnUnknownOneIsRefusedAndAMailCodeArrivesAsNewMail()
	{
		using var game = new Harness();
		string output = game.Play(Open("tabSetting", "click uiSetting/objClick/Expiry", "type inputValue GIFT2017", "click uiSetting/objClick/btnGet", "wait 1", "show",
			"click uiSetting/objClick/Expiry", "type inputValue GIFT2017", "click uiSetting/objClick/btnGet", "wait 1", "show",
			"click uiSetting/objClick/Expiry", "type inputValue NOPE", "click uiSetting/objClick/btnGet", "wait 1", "show",
			"click uiSetting/objClick/Expiry", "type inputValue MAILGOLD", "click uiSetting/objClick/btnGet", "wait 1", "click togListeners/tabMail", "click uiMail/clickListeners/btnGetAll", "wait 1", "show"));
		string[] shows = output.Split("> show");
		Assert.Contains("能量药水[-]+3", shows[1]);
		Assert.Contains("label labMsg: 该兑换码已被领取", shows[2]);
		Assert.Contains("label labMsg: 兑换码不正确", shows[3]);
		Assert.Contains("label labTitle: Redeem code MAILGOLD", shows[4]);
		Assert.Contains("label LabGold: 1100", shows[4]);
		// "Get all" claimed both unread mails (the welcome and the code's): no unread count is left.
		Assert.DoesNotContain("label labNotReadCount", shows[4]);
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
	public void ThePlayerButtonShowsTheRolesDetailsAndARankRowAnothersInThePopup()
	{
		using var game = new Harness();
		// Another player, Player1 (10001), first in the ranking; this one is Player2 (10002).
		game.env["GAME_SDK_UID"] = "other";
		game.Play("wait 6");
		game.env.Remove("GAME_SDK_UID");
		string output = game.Play("wait 8", "click topBar/objClick/BtnPlayer", "wait 2", "show", "click pagePvp/objClick/BtnPlayerRank", "wait 3", "click rankItemObj(Clone)", "wait 2", "show",
			"click playerrank(Clone)/objClick/BtnClose", "wait 1", "show");
		string[] shows = output.Split("> show");
		Assert.Contains("label labId: 10002", shows[1]);
		Assert.DoesNotContain("label labId: 10001", shows[1]);
		Assert.Contains("label labOftenSkill: 火球术", shows[1]);
		Assert.Contains("label labTreasure: 2", shows[1]);
		// The own details stay in the personal panel beside the popup's.
		Assert.Contains("label labId: 10002", shows[2]);
		Assert.Contains("label labId: 10001", shows[2]);
		// The ranking shows only between its button and its close.
		Assert.DoesNotContain("label labSeasonName", shows[1]);
		Assert.Contains("label labSeasonName", shows[2]);
		Assert.DoesNotContain("label labSeasonName", shows[3]);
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
	public void ANameAnotherRoleHoldsIsRefusedWithItsTipAndAFreeOneIsTakenInTheSamePanel()
	{
		using var game = new Harness(new Dictionary<string, string> { ["GAME_PVP_SEED"] = "1" });
		string[] hero = firstPvp.Concat(new[] { "type uirename(Clone)/InputName Hero", "click uirename(Clone)/clickListeners/BtnConfirm", "wait 1", "show" }).ToArray();
		game.env["GAME_SDK_UID"] = "first";
		game.Play(hero);
		game.env["GAME_SDK_UID"] = "second";
		// The second takes Bob and wins its first PvP (the seed's moves and a skill, as PvpTests); then the personal panel's rename
		// (first paid rename: 0 gold) refuses Hero and takes Zed in the same panel.
		const string panel = "uialternamepanel(Clone)/";
		string output = game.Play(hero.Concat(new[] { "type uirename(Clone)/InputName Bob", "click uirename(Clone)/clickListeners/BtnConfirm", "wait 1",
			"click skillcarrytip(Clone)/clickListeners/BtnEnter", "wait 20", "swap 1 0 2 0", "wait 2", "swap 2 0 3 0", "wait 10", "skill 1", "wait 15", "click btnClose", "wait 10",
			"click topBar/objClick/BtnPlayer", "wait 1", "click SprAlterName", "wait 1", "type " + panel + "InputName Hero", "click " + panel + "BtnAlterConfirm",
			"click " + panel + "ObjReNameConfirm/BtnConfirm", "wait 0.2", "show", "type " + panel + "InputName Zed", "click " + panel + "BtnAlterConfirm",
			"click " + panel + "ObjReNameConfirm/BtnConfirm", "wait 1", "show" }).ToArray());
		string[] shows = output.Split("> show");
		Assert.Contains("label labMsg: 名字已存在", shows[1]);
		Assert.DoesNotContain("label LabPlayerName: Hero", output);
		Assert.Contains("label LabErrorStr: [b]名字已存在[-]", shows[2]);
		Assert.Contains("label LabPlayerName: Zed", shows[3]);
	}

	[Fact]
	public void AHeadIconCodeBringsTheNewIconNoticeAndTheChosenIconIsKept()
	{
		using var game = new Harness();
		// The code gives icon 2, which is chosen over the start icon 25 (the head panel's cells are named after the icons).
		game.Play(Open("tabSetting", "click uiSetting/objClick/Expiry", "type inputValue HEAD2", "click uiSetting/objClick/btnGet", "wait 1",
			"click iconClick", "click 2/ObjIcon1", "click btnConfirm", "wait 1"));
		// At the next start the panel marks the kept icon: only its cell's first child (the mark) is shown.
		string output = game.Play("wait 8", "show", "click topBar/objClick/BtnPlayer", "wait 1", "click iconClick", "click 2/ObjIcon0", "click 25/ObjIcon0");
		Assert.Contains("label labGetIconInfo: 获得新头像山贼", output);
		Assert.DoesNotContain("no active object 2/ObjIcon0", output);
		Assert.Contains("no active object 25/ObjIcon0", output);
		Assert.DoesNotContain("Exception", output);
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
		string output = game.Play(Open("tabSetting", "click uiSetting/objClick/BtnNotice", "wait 1", "click uinotice(Clone)/clickListeners/BtnSelect", "click uinotice(Clone)/clickListeners/BtnClose", "wait 1", "click uinotice(Clone)/clickListeners/BtnClose"));
		// The close destroys the panel: a second close finds nothing.
		Assert.Contains("no active object uinotice(Clone)/clickListeners/BtnClose", output);
		Assert.Equal(2, Directory.GetFiles(Path.Combine(game.dataPath, "NoticeImage", "0")).Length);
		Assert.Contains("SHOW_NOTICE_INFO\ts\t" + System.Uri.EscapeDataString(System.DateTime.Now.ToShortDateString()), File.ReadAllText(Path.Combine(game.dataPath, "PlayerPrefs.txt")));
	}
}
