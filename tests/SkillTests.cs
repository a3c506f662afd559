using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The skill and equipment page (lobby page 2), upgrade and compose, from the Player's start (the bag: BootTests).
/// A second Player on the same account shows what the server kept. Buttons a panel wires through objClick
/// (one placeholder) are clicked as PANEL/BUTTON.
/// </summary>
public class SkillTests
{
	static int Count(string output, string text) { return Regex.Matches(output, Regex.Escape(text)).Count; }

	[Fact]
	public void EquippingAnItemAndPuttingOnASkillAreKeptForTheNextStart()
	{
		using var game = new Harness();
		game.Play("wait 6", "click tabEquip", "click EquipIco2002", "click useListener", "click equipGrid/gridArray/gridListener", "wait 1",
			"click tabSkill", "click SkillIco1003", "click useListener", "click skillGrid/gridArray1/gridListener", "wait 1");
		string output = game.Play("wait 6", "show", "click skillGrid/gridArray1/gridListener", "show");
		// Slot 0 holds the helmet instead of the sword; the second skill cell (slot 1) holds 聚能.
		Assert.Contains("label LabName: 皮盔", output);
		Assert.DoesNotContain("label LabName: 铁剑", output);
		Assert.Contains("label nameLabel: [ffffff]聚能[-]", output);
	}

	[Fact]
	public void SwitchingTheSkillSetShowsItsSlotsAndIsKept()
	{
		using var game = new Harness();
		string output = game.Play("wait 6", "click currentBtnArray1/listener", "wait 1", "show", "click currentBtnArray/listener", "wait 1", "show");
		int back = output.LastIndexOf("> show");
		// Set 1 is empty; set 0 holds the sword.
		Assert.DoesNotContain("label LabName: 铁剑", output.Substring(0, back));
		Assert.Contains("label LabName: 铁剑", output.Substring(back));
		Assert.Contains("label LabName: 铁剑", game.Play("wait 6", "show"));
	}

	[Fact]
	public void ClearAllEmptiesTheCurrentSetOnTheServerToo()
	{
		using var game = new Harness();
		game.Play("wait 6", "click pageSkill/objClick/BtnClear", "wait 1");
		string output = game.Play("wait 6", "show");
		Assert.DoesNotContain("label LabName: 铁剑", output);
		Assert.Equal(1, Count(output, "label LabName: 火球术"));
	}

	[Fact]
	public void InfoTipsShowTheSkillAndTheFittedEquipment()
	{
		using var game = new Harness();
		string output = game.Play("wait 6", "click SkillIco1004", "show", "click equipGrid/gridArray/gridListener", "show");
		Assert.Contains("label nameLabel: [ffffff]灼烧[-]", output);
		Assert.Contains("label nameLabel: [ffffff]铁剑[-]", output);
	}

	[Fact]
	public void UpgradingTheFittedEquipmentAndTwoSkillsSpendsTheSoulsToTheLastTen()
	{
		using var game = new Harness();
		game.Play("wait 6", "click equipGrid/gridArray/gridListener", "click equipinfo(Clone)/objClick/BtnUpgrade", "click uidialog(Clone)/objClick/btnConfirm", "wait 2",
			"click SkillIco1001", "click skillinfotip(Clone)/objClick/BtnUpgrade", "click uidialog(Clone)/objClick/btnConfirm", "wait 2",
			"click SkillIco1002", "click skillinfotip(Clone)/objClick/BtnUpgrade", "click uidialog(Clone)/objClick/btnConfirm", "wait 2");
		string output = game.Play("wait 6", "click equipGrid/gridArray/gridListener", "show");
		Assert.Contains("label LabRank: [b]2[-]", output);
		// Each upgrade to level 2 took 10 of the 30 souls, the last the 10 left.
		Assert.Contains("label LabAllCount: 0", output);
	}

	[Fact]
	public void ComposingASkillSpendsThePiecesAndAddsTheSkill()
	{
		using var game = new Harness();
		string output = game.Play("wait 6", "click SkillIco1004", "click skillinfotip(Clone)/objClick/BtnCompose", "wait 2", "show");
		Assert.Contains("label LabSkillSegment: 0", output);
		Assert.Contains("label LabCountInfo: 4/4", output);
		output = game.Play("wait 6", "show");
		Assert.Contains("label LabSkillSegment: 0", output);
		Assert.Contains("label LabCountInfo: 4/4", output);
	}

	[Fact]
	public void UpgradingWithTooFewSoulsIsRefusedWithTheShortfall()
	{
		using var game = new Harness();
		// The equipment's upgrades to levels 2 and 3 take 10 and 15 of the 30 souls; 火球术's to level 2 needs 10 of the 5 left.
		string output = game.Play("wait 6", "click equipGrid/gridArray/gridListener", "click equipinfo(Clone)/objClick/BtnUpgrade", "click uidialog(Clone)/objClick/btnConfirm", "wait 2",
			"click equipGrid/gridArray/gridListener", "click equipinfo(Clone)/objClick/BtnUpgrade", "click uidialog(Clone)/objClick/btnConfirm", "wait 2",
			"click SkillIco1001", "click skillinfotip(Clone)/objClick/BtnUpgrade", "wait 1", "show");
		Assert.Contains("label labMsg: 还差5个碎片", output);
		Assert.Contains("label LabAllCount: 5", output);
	}
}
