/*
 * Runs a skill by walking its castingList and calling, through reflection, the public method of
 * this class whose name each entry gives. Each call gets the skill, that entry's integer parameter
 * list and an optional gem. The entries of one cast share state. SelectNum* entries compute gemNum
 * from energy, gem counts or HP, and later Damage, Recovery and Magic entries scale by it, so list
 * order matters. Effect methods resolve a target code against currentPlayer and forward to the
 * fight's data controller. Flags such as isReset are read after the cast through IsReset and
 * IsChangePlayer.
 */
using static DefSkill;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class PVESkillCastingAi
{
	/// <summary>
	/// Target codes read from the first parameter of Damage, MagicAdd, MagicMinus and similar
	/// entries; SetRecovery compares against the same values written as literals 0, 1 and 2.
	/// </summary>
	const int ALL_CAST = 0;
	const int MY_CAST = 1;
	const int ENEMY_CAST = 2;

	/// <summary>
	/// Side casting the skill, refreshed from the fight at the start of every Casting call; it
	/// decides which side MY_CAST and ENEMY_CAST resolve to.
	/// </summary>
	PVEDef.Controller currentPlayer;
	/// <summary>
	/// Side whose data the Enemy* selectors read when computing gemNum.
	/// </summary>
	PVEDef.Controller otherPlayer;
	private bool isChangePlayer;
	/// <summary>
	/// Count produced by the last SelectNum* entry and consumed by the *Add, *Sum and *ByAtk
	/// entries later in the same castingList; reset to 0 at each cast.
	/// </summary>
	private int gemNum;
	private bool isReset;

	/// <summary>
	/// Guard flag checked by most effect methods, which return without acting when it is false;
	/// Casting sets it to true first.
	/// </summary>
	private bool isCastingComplete = true;

	/// <summary>
	/// Gem types collected by SetAllowSelectType during one cast and queried by IsAllowType;
	/// cleared when each cast begins.
	/// </summary>
	private List<int> allowSelectTypeList = new List<int>();

	#region Casting

	public PVESkillCastingAi()
	{
	}

	public bool Casting(SkillData _skillData,PVEGemItem _gem=null)
	{
		// Per-cast state is reset here, so values from a previous skill never leak into this one.
		isCastingComplete = true;
		gemNum = 0;
		isReset = false;
		allowSelectTypeList.Clear();
		currentPlayer = Main.scene.fightPVE.player.GetCurrentPlayer();
		// A skill with ID 0 or no castingList runs nothing, but the method still returns true.
		if (_skillData.skillID != 0 && _skillData.castingList != null)
		{
			for (int i = 0; i < _skillData.castingList.Count; i++)
			{
				// GetMethod(string) finds only public methods, so a name that is misspelled or
				// belongs to a private helper yields null and that entry is skipped without error.
				MethodInfo methodInfo = GetType().GetMethod(_skillData.castingList[i].function);
				if (methodInfo != null)
				{
					// The argument array always has three items in this order, so every callable
					// entry method must take (SkillData, List<int>, third parameter).
					object[] parameters = { _skillData, _skillData.castingList[i].parList ,_gem};
					// Entries run in list order; an exception thrown inside the invoked method
					// reaches the caller wrapped in a TargetInvocationException and stops the
					// remaining entries.
					methodInfo.Invoke(this, parameters);
				}
			}
		}
		return true;
	}



	/// <summary>
	/// Sets gemNum to the caster's energy of one colour divided by a step size. Parameters are
	/// [type, step]: type 0 red, 1 blue, 2 yellow, 3 green, 9 purple. Any other type leaves gemNum
	/// unchanged. Example: redEnergy 17 with [0, 5] gives 17 / 5 = 3, because integer division
	/// truncates.
	/// </summary>
	public void SelectNumByMyMagic(SkillData _skillData, List<int> _praList,PVEGemItem _gem)
	{
		if (_praList != null && _praList.Count >= 2)
		{
			int type = _praList[0];
			int selectNum = _praList[1];
			PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(currentPlayer);
			if (type == 0)
			{
				// A step of 0 makes this integer division throw DivideByZeroException.
				gemNum = playerData.redEnergy / selectNum;
			}
			else if (type == 1)
			{
				gemNum = playerData.blueEnergy / selectNum;
			}
			else if (type == 2)
			{
				gemNum = playerData.yellowEnergy / selectNum;
			}
			else if (type == 3)
			{
				gemNum = playerData.greenEnergy / selectNum;
			}
			else if (type == 9)
			{
				gemNum = playerData.purpleEnergy / selectNum;
			}
		}
	}

	/// <summary>
	/// Same colour mapping and truncating division as SelectNumByMyMagic, but it reads the
	/// otherPlayer side's energy.
	/// </summary>
	public void SelectNumByEnemyMagic(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
		if (_praList != null && _praList.Count >= 2)
		{
			int type = _praList[0];
			int selectNum = _praList[1];
			PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(otherPlayer);
			if (type == 0)
			{
				gemNum = playerData.redEnergy / selectNum;
			}
			else if (type == 1)
			{
				gemNum = playerData.blueEnergy / selectNum;
			}
			else if (type == 2)
			{
				gemNum = playerData.yellowEnergy / selectNum;
			}
			else if (type == 3)
			{
				gemNum = playerData.greenEnergy / selectNum;
			}
			else if (type == 9)
			{
				gemNum = playerData.purpleEnergy / selectNum;
			}
		}
	}

	/// <summary>
	/// Parameters are [gem type, step]. Example: 14 gems of the type with step 4 gives gemNum 3.
	/// </summary>
	public void SelectNumByType(SkillData _skillData, List<int> _praList,PVEGemItem _gem)
    {
        if (_praList != null && _praList.Count >= 2)
        {
            int type = _praList[0];
            int selectNum = _praList[1];
            int count = Main.scene.fightPVE.gem.GetGemCountByType(type, true);
            gemNum = count / selectNum;
        }
    }

	/// <summary>
	/// Parameter is a whole-number percent of the caster's current HP. Example: [25] with hp 380
	/// gives 0.25 * 380 = 95; fractional results are truncated toward zero by the int cast.
	/// </summary>
	public void SelectNumByMyCurrentHp(SkillData _skillData, List<int> _praList,PVEGemItem _gem)
	{
		if (_praList != null && _praList.Count >= 1)
		{
			float percent = _praList[0] / 100f;
			PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(currentPlayer);
			gemNum = (int)(playerData.hp * percent);
		}
	}

	/// <summary>
	/// Like SelectNumByMyCurrentHp, but it takes the percent of the otherPlayer side's current HP.
	/// </summary>
	public void SelectNumByEnemyCurrentHp(SkillData _skillData, List<int> _praList,PVEGemItem _gem)
	{
		if (_praList != null && _praList.Count >= 1)
		{
			float percent = _praList[0] / 100f;
			PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(otherPlayer);
			gemNum = (int)(playerData.hp * percent);
		}
	}

	/// <summary>
	/// Percent of the caster's maximum HP. Example: [10] with totalHp 1000 gives gemNum 100.
	/// </summary>
	public void SelectNumByMyTotalHp(SkillData _skillData, List<int> _praList,PVEGemItem _gem)
	{
		if (_praList != null && _praList.Count >= 1)
		{
			float percent = _praList[0] / 100f;
			PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(currentPlayer);
			gemNum = (int)(playerData.totalHp * percent);
		}
	}

	/// <summary>
	/// Like SelectNumByMyTotalHp, but it takes the percent of the otherPlayer side's maximum HP.
	/// </summary>
	public void SelectNumByEnemyTotalHp(SkillData _skillData, List<int> _praList,PVEGemItem _gem)
	{
		if (_praList != null && _praList.Count >= 1)
		{
			float percent = _praList[0] / 100f;
			PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(otherPlayer);
			gemNum = (int)(playerData.totalHp * percent);
		}
	}

	/// <summary>
	/// Counts how many whole steps of missing HP the caster has. Example: totalHp 1000, hp 640,
	/// [100] gives 360 / 100 = 3.6, truncated to 3.
	/// </summary>
	public void SelectNumByMyLoselHp(SkillData _skillData, List<int> _praList,PVEGemItem _gem)
	{
		if (_praList != null && _praList.Count >= 1)
		{
			float hp = _praList[0];
			PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(currentPlayer);
			gemNum = (int)((playerData.totalHp - playerData.hp) / hp);
		}
	}

	/// <summary>
	/// Like SelectNumByMyLoselHp, but it counts the otherPlayer side's missing HP.
	/// </summary>
	public void SelectNumByEnemyLoselHp(SkillData _skillData, List<int> _praList,PVEGemItem _gem)
	{
		if (_praList != null && _praList.Count >= 1)
		{
			float hp = _praList[0];
			PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(otherPlayer);
			gemNum = (int)((playerData.totalHp - playerData.hp) / hp);
		}
	}

	/// <summary>
	/// Counts how many whole steps of missing HP percent the caster has. Example: totalHp 1000, hp
	/// 640, [10] gives 360 / 1000 * 100 / 10 = 3.6, truncated to 3. loselHp is a float, so the
	/// first division keeps its fraction.
	/// </summary>
	public void SelectNumByMyLoselHpPercent(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
		if (_praList != null && _praList.Count >= 1)
		{
			float hp = _praList[0];
			PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(currentPlayer);
			float loselHp = playerData.totalHp - playerData.hp;
			gemNum = (int)(loselHp / playerData.totalHp * 100 / hp);
		}
	}


	/// <summary>
	/// Same missing-percent count as SelectNumByMyLoselHpPercent, but it reads the otherPlayer
	/// side's HP.
	/// </summary>
	public void SelectNumByEnemyLoselHpPercent(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
		if (_praList != null && _praList.Count >= 1)
		{
			float hp = _praList[0];
			PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(otherPlayer);
			float loselHp = playerData.totalHp - playerData.hp;
			gemNum = (int)(loselHp / playerData.totalHp * 100 / hp);
		}
	}

	/// <summary>
	/// Unity's integer Random.Range excludes max, so [2, 5] yields 2, 3 or 4, and [3, 3] yields 3.
	/// </summary>
	public void SelectNumRandom(SkillData _skillData, List<int> _praList,PVEGemItem _gem)
	{
		if (_praList != null && _praList.Count >= 2)
		{
			int min = _praList[0];
			int max = _praList[1];
			gemNum = UnityEngine.Random.Range(min, max);
		}
	}

	/// <summary>
	/// Lets a castingList zero the count before later scaled entries, so they fall back to their
	/// base values.
	/// </summary>
	public void ClearSelectNum(SkillData _skillData, List<int> _praList,PVEGemItem _gem)
	{
		gemNum = 0;
	}

	public void DelAllRandomType(SkillData _skillData, List<int> _praList,PVEGemItem _gem)
	{
	}

	public void DelAllType(SkillData _skillData, List<int> _praList,PVEGemItem _gem)
	{
	}

	public void DelAllPlayerSelectType(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
	}

	/// <summary>
	/// Tries gems in the order PVEAiTools.GetOrderGemList returns. For each gem it casts a one-gem
	/// deletion through the gem-casting AI and reads the resulting damage list from the data
	/// controller. At the first gem whose result hits the PLAYER side, it registers this skill
	/// aimed at that gem and stops. If no gem qualifies, nothing is registered.
	/// </summary>
	public void DelOnePlayerSelect(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
		PVEDataController dataController = Main.scene.fightPVE.dataController;
		PVEAi ai = Main.scene.fightPVE.ai;

		List<PVEDef.GemSimpleData> gemList = PVEAiTools.GetOrderGemList();
		for (int i = 0; i < gemList.Count; i++)
		{
			PVEDef.DeleteGemData deleteGemData = new PVEDef.DeleteGemData();
			deleteGemData.ID = gemList[i].ID;
			deleteGemData.type = gemList[i].type;
			DefGem.GemCastingData gemCastsingData = Main.scene.fightPVE.data.GetGemCastingData(deleteGemData.type, deleteGemData.ID);
			// The percent starts from the new object's value and adds the gem type's onePar
			// casting value.
			deleteGemData.percent += gemCastsingData.onePar;
			deleteGemData.deleteCount = 1;
			ai.gemCasting.Casting(deleteGemData);
			List<PVEDef.DataChange> damageList = dataController.GetGemDamageList();
			if (isDamage(damageList))
			{

				// The aim is stored as Vector2(x = column, y = row).
				ai.AddDirectivitySkill(_skillData.skillID, new Vector2(gemList[i].col, gemList[i].row));
				break;
			}

		}
	}
	/// <summary>
	/// Sums damage aimed at each side, counting ALL entries toward both sides, and answers true
	/// only when the PLAYER-side total is positive. Example: entries NPC 30 and ALL 10 give a
	/// player total of 10, so the result is true. An empty list gives false.
	/// </summary>
	private bool isDamage(List<PVEDef.DataChange> damageList)
	{
		int npcDamge = 0;
		int playerDamge = 0;
		for (int i = 0; i < damageList.Count; i++)
		{
			if (damageList[i].target == PVEDef.Controller.NPC)
			{
				npcDamge += damageList[i].value;
			}
			else if (damageList[i].target == PVEDef.Controller.ALL)
			{
				npcDamge += damageList[i].value;
				playerDamge += damageList[i].value;
			}
			else if (damageList[i].target == PVEDef.Controller.PLAYER)
			{
				playerDamge += damageList[i].value;
			}
		}
		if (playerDamge > 0)
		{
			return true;
		}
		return false;
	}
	public void DelPos(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
	}

	public void DelNumRandomType(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
	}



	public void DelEight(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
	}

	public void DelRandomNine(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
	}

	public void DelRandomEight(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
	}

	public void DelPlayerSelectRow(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
	}

	public void DelRandomRow(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
	}

	public void DelCol(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
	}

	public void DelPlayerSelectCol(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
	}

	public void DelPlayerSelectUpAndDown(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
	}

	public void DelPlayerSelectLeftAndRight(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
	}

	public void ChangePos(SkillData _skillData, List<int> _praList,PVEGemItem _gem)
	{
	}

	public void ChangeRow(SkillData _skillData, List<int> _praList,PVEGemItem _gem)
	{
	}

	public void ChangePlayerSelectRow(SkillData _skillData, List<int> _praList,PVEGemItem _gem)
	{
	}

	public void ChangeRandomRow(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
	}

	public void ChangeCol(SkillData _skillData, List<int> _praList,PVEGemItem _gem)
	{
	}

	public void ChangePlayerSelectCol(SkillData _skillData, List<int> _praList,PVEGemItem _gem)
	{
	}

	public void ChangeRandomCol(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
	}

	public void ChangePlayerSelectTypeToB(SkillData _skillData, List<int> _praList,PVEGemItem _gem)
	{
	}

	public void ChangeNumAToB(SkillData _skillData, List<int> _praList,PVEGemItem _gem)
	{
	}

	public void ChangeSelectNumAToB(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
	}

	public void ChangeNumPlayerSelectTypeToB(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
	}

	public void ChangeSelectNumPlayerSelectTypeToB(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
	}

	public void ChangeNumRandomTypeToPlayerSelectType(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
	}
	public void ChangeNumRandomGemToB(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
	}

	public void ChangeSelectNumRandomTypeToPlayerSelectType(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
	}

	public void ChangeSelectNumRandomTypeToB(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
	}

	public void ChangeAToRandomType(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
	}

	/// <summary>
	/// Unity's Random.Range(0, Count) gives an index from 0 to Count - 1; on an empty list it
	/// returns 0 and the indexer then throws ArgumentOutOfRangeException.
	/// </summary>
	private int GetRandomGemType(List<int> _gemTypeList)
	{
		int index = Random.Range(0, _gemTypeList.Count);
		return _gemTypeList[index];
	}

	public void ChangePlayerSelectTypeToRandomType(SkillData _skillData, List<int> _praList,PVEGemItem _gem)
	{
	}

	public void ChangeNumAToRandomType(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
	}

	public void ChangeNumPlayerSelectTypeToRandomType(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
	}

	public void ChangeSelectNumAToRandomType(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
	}

	public void ChangeSelectNumPlayerSelectTypeToRandomType(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
	}

	/// <summary>
	/// Parameters are [target code, flat damage].
	/// </summary>
	public void Damage(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
		if (isCastingComplete == false)
		{
			return;
		}
		if (_praList != null && _praList.Count >= 2)
		{
			int target = _praList[0];
			int damage = _praList[1];
			SetDamage(target, damage, _skillData.skillID);
		}
	}

	/// <summary>
	/// Damage is a percent of the caster's attack. Example: attack 240 with [2, 150] deals 360 to
	/// the opposing side.
	/// </summary>
	public void DamagePercent(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
		if (_praList != null && _praList.Count >= 2)
		{
			PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(currentPlayer);
			int target = _praList[0];
			int percent = _praList[1];
			int damage = (int)(playerData.attack * (percent / 100f));
			SetDamage(target, damage, _skillData.skillID);
		}
	}

	/// <summary>
	/// Parameters are [target code, amount, energy type]; the type is passed through unchanged.
	/// </summary>
	public void MagicAdd(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
		if (_praList != null && _praList.Count >= 3)
		{
			int target = _praList[0];
			int magic = _praList[1];
			int type = _praList[2];
			AddMagic(target, magic, type, _skillData.skillID);
		}
	}

	public void DelRow(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
	}

	/// <summary>
	/// Heals a percent of the caster's attack, not of HP. Example: attack 240 with [1, 50] heals
	/// the caster's side for 120.
	/// </summary>
	public void RecoveryPercent(SkillData _skillData, List<int> _praList,PVEGemItem _gem)
	{
		if (_praList != null && _praList.Count >= 2)
		{
			PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(currentPlayer);
			int target = _praList[0];
			int percent = _praList[1];
			int recovery = (int)((playerData.attack * percent / 100f));
			SetRecovery(target, recovery, _skillData.skillID);
		}
	}

	public void ChangeAToB(SkillData _skillData, List<int> _praList,PVEGemItem _gem)
	{
	}

	public void AddBuff(SkillData _skillData, List<int> _praList,PVEGemItem _gem)
	{
	}

	public void ChangeNumRandomTypeToB(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
	}

	public void DelRandomCol(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
	}

	public void DelNine(SkillData _skillData, List<int> _praList, PVEDef.GemSimpleData gemData)
	{
	}


	public void ChangeOnePlayerSelect(SkillData _skillData, List<int> _praList, PVEDef.GemSimpleData gemData)
	{
	}

	/// <summary>
	/// Appends rather than replaces, so several entries in one cast accumulate their types;
	/// duplicates do not change IsAllowType.
	/// </summary>
	public void SetAllowSelectType(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
		if (_praList != null && _praList.Count >= 1)
		{
			allowSelectTypeList.AddRange(_praList);
		}
	}

	/// <summary>
	/// ALL_CAST hits NPC and then PLAYER. MY_CAST hits the caster's own side and ENEMY_CAST hits
	/// the other side. If currentPlayer is neither NPC nor PLAYER, or the target code is not 0 to
	/// 2, nothing is dealt.
	/// </summary>
	private void SetDamage(int _target, int _damage, int _skillID)
	{
		PVEDataController dataController = Main.scene.fightPVE.dataController;
		if (_target == ALL_CAST)
		{
			dataController.SkillDamage(PVEDef.Controller.NPC, _damage, _skillID);
			dataController.SkillDamage(PVEDef.Controller.PLAYER, _damage, _skillID);
		}
		else if (_target == MY_CAST)
		{
			if(currentPlayer == PVEDef.Controller.NPC)
			{
				dataController.SkillDamage(PVEDef.Controller.NPC, _damage, _skillID);
			}
			else if(currentPlayer == PVEDef.Controller.PLAYER)
			{
				dataController.SkillDamage(PVEDef.Controller.PLAYER, _damage, _skillID);
			}
			
		}
		else if (_target == ENEMY_CAST)
		{
			if (currentPlayer == PVEDef.Controller.NPC)
			{
				dataController.SkillDamage(PVEDef.Controller.PLAYER, _damage, _skillID);
			}
			else if(currentPlayer == PVEDef.Controller.PLAYER)
			{
				dataController.SkillDamage(PVEDef.Controller.NPC, _damage, _skillID);
			}
			
		}
	}

	/// <summary>
	/// Uses the same target resolution as SetDamage, applied to the energy gain.
	/// </summary>
	private void AddMagic(int _target, int _magic, int _type, int _skillID)
	{
		PVEDataController dataController = Main.scene.fightPVE.dataController;
		if (_target == ALL_CAST)
		{
			dataController.SkillAddMagic(PVEDef.Controller.NPC, _magic,_type, _skillID);
			dataController.SkillAddMagic(PVEDef.Controller.PLAYER, _magic, _type, _skillID);
		}
		else if (_target == MY_CAST)
		{
            if (currentPlayer == PVEDef.Controller.NPC)
            {
				dataController.SkillAddMagic(PVEDef.Controller.NPC, _magic, _type, _skillID);
            }
            else if(currentPlayer == PVEDef.Controller.PLAYER)
            {
				dataController.SkillAddMagic(PVEDef.Controller.PLAYER, _magic, _type, _skillID);
			}
			
		}
		else if (_target == ENEMY_CAST)
		{
			if (currentPlayer == PVEDef.Controller.NPC)
			{
				dataController.SkillAddMagic(PVEDef.Controller.PLAYER, _magic, _type, _skillID);
			}
			else if(currentPlayer == PVEDef.Controller.PLAYER)
			{
				dataController.SkillAddMagic(PVEDef.Controller.NPC, _magic, _type, _skillID);
			}
		}
	}

	/// <summary>
	/// Parameters are [target, base, per-count]. Example: base 20, per-count 5 and gemNum 3 deal 20
	/// + 15 = 35.
	/// </summary>
	public void DamageAdd(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
		if (isCastingComplete == false)
		{
			return;
		}

		if (_praList != null && _praList.Count >= 3)
		{
			int target = _praList[0];
			int damageStart = _praList[1];
			int add = _praList[2];
			int damage = damageStart + (gemNum * add);
			SetDamage(target, damage, _skillData.skillID);
		}
	}

	/// <summary>
	/// Both values are percents of attack. Example: gemNum 3, per-count 10, base 50 and attack 200
	/// give (0.3 + 0.5) * 200 = 160, truncated to int.
	/// </summary>
	public void DamageAddByAtk(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
		if (isCastingComplete == false)
		{
			return;
		}

		if (_praList != null && _praList.Count >= 3)
		{
			PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(currentPlayer);
			int target = _praList[0];
			int damageStart = _praList[1];
			int add = _praList[2];
			float damage = (gemNum * (add / 100f) + damageStart / 100f) * playerData.attack;
			SetDamage(target, (int)damage, _skillData.skillID);
		}
	}

	/// <summary>
	/// Parameters are [target code, flat heal].
	/// </summary>
	public void Recovery(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
		if (isCastingComplete == false)
		{
			return;
		}

		if (_praList != null && _praList.Count >= 2)
		{
			int target = _praList[0];
			int recovery = _praList[1];
			SetRecovery(target, recovery, _skillData.skillID);
		}
	}

	/// <summary>
	/// Same base-plus-gemNum arithmetic as DamageAdd, sent as healing.
	/// </summary>
	public void RecoveryAdd(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
		if (isCastingComplete == false)
		{
			return;
		}

		if (_praList != null && _praList.Count >= 3)
		{
			int target = _praList[0];
			int recoveryStart = _praList[1];
			int add = _praList[2];
			int damage = recoveryStart + (gemNum * add);
			SetRecovery(target, damage, _skillData.skillID);
		}
	}

	/// <summary>
	/// Same attack-scaled formula as DamageAddByAtk, sent as healing.
	/// </summary>
	public void RecoveryAddByAtk(SkillData _skillData, List<int> _praList,PVEGemItem _gem)
	{
		if (_praList != null && _praList.Count >= 3)
		{
			PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(currentPlayer);
			int target = _praList[0];
			int damageStart = _praList[1];
			int add = _praList[2];
			float recovery = (gemNum * (add / 100f) + damageStart / 100f) * playerData.attack;
			SetRecovery(target, (int)recovery, _skillData.skillID);
		}
	}

	/// <summary>
	/// Target codes 0, 1 and 2 here mean the same as ALL_CAST, MY_CAST and ENEMY_CAST in SetDamage.
	/// </summary>
	private void SetRecovery(int _target, int _recovery, int _skillID)
	{
		if (isCastingComplete == false)
		{
			return;
		}
		if (_target == 0)
		{
            Main.scene.fightPVE.dataController.SkillRecovery(PVEDef.Controller.NPC, _recovery, _skillID);
            Main.scene.fightPVE.dataController.SkillRecovery(PVEDef.Controller.PLAYER, _recovery, _skillID);
		}
		else if (_target == 1)
		{
			if (currentPlayer == PVEDef.Controller.NPC)
			{
				Main.scene.fightPVE.dataController.SkillRecovery(PVEDef.Controller.NPC, _recovery, _skillID);
			}
			else if (currentPlayer == PVEDef.Controller.PLAYER)
			{
				Main.scene.fightPVE.dataController.SkillRecovery(PVEDef.Controller.PLAYER, _recovery, _skillID);
			}
		}
		else if (_target == 2)
		{
			if (currentPlayer == PVEDef.Controller.NPC)
			{
				Main.scene.fightPVE.dataController.SkillRecovery(PVEDef.Controller.PLAYER, _recovery, _skillID);
			}
			else if (currentPlayer == PVEDef.Controller.PLAYER)
			{
				Main.scene.fightPVE.dataController.SkillRecovery(PVEDef.Controller.NPC, _recovery, _skillID);
			}
		}
	}

	/// <summary>
	/// Adds gemNum to the base amount. Example: base 2 and gemNum 4 grant 6 energy.
	/// </summary>
	public void MagicAddSum(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
		if (_praList != null && _praList.Count >= 3)
		{
			int target = _praList[0];
			int magicNum = _praList[1]+gemNum;
			int type = _praList[2];
			AddMagic(target, magicNum, type, _skillData.skillID);
		}
	}

	public void MagicMinus(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
		if(isCastingComplete == false)
		{
			return;
		}

		if (_praList != null && _praList.Count >= 3)
		{
			int target = _praList[0];
			int magic = _praList[1];
			int type = _praList[2];

			// Type 100 picks one of the five energy types uniformly at random; any other type is
			// used as given.
			if (type == 100)
			{
				List<int> typeList = new List<int>() { 1, 0, 2, 3, 9 };
				type = typeList[Random.Range(0, typeList.Count)];
			}

			MinusMagic(target, magic, type, _skillData.skillID);
		}
	}

	/// <summary>
	/// Subtracts base plus gemNum energy of the given type; unlike MagicMinus, type 100 is passed
	/// through unchanged.
	/// </summary>
	public void MagicMinusSum(SkillData _skillData, List<int> _praList, PVEGemItem _gem)
	{
		if (isCastingComplete == false)
		{
			return;
		}
		if (_praList != null && _praList.Count >= 3)
		{
			int target = _praList[0];
			int magicNum = _praList[1]+gemNum;
			int type = _praList[2];
			MinusMagic(target, magicNum, type, _skillData.skillID);
		}
	}

	/// <summary>
	/// Uses the same target resolution as SetDamage, applied to the energy loss.
	/// </summary>
	private void MinusMagic(int _target, int _magic, int _type, int _skillID)
	{
		if (isCastingComplete == false)
		{
			return;
		}

		PVEDataController dataController = Main.scene.fightPVE.dataController;
		if (_target == ALL_CAST)
		{
			dataController.SkillReduceMagic(PVEDef.Controller.NPC, _magic, _type , _skillID);
			dataController.SkillReduceMagic(PVEDef.Controller.PLAYER, _magic, _type, _skillID);
		}
		else if (_target == MY_CAST)
		{
            if (currentPlayer == PVEDef.Controller.NPC)
            {
				dataController.SkillReduceMagic(PVEDef.Controller.NPC, _magic, _type, _skillID);
			}
			else if(currentPlayer == PVEDef.Controller.PLAYER)
			{
				dataController.SkillReduceMagic(PVEDef.Controller.PLAYER, _magic, _type, _skillID);
			}
		}
		else if (_target == ENEMY_CAST)
		{
			if (currentPlayer == PVEDef.Controller.NPC)
			{
				dataController.SkillReduceMagic(PVEDef.Controller.PLAYER, _magic, _type, _skillID);
			}
			else if (currentPlayer == PVEDef.Controller.PLAYER)
			{
				dataController.SkillReduceMagic(PVEDef.Controller.NPC, _magic, _type, _skillID);
			}
			
		}
	}

	/// <summary>
	/// Parameters are the two energy types to swap, and the swap always applies to the caster's
	/// side.
	/// </summary>
	public void MagicExchange(SkillData _skillData, List<int> _praList,PVEGemItem _gem)
	{
		if (isCastingComplete == false)
		{
			return;
		}
		if (_praList != null && _praList.Count >= 2)
		{
			int type1 = _praList[0];
			int type2 = _praList[1];
			Main.scene.fightPVE.dataController.ExchangeMagicIMD(currentPlayer,type1, type2);
		}
	}

	/// <summary>
	/// Only raises a flag; the caller reads it after the cast through IsReset, and the next Casting
	/// call clears it.
	/// </summary>
	public void Reset(SkillData _skillData, List<int> _praList,PVEGemItem _gem)
	{
		if (isCastingComplete == false)
		{
			return;
		}
		isReset = true;
	}

	/// <summary>
	/// An empty list means no type is allowed, so the result is false rather than permissive.
	/// </summary>
	private bool IsAllowType(int _type)
	{
		if (allowSelectTypeList != null && allowSelectTypeList.Count > 0)
		{
			for (int i = 0; i < allowSelectTypeList.Count; i++)
			{
				if (allowSelectTypeList[i] == _type)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Lists _count rows starting at _row and alternating on either side of it. Rule 2 flips which
	/// side comes first. Example: row 5, count 3 gives [5, 6, 4] under rule 1 and [5, 4, 6] under
	/// rule 2.
	/// </summary>
	private List<int> GetRowNumList(int _row, int _count, int _rule)
	{
		List<int> rowList = new List<int>();
		int dir = 1;
		int zero = 1;
		if (_rule == 2)
		{
			zero = -1;
		}

		dir *= zero;
		rowList.Add(_row);
		if (_count > 1)
		{
			for (int i = 1; i < _count; i++)
			{
				rowList.Add(_row + dir);
				if (dir == dir * -1)
				{
					dir = Mathf.Abs(dir) + 1;
					dir *= zero;
				}
				else
				{
					dir *= -1;
				}
			}
		}
		return rowList;
	}

	/// <summary>
	/// Same alternation as GetRowNumList, applied to a column index.
	/// </summary>
	private List<int> GetColNumList(int _col, int _count, int _rule)
	{
		List<int> rowList = new List<int>();
		int dir = 1;
		int zero = 1;
		if (_rule == 2)
		{
			zero = -1;
		}

		dir *= zero;
		rowList.Add(_col);
		if (_count > 1)
		{
			for (int i = 1; i < _count; i++)
			{
				rowList.Add(_col + dir);
				if (dir == dir * -1)
				{
					dir = Mathf.Abs(dir) + 1;
					dir *= zero;
				}
				else
				{
					dir *= -1;
				}
			}
		}
		return rowList;
	}


	#endregion

	/// <summary>
	/// round 1 always passes the turn and round 2 never does. round 3 passes it unless the caster
	/// holds more than any configured per-colour threshold (a threshold of 0 is ignored). Example:
	/// roundRed 5 with redEnergy 6 keeps the turn, while redEnergy 5 passes it. Any other round
	/// value leaves the previous flag.
	/// </summary>
	private void CheckChangePlayer(SkillData _skillData)
	{
		PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(currentPlayer);
		if (_skillData.round == 3)
		{
			isChangePlayer = true;
			if (_skillData.roundRed > 0 && playerData.redEnergy > _skillData.roundRed)
			{
				isChangePlayer = false;
			}
			if (_skillData.roundBlue > 0 && playerData.blueEnergy > _skillData.roundBlue)
			{
				isChangePlayer = false;
			}
			if (_skillData.roundYellow > 0 && playerData.yellowEnergy > _skillData.roundYellow )
			{
				isChangePlayer = false;
			}
			if (_skillData.roundGreen > 0 && playerData.greenEnergy > _skillData.roundGreen)
			{
				isChangePlayer = false;
			}
			if (_skillData.roundPurple > 0 && playerData.purpleEnergy > _skillData.roundPurple)
			{
				isChangePlayer = false;
			}
		}
		else if (_skillData.round == 1)
		{
			isChangePlayer = true;
		}
		else if (_skillData.round == 2)
		{
			isChangePlayer = false;
		}
	}

	public bool IsChangePlayer()
	{
		return this.isChangePlayer;
	}

	public bool IsReset()
	{
		return this.isReset;
	}

	/// <summary>
	/// Parameters are [target code, buff ID], forwarded to DelBuff.
	/// </summary>
	public void ClearBuff(SkillData _skillData, List<int> _praList,PVEGemItem _gem)
	{
		if(isCastingComplete == false)
		{
			return;
		}
		if (_praList != null && _praList.Count >= 2)
		{
			int target = _praList[0];
			int buffID = _praList[1];
			DelBuff(target,buffID);
		}

	}

	private void DelBuff(int _target,int _buffID)
	{
	}

	private void DelAllBuff(int _target,int _type=0)
	{
	}

}
