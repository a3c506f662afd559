using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>The PvE fight from the lobby's start: pick a stage, play the board, pause, revive, game over.</summary>
public class PveTests
{
	/// <summary>The lobby's stage button (its art is named btn_pve) and the skill carry tip's enter button, into stage 102.</summary>
	static readonly string[] enter = { "wait 6", "click pagePve/clickListeners/btn_pve", "wait 1",
		"click skillcarrytip(Clone)/clickListeners/BtnEnter", "wait 20" };

	/// <summary>What each show printed (the client's log comes after them all, from its error stream).</summary>
	static string[] Shows(string output) { return output.Split("> show").Skip(1).ToArray(); }

	/// <summary>
	/// Picking a stage and its game over for a role strong enough (atk 2000) that a 4-match kills: 102, quit, then won, which opens 103 during the same
	/// start; 103, the last stage, won as well with no exception, its stars counted and itself still the lobby's stage.
	/// </summary>
	[Fact]
	public void PickingTheStageSpendsStaminaAndOpensItsFightAndTheStageItsWinOpensIsWonInTheSameStart()
	{
		using var game = new Harness(world: "{\"NextAccountId\":2,\"NextRoleId\":10001,\"Accounts\":[{\"Id\":1,\"Name\":\"sdk_uid1001\",\"Atk\":2000}]}");
		string[] won = { "wait 12", "click okEvent", "wait 6", "click okEvent", "wait 6", "click okEvent", "wait 6", "show" };
		string output = game.Play(enter.Concat(new[] { "show", "click pauseBtn", "click pauseTip/quitListener", "wait 6", "show" })
			.Concat(enter.Skip(1)).Append("swap 1 4 1 5").Concat(won)
			.Concat(new[] { "click pagePve/clickListeners/btn_pve", "wait 1", "click btnEnter", "wait 1", "click skillcarrytip(Clone)/clickListeners/BtnEnter", "wait 20", "swap 1 3 1 4" })
			.Concat(won).ToArray());
		string[] shows = Shows(output);
		Assert.Contains("scene SceneFightPVE", shows[0]);
		Assert.Contains("label npcNameLabel: 山贼头目", shows[0]);
		Assert.Contains("label hpLabel: 420/420", shows[0]);
		// 5 for the stage and 1 more for losing it by quitting.
		Assert.Contains("label LabPowerInfo: [b]24/30[-]", shows[1]);
		Assert.Contains("label LabStarInfo: 6/3", shows[2]);
		Assert.Contains("label labStageName: 3.再接再厉", shows[2]);
		// 103 was not in the stage list loading read: the list that follows 102's win holds it.
		Assert.DoesNotContain("[Exception]", output);
		Assert.Contains("label LabStarInfo: 9/3", shows[3]);
		Assert.Contains("label labStageName: 3.再接再厉", shows[3]);
	}

	/// <summary>Picking a stage refused: a stage not yet open (the stage list's third stage) and one that needs more stamina than is left.</summary>
	[Fact]
	public void ALockedStageAndTooLittleStaminaAreRefusedWithTheirTips()
	{
		using var game = new Harness(new Dictionary<string, string> { ["GAME_POWER"] = "3" });
		string[] shows = Shows(game.Play("wait 6", "click pagePve/clickListeners/btnShowStage", "wait 2", "click itemStage(Clone)#2/texStageIcon", "wait 1", "show",
			"click pagePve/clickListeners/btn_pve", "wait 1", "click skillcarrytip(Clone)/clickListeners/BtnEnter", "wait 3", "show"));
		Assert.Contains("label labMsg: 进入关卡失败：关卡未开启", shows[0]);
		Assert.Contains("label labMsg: 进入关卡失败：体力不足", shows[1]);
		Assert.Contains("scene SceneUi", shows[1]);
	}

	[Fact]
	public void PauseRestartStartsTheStageOver()
	{
		using var game = new Harness();
		string[] shows = Shows(game.Play(enter.Concat(new[] { "swap 1 4 1 5", "wait 12", "show", "click pauseBtn", "wait 1", "click restartListener", "wait 15", "show" }).ToArray()));
		Assert.Contains("label hpLabel: 20/420", shows[0]);
		Assert.Contains("label hpLabel: 420/420", shows[1]);
		Assert.Contains("scene SceneFightPVE", shows[1]);
	}

