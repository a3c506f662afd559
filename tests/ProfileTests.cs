using System.IO;
using System.Linq;
using Xunit;

/// <summary>J14-J17: mail, redeem codes and settings, the language switch, a player's details; from the Player's start.</summary>
public class ProfileTests
{
	/// <summary>The lines that open the player panel's tab (tabMail, tabSetting ...) from the start, then the given ones.</summary>
	static string[] Open(string tab, params string[] lines) { return new[] { "wait 5", "click topBar/objClick/BtnPlayer", "wait 1", "click togListeners/" + tab, "wait 1" }.Concat(lines).ToArray(); }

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
		string output = game.Play("wait 5", "click topBar/objClick/BtnPlayer", "wait 1", "show");
		Assert.Contains("label labId: 10001", output);
		Assert.Contains("label labOftenSkill: 火球术", output);
		Assert.Contains("label labTreasure: 2", output);
	}
}
