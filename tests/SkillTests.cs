using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// J11-J13: the skill and equipment page (lobby page 2), upgrade, compose and the bag, from the Player's start.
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
			"click tabSkill", "click SkillIco1003", "click useListener", "click skillGrid/gridArray/gridListener", "wait 1");
		string output = game.Play("wait 6", "show");
		// Slot 0 holds the helmet and the skill 聚能 (grid and list) instead of the sword and 火球术 (list only).
		Assert.Contains("label LabName: 皮盔", output);
		Assert.DoesNotContain("label LabName: 铁剑", output);
		Assert.True(Count(output, "label LabName: 聚能") >= 2);
		Assert.Equal(1, Count(output, "label LabName: 火球术"));
	}

	[Fact]
	public void SwitchingTheSkillSetShowsItsSlotsAndIsKept()
	{
		using var game = new Harness(new Dictionary<string, string> { ["GAME_SKILL_SET"] = "1" });
		string output = game.Play("wait 6", "show", "click skillSelectBg/bgListener", "click currentBtnArray/listener", "wait 1", "show");
		int switched = output.LastIndexOf("> show");
		Assert.DoesNotContain("label LabName: 铁剑", output.Substring(0, switched));
		Assert.Contains("label LabName: 铁剑", output.Substring(switched));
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
		string output = game.Play("wait 6", "click SkillIco1004", "show", "click skillSelectBg/bgListener", "click equipGrid/gridArray/gridListener", "show");
		Assert.Contains("label nameLabel: [ffffff]灼烧[-]", output);
		Assert.Contains("label nameLabel: [ffffff]铁剑[-]", output);
	}

	[Fact]
	public void UpgradingTheFittedEquipmentTwiceRaisesItsLevel()
	{
		using var game = new Harness();
		game.Play("wait 6", "click skillSelectBg/bgListener", "click equipGrid/gridArray/gridListener",
			"click equipinfo(Clone)/objClick/BtnUpgrade", 
			"click uidialog(Clone)/objClick/btnConfirm", "wait 2", "click equipGrid/gridArray/gridListener",
			"click equipinfo(Clone)/objClick/BtnUpgrade", "click uidialog(Clone)/objClick/btnConfirm", "wait 2");
		string output = game.Play("wait 6", "click skillSelectBg/bgListener", "click equipGrid/gridArray/gridListener", "show");
		Assert.Contains("label LabRank: [b]3[-]", output);
		// The upgrades to levels 2 and 3 took 10 and 15 of the 30 souls.
		Assert.Contains("label LabAllCount: 5", output);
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
	public void ComposingWithTooFewPiecesShowsWhereToGetThem()
	{
		using var game = new Harness();
		string output = game.Play("wait 6", "click tabEquip", "click EquipIco2003", "click equipinfo(Clone)/objClick/BtnCompose", "wait 1", "show");
		Assert.Contains("label LabInfo: 装备碎片可在关卡中获得", output);
		Assert.Contains("label LabEquipSegment: 5", game.Play("wait 6", "show"));
	}

	[Fact]
	public void TheBagReachesTheTopBar()
	{
		using var game = new Harness();
		string output = game.Play("wait 6", "show");
		Assert.Contains("label LabSkillSegment: 10", output);
		Assert.Contains("label LabEquipSegment: 5", output);
	}
}