	/// <summary>
	/// Stage 102 with the composed burn skill in the bar's third slot: a 4-match (another move), the burn on the NPC, a green
	/// 3-match (the NPC's turn), the heal (the second skill) and the fire skill that ends it; its rewards and the next stage;
	/// then 103, where the player moves first: a 4-match, a 5-match whose wildcard 8 then joins a line and goes, two 4-matches, a
	/// 3-match that hands the NPC the turn it kills in; lost after four gold revives, back in the lobby. The bar's empty
	/// fourth slot takes no press.
	/// </summary>
	[Fact]
	public void SwapsSkillsAndTheBurnWinTheStageWhichOpensTheNextAndLosingItAfterFourRevivesPaysGoldAndEndsInTheLobby()
	{
		using var game = new Harness();
		game.env["GAME_LOG"] = "1";
		string[] burn = { "wait 6", "click SkillIco1004", "click skillinfotip(Clone)/objClick/BtnCompose", "wait 2", "click SkillIco1004", "click useListener", "click skillGrid/gridArray2/gridListener", "wait 1" };
		string[] after = { "click okEvent", "wait 6", "show", "click okEvent", "wait 6", "click okEvent", "wait 6", "show",
			// 103 (not in noTipsLevel: its info panel comes first): the player's moves, then four gold revives and the end.
			"click pagePve/clickListeners/btn_pve", "wait 1", "click btnEnter", "wait 1", "click skillcarrytip(Clone)/clickListeners/BtnEnter", "wait 20", "show",
			"swap 4 2 4 3", "wait 12", "show", "swap 5 6 5 7", "wait 1", "show", "wait 11", "show",
			"swap 5 3 5 4", "wait 12", "show", "swap 0 6 1 6", "wait 12", "show", "swap 3 3 4 3", "wait 25", "show",
			"click reviveListener", "wait 15", "show", "click reviveListener", "wait 15", "show", "click reviveListener", "wait 15", "show",
			"click reviveListener", "wait 15", "show", "click reviveTip/quitListener", "wait 8", "show", "click okEvent", "wait 6", "show" };
		string[] play = { "show", "skill 4", "swap 1 4 1 5", "wait 12", "show", "skill 3", "wait 15", "swap 2 4 3 4", "wait 40", "show", "skill 2", "wait 15", "show", "skill 1", "wait 15", "show" };
		string output = game.Play(burn.Concat(enter.Skip(1)).Concat(play).Concat(after).ToArray());
		string[] shows = Shows(output);
		Assert.Contains("board 4: 2 0 2 2 3 1 3 0", shows[0]);
		Assert.Contains("no skill button 4", output);
		// Row 4's four 2s are gone, the gems above fell and new ones filled the board; the damage shows.
		Assert.DoesNotContain("board 4: 2 0 2 2 3 1 3 0", shows[1]);
		Assert.DoesNotContain(" . ", shows[1]);
		Assert.Contains("label hpLabel: 20/420", shows[1]);
		// The NPC's turn: the burn takes 10 and shows on the NPC, its skill hits the player.
		Assert.Contains("npc释放技能：1005", output);
		Assert.Contains("label hpLabel: 880/1000", shows[2]);
		Assert.Contains("label hpLabel: 10/420", shows[2]);
		Assert.Contains("label npcBuffInfo1: 灼烧伤害", shows[2]);
		Assert.Contains("label hpLabel: 910/1000", shows[3]);
		Assert.Contains("PVE GAME OVER : WINNER PLAYER", output);
		// The stage's drops are shown as the equipment they are.
		Assert.Contains("label labName: 布靴\nlabel labType: 装备", shows[5]);
		Assert.Contains("label labStageName: 3.再接再厉", shows[6]);
		Assert.Contains("label LabGold: 1020", shows[6]);
		// 103's monster is slower than the player: the player moves first, at full hp, and its 4-matches keep the turn.
		Assert.Contains("label hpLabel: 1000/1000\nlabel hpLabel: 5000/5000", shows[7]);
		Assert.Contains("label hpLabel: 1000/1000\nlabel hpLabel: 4600/5000", shows[8]);
		// The 5-match leaves the wildcard 8 between two green gems: a line of 3 8 3 that goes, 8 and all (the 3 below it too).
		Assert.Contains("board 6: 3 1 1 3 1 8 0 1\nboard 7: 1 0 0 1 2 3 2 0", shows[9]);
		Assert.Contains("board 7: 1 0 0 1 2 0 2 0", shows[10]);
		Assert.DoesNotMatch("board \\d: [^\n]*8", shows[10]);
		Assert.Contains("label hpLabel: 1000/1000\nlabel hpLabel: 3600/5000", shows[10]);
		Assert.Contains("label hpLabel: 1000/1000\nlabel hpLabel: 2800/5000", shows[12]);
		// The AI's choice: the NPC, on its turn, takes the swap that kills the player.
		Assert.Contains("移动宝石可以杀死玩家", output);
		Assert.Contains("label hpLabel: 0/1000", shows[13]);
		Assert.Contains("label labMoney: 10", shows[13]);
		// Revived at 50 hp and killed again each time: the revives cost 10, 20, 50, 50 (the last price repeats; the fifth 50 again), 130 gold in all.
		Assert.Contains("label labMoney: 20", shows[14]);
		Assert.Contains("label labMoney: 50\n", shows[15]);
		Assert.Contains("label labMoney: 50\n", shows[16]);
		Assert.Contains("label labMoney: 50\n", shows[17]);
		Assert.Contains("label labPower: [ff0000]-6[-]", shows[18]);
		Assert.Contains("label labTip: 本次未获得物品", shows[18]);
		Assert.Contains("scene SceneUi", shows[19]);
		Assert.Contains("label labStageName: 3.再接再厉", shows[19]);
		Assert.Contains("label LabPowerInfo: [b]19/30[-]", shows[19]);
		// 1000, and 20 for the newcomer mission that winning the second stage finishes, less the revives' 130.
		Assert.Contains("label LabGold: 890", shows[19]);
	}

