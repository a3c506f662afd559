using System.IO;
using Xunit;

/// <summary>J14-J17: mail, redeem codes and settings, the language switch, a player's details; from the Player's start.</summary>
public class ProfileTests
{
	static readonly string[] openMail = { "wait 5", "click topBar/objClick/BtnPlayer", "wait 1", "click togListeners/tabMail", "wait 1" };

	[Fact]
	public void MailIsReadItsAttachmentsTakenAndItIsDeleted()
	{
		using var game = new Harness();
		// The read panel's attachment icons are art that is not here (a search by name below the icon), so
		// the attachment is taken with "get all".
		string output = game.Play(openMail[0], openMail[1], openMail[2], openMail[3], openMail[4],
			"click listeners/SprIsRead", "wait 1", "show", "click uiMail/clickListeners/btnBack", "click uiMail/clickListeners/btnGetAll", "wait 1", "show",
			"click listeners/SprFlag", "click uiMail/clickListeners/btnDel", "wait 1", "show");
		string[] shows = output.Split("> show");
		Assert.Contains("label labContent: Welcome! Take the attachment.", shows[1]);
		Assert.Contains("label LabEquipSegment: 10", shows[2]);
		Assert.DoesNotContain("label labSendName: System", shows[3]);
	}

	[Fact]
	public void ARedeemCodeGivesItsRewardOnceAndAMailCodeArrivesAsNewMail()
	{
		using var game = new Harness();
		string output = game.Play("wait 5", "click topBar/objClick/BtnPlayer", "wait 1", "click togListeners/tabSetting", "wait 1",
			"click uiSetting/objClick/Expiry", "type inputValue GIFT2017", "click uiSetting/objClick/btnGet", "wait 1", "show",
			"click uiSetting/objClick/Expiry", "type inputValue GIFT2017", "click uiSetting/objClick/btnGet", "wait 1", "show",
			"click uiSetting/objClick/Expiry", "type inputValue MAILGOLD", "click uiSetting/objClick/btnGet", "wait 1", "click togListeners/tabMail", "click uiMail/clickListeners/btnGetAll", "wait 1", "show");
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
		string output = game.Play("wait 5", "click topBar/objClick/BtnPlayer", "wait 1", "click togListeners/tabSetting", "wait 1", "click uiSetting/objClick/Expiry", "type inputValue NOPE", "click uiSetting/objClick/btnGet", "wait 1", "show");
		Assert.Contains("label labMsg: 兑换码不正确", output);
	}

	[Fact]
	public void TheMusicSwitchIsKeptAcrossStarts()
	{
		using var game = new Harness();
		string first = game.Play("wait 5", "click topBar/objClick/BtnPlayer", "wait 1", "click togListeners/tabSetting", "wait 1", "click uiSetting/objClick/Music", "show");
		string second = game.Play("wait 5", "show");
		// The button offers the other action: open (开启) once the music is off.
		Assert.Contains("label Music0: 开启", first.Split("> show")[1]);
		Assert.Contains("label Music0: 开启", second.Split("> show")[1]);
	}

	[Fact]
	public void TheLanguageSwitchGoesBackToLoginAndLoadsTheOtherLanguage()
	{
		using var game = new Harness();
		game.env["GAME_LOG"] = "1";
		string output = game.Play("wait 5", "click topBar/objClick/BtnPlayer", "wait 1", "click togListeners/tabSetting", "wait 1", "click uiSetting/objClick/FontStyle", "wait 5", "show");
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