	/// <summary>Loading's branch into the first battle and the guide's battle steps: the guide's drag step takes only its own swap, then its tip shows and a click on it moves on.</summary>
	[Fact]
	public void FirstLoginBeforeTheFirstBattleGoesStraightIntoItAndItsGuideLeadsTheFirstSwap()
	{
		using var game = new Harness(new Dictionary<string, string> { ["GAME_FIRST_BATTLE"] = "1" });
		string[] shows = Shows(game.Play("wait 30", "show", "swap 3 0 4 0", "wait 30", "show", "click maskMiddle", "wait 1", "show"));
		Assert.Contains("scene SceneFightPVE", shows[0]);
		Assert.Contains("label npcNameLabel: 山贼\n", shows[0]);
		Assert.Contains("label topDesLabel: 交换宝石，连成三个同色即可消除", shows[0]);
		// Its monster is slower than the player: the player moves first, at full hp.
		Assert.Contains("label hpLabel: 1000/1000", shows[0]);
		Assert.Contains("board 0: 3 0 0 2 0 1 3 2", shows[0]);
		Assert.DoesNotContain("board 0: 3 0 0 2 0 1 3 2", shows[1]);
		Assert.Contains("label topDesLabel: 连成四个会有额外伤害", shows[1]);
		Assert.DoesNotContain("label topDesLabel: 连成四个会有额外伤害", shows[2]);
	}

	/// <summary>A device whose culture writes decimals with a comma reads the configs' dotted ones all the same: the README's stage, whose skill ends it.</summary>
	[Fact]
	public void OnACommaDecimalCultureTheSkillStillEndsTheStage()
	{
		using var game = new Harness();
		game.env["LC_ALL"] = "de_DE.UTF-8";
		string output = game.Play(enter.Concat(new[] { "swap 1 4 1 5", "wait 12", "swap 4 5 4 6", "wait 40", "skill 1", "wait 15", "show" }).ToArray());
		Assert.Contains("label hpLabel: 0/420", output);
	}

	/// <summary>Match finding: a swap that makes no line of three is swapped back and the turn stays.</summary>
	[Fact]
	public void SwapWithoutAMatchIsSwappedBack()
	{
		using var game = new Harness();
		game.env["GAME_LOG"] = "1";
		string output = game.Play(enter.Concat(new[] { "show", "swap 0 0 1 0", "wait 5", "show" }).ToArray());
		Assert.Contains("board 0: 3 1 2 1 2 3 0 1", Shows(output)[1]);
		Assert.DoesNotContain("当前行动 : NPC", output);
	}
}
