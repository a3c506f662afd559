/*
 * Runs a skill defined as data: Casting resets per-cast state, fixes caster and opponent, then
 * calls the public step method each castingList entry names, passing the skill, that entry's
 * integer parameters and the picked gem. Steps share state only through fields: SelectNum* steps
 * store a count in selectGemNum, SetAllowSelectType fills the picked-gem type filter, and deletion
 * steps leave their gems in delDataList for MagicAddDelete. A step that rejects the picked gem
 * clears isCastingComplete, which turns every later step into a no-op and makes Casting skip cost
 * and turn bookkeeping. Entry order therefore decides the result.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

public class FightSkillCasting
{
    /// <summary>
    /// Gem types the picked gem must belong to for DelNine, DelPlayerSelectUpAndDown,
    /// DelPlayerSelectLeftAndRight and ChangeOnePlayerSelect. It is cleared at the start of every
    /// Casting and only grown by SetAllowSelectType, so a SetAllowSelectType entry must come before
    /// the step that checks it.
    /// </summary>
    List<int> allowSelectTypeList = new List<int> ();
    /// <summary>
    /// Gems removed by the latest deletion step of the current cast; each Del* step replaces it,
    /// and MagicAddDelete reads it to grant energy for those gems.
    /// </summary>
    List<DefGem.SimpleGemData> delDataList = new List<DefGem.SimpleGemData> ();
	// 是否改变控制器
	private bool isChangeController = false;
	/// <summary>
	/// Stays true while the cast is valid. A step that finds the picked gem unsuitable sets it
	/// false; after that every guarded step returns at once and Casting takes the failure path
	/// instead of spending energy.
	/// </summary>
	private bool isCastingComplete = true;
	// 检测数量
	private int selectGemNum = 0;
	// 当前控制器
	private DefFight.Controller currentController = DefFight.Controller.NULL;
	// 另一个控制器
	private DefFight.Controller anotherController = DefFight.Controller.NULL;
    // 宝石消除是否增加道具
    private bool isRoundData = false;
    // 技能重新释放
    bool isRestart = false;

	public FightSkillCasting ()
	{
		Init ();
	}

	private void Init ()
	{

	}

	public void Destroy ()
	{

	}

	public void Run (float _time)
	{

	}

	/// <summary>
	/// Runs one skill for the side whose turn it is. _gem is the board gem the caster picked and is
	/// passed unchanged to every step; steps that need a picked gem either do nothing or fail the
	/// cast when it is null.
	/// </summary>
	public void Casting (DefSkill.SkillData _skillData, FightGemObj _gem = null)
	{
        
        // The fields persist on the instance between calls, so every per-cast flag and counter is
        // reset here; a leftover false isCastingComplete or a stale selectGemNum would otherwise
        // carry into this skill.
        isRestart       = false;
        isRoundData     = true;
		isChangeController = false;
		isCastingComplete = true;
		selectGemNum = 0;

		currentController = DefFight.Controller.NULL;
		anotherController = DefFight.Controller.NULL;
		
		currentController = Main.scene.fight.controller.GetController ();
		// The opponent is derived from the caster: an NPC caster faces PLAYER, and any other
		// value, PLAYER included, makes NPC the opponent. anotherController is what the
		// SelectNumByEnemy* steps read.
		if (currentController == DefFight.Controller.NPC) {
			anotherController = DefFight.Controller.PLAYER;
		} else {
			anotherController = DefFight.Controller.NPC;
		}
		
        allowSelectTypeList.Clear ();
        // Replaced with a new empty list so that a MagicAddDelete step in a skill without any
        // deletion step grants nothing from an earlier cast.
        delDataList = new List<DefGem.SimpleGemData> ();
		// Only a player cast starts the skill's cooldown display.
		if (currentController == DefFight.Controller.PLAYER) {
			Main.scene.fight.ui.StartCd (currentController, _skillData.skillID);
		}
		
		// Decided from the caster's energy before any step runs and before this skill's energy is
		// spent at the end.
		CheckIsChangeController (_skillData, currentController);

		// A skill with ID 0 or no castingList runs no steps, yet isCastingComplete stays true, so
		// it is still saved, charged and counted below.
		if (_skillData.skillID != 0 && _skillData.castingList != null) {
			// When haveMagic is 2, every DeleteAndCreate call in this cast receives false instead
			// of true.
			if(_skillData.haveMagic == 2){
            	isRoundData = false;
			}
			for (int i = 0; i < _skillData.castingList.Count; i++) {
				// Type.GetMethod(string) matches public methods only, so each entry's function
				// must name one of the public step methods here; an unknown name yields null and
				// the entry is skipped without error. Every step takes (SkillData, List<int>,
				// FightGemObj), which the three-element argument array below must match.
				MethodInfo minfo = GetType ().GetMethod (_skillData.castingList [i].function);
				if (minfo != null) {
					object[] parameters = new object[]{ _skillData, _skillData.castingList [i].parList, _gem };
					// Steps run in list order and share state through the fields, so a count or
					// type filter must be produced by an earlier entry than the step that uses it.
					// An exception thrown inside a step reaches the caller wrapped in
					// TargetInvocationException.
					minfo.Invoke (this, parameters); 
				}
			}
		}
		// Cast record, energy cost and use count are applied only when no step failed, so a
		// rejected gem pick costs the caster nothing.
		if(isCastingComplete)
		{
			Main.scene.fight.skill.SaveCastingSkill (currentController, _skillData.skillID);
			Main.scene.fight.data.UsedEnergy (_skillData.skillID, currentController, true);
			Main.scene.fight.data.AddUseSkillCount (currentController, _skillData.skillID);
			
                // A Reset step has already restarted the controller, so ending the move here is
                // skipped.
                if (!isRestart)
                {
				    Main.scene.fight.controller.MoveFinish ();
                }
		}
		else
		{
			// A failed cast never reports a controller change, whatever CheckIsChangeController
			// decided.
			isChangeController = false;
			Debug.Log ("技能释放失败 !!!");
		}
		// Runs on both paths so the UI reflects whatever the steps changed before any failure.
		Main.scene.fight.ui.Update ();
	}
	
	// --------------------------------------------------------- 选择宝石------------------------------------------------------------

	public void SetAllowSelectType (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
        // Appends rather than replaces, so several SetAllowSelectType entries in one skill widen
        // the allowed set; a null list adds nothing.
        if (_praList != null)
            allowSelectTypeList.AddRange (_praList);
	}
	
	/// <summary>
	/// Sets selectGemNum to how many times the divisor in _praList[1] fits into one of the caster's
	/// energies, chosen by _praList[0]: 0 red, 1 blue, 2 yellow, 3 green, 9 purple. Integer
	/// division truncates, so red energy 17 with divisor 5 gives 3. Any other code, or a list
	/// shorter than two, leaves selectGemNum as it was.
	/// </summary>
	public void SelectNumByMyMagic (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (_praList != null && _praList.Count >= 2) {
			DefFight.FightPlayerData playerData = Main.scene.fight.data.GetPlayerData (currentController);

			if (_praList [0] == 0) {
				selectGemNum = playerData.redEnergy / _praList [1];
			} else if (_praList [0] == 1) {
				selectGemNum = playerData.blueEnergy / _praList [1];
			} else if (_praList [0] == 2) {
				selectGemNum = playerData.yellowEnergy / _praList [1];
			} else if (_praList [0] == 3) {
				selectGemNum = playerData.greenEnergy / _praList [1];
			} else if (_praList [0] == 9) {
				selectGemNum = playerData.purpleEnergy / _praList [1];
			}
		}
	}
	
	/// <summary>
	/// Same energy-code mapping and truncating division as SelectNumByMyMagic, but reads the
	/// opponent's energy through anotherController.
	/// </summary>
	public void SelectNumByEnemyMagic (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (_praList != null && _praList.Count >= 2) {
			DefFight.FightPlayerData playerData = Main.scene.fight.data.GetPlayerData (anotherController);
			
			if (_praList [0] == 0) {
				selectGemNum = playerData.redEnergy / _praList [1];
			} else if (_praList [0] == 1) {
				selectGemNum = playerData.blueEnergy / _praList [1];
			} else if (_praList [0] == 2) {
				selectGemNum = playerData.yellowEnergy / _praList [1];
			} else if (_praList [0] == 3) {
				selectGemNum = playerData.greenEnergy / _praList [1];
			} else if (_praList [0] == 9) {
				selectGemNum = playerData.purpleEnergy / _praList [1];
			}
		}
	}
	
	/// <summary>
	/// selectGemNum becomes the number of board gems of type _praList[0] divided by _praList[1],
	/// truncated; 14 gems with divisor 4 give 3.
	/// </summary>
	public void SelectNumByType (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (_praList != null && _praList.Count >= 2) {
			int gemCount = Main.scene.fight.gem.GetGemCount (_praList [0]);
			
			selectGemNum = gemCount / _praList [1];
		}
	}
	
	/// <summary>
	/// selectGemNum is _praList[0] percent of the caster's current hp, truncated toward zero: hp
	/// 250 at 20 gives 50. Dividing by 100f keeps the percentage from collapsing to 0 under integer
	/// division.
	/// </summary>
	public void SelectNumByMyCurrentHp (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (_praList != null && _praList.Count >= 1) {
			DefFight.FightPlayerData playerData = Main.scene.fight.data.GetPlayerData (currentController);
			
			selectGemNum = (int)(playerData.hp * (_praList [0] / 100f)); 
		}
	}
	
	/// <summary>
	/// Percent of the opponent's current hp, computed as in SelectNumByMyCurrentHp.
	/// </summary>
	public void SelectNumByEnemyCurrentHp (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (_praList != null && _praList.Count >= 1) {
			DefFight.FightPlayerData playerData = Main.scene.fight.data.GetPlayerData (anotherController);
			
			selectGemNum = (int)(playerData.hp * (_praList [0] / 100f));  
		}
	}
	
	/// <summary>
	/// Percent of the caster's maximum hp rather than current hp; totalHp 900 at 10 gives 90.
	/// </summary>
	public void SelectNumByMyTotalHp (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (_praList != null && _praList.Count >= 1) {
			DefFight.FightPlayerData playerData = Main.scene.fight.data.GetPlayerData (currentController);
			
			selectGemNum = (int)(playerData.totalHp * (_praList [0] / 100f)); 
		}
	}
	
	/// <summary>
	/// Percent of the opponent's maximum hp, computed as in SelectNumByMyTotalHp.
	/// </summary>
	public void SelectNumByEnemyTotalHp (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (_praList != null && _praList.Count >= 1) {
			DefFight.FightPlayerData playerData = Main.scene.fight.data.GetPlayerData (anotherController);
			
			selectGemNum = (int)(playerData.totalHp * (_praList [0] / 100f)); 
		}
	}
	
	/// <summary>
	/// Counts how many whole steps of _praList[0] fit into the hp the caster has lost: totalHp
	/// 1000, hp 640 and step 100 give 360 / 100 = 3.6, truncated to 3. The float cast makes the
	/// division real-valued before truncation.
	/// </summary>
	public void SelectNumByMyLoselHp (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (_praList != null && _praList.Count >= 1) {
			DefFight.FightPlayerData playerData = Main.scene.fight.data.GetPlayerData (currentController);
			
			selectGemNum = (int)((playerData.totalHp - playerData.hp) / (float)_praList [0]);
		}
	}
	
	/// <summary>
	/// Same lost-hp step count as SelectNumByMyLoselHp, for the opponent.
	/// </summary>
	public void SelectNumByEnemyLoselHp (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (_praList != null && _praList.Count >= 1) {
			DefFight.FightPlayerData playerData = Main.scene.fight.data.GetPlayerData (anotherController);
			
			selectGemNum = (int)((playerData.totalHp - playerData.hp) / (float)_praList [0]);
		}
	}

	/// <summary>
	/// Turns the caster's lost hp into a percentage of total hp and counts steps of _praList[0]
	/// percent in it: 360 lost of 1000 is 36 percent, and with a step of 10 selectGemNum becomes 3.
	/// loselHp is a float, so the ratio is not truncated before it is multiplied by 100.
	/// </summary>
	public void SelectNumByMyLoselHpPercent (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (_praList != null && _praList.Count >= 1) {
			DefFight.FightPlayerData playerData = Main.scene.fight.data.GetPlayerData (currentController);
			
			float loselHp = playerData.totalHp - playerData.hp;

			selectGemNum = (int)(loselHp / playerData.totalHp * 100 / (float)_praList [0]);
		}
	}
	
	/// <summary>
	/// Lost-hp percentage step count for the opponent, as in SelectNumByMyLoselHpPercent.
	/// </summary>
	public void SelectNumByEnemyLoselHpPercent (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (_praList != null && _praList.Count >= 1) {
			DefFight.FightPlayerData playerData = Main.scene.fight.data.GetPlayerData (anotherController);
			
			float loselHp = playerData.totalHp - playerData.hp;
			
			selectGemNum = (int)(loselHp / playerData.totalHp * 100 / (float)_praList [0]);
		}
	}

	/// <summary>
	/// Needs an even-length list: the first half holds gem states, the second half gem types, and
	/// selectGemNum becomes the sum of GetGemNumByStateAndType over every state-type pair. With [1,
	/// 2, 666666, 4, 5, 666666] the half length is 3, entries equal to 666666 are dropped, and the
	/// pairs (1,4), (1,5), (2,4), (2,5) are summed. An odd-length or single-entry list leaves
	/// selectGemNum unchanged.
	/// </summary>
	public void SelectNumByStateAndType (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (_praList != null && _praList.Count > 1 && _praList.Count % 2 == 0) {
			int selectParaMaxNum = _praList.Count / 2;
			List<int> stateList = new List<int> ();
			List<int> typeList = new List<int> ();
			for (int i = 0; i < _praList.Count; i++) {
				if (i < selectParaMaxNum) {
					if (_praList [i] != 666666) {
						stateList.Add (_praList [i]);
					}
				} else {
					if (_praList [i] != 666666) {
						typeList.Add (_praList [i]);
					}
				}
			}

			int currentNum = 0;
			for (int i = 0; i < stateList.Count; i++) {
				for (int j = 0; j < typeList.Count; j++) {
					currentNum += Main.scene.fight.gem.GetGemNumByStateAndType (stateList [i], typeList [j]);
				}
			}

			selectGemNum = currentNum;
		}
	}
	
	/// <summary>
	/// Unity's integer Random.Range excludes the upper bound, so [2, 5] yields 2, 3 or 4.
	/// </summary>
	public void SelectNumRandom (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (_praList != null && _praList.Count >= 2) {
			int min = _praList [0];
			int max = _praList [1];
			
			selectGemNum = Random.Range (min, max);
		}
	}
	
	/// <summary>
	/// Resets the shared count so later steps that add selectGemNum use only their own parameters.
	/// </summary>
	public void ClearSelectNum (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		selectGemNum = 0;
	}

    // --------------------------------------------------------- 消除宝石------------------------------------------------------------
    public void DelAllRandomType (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		// Like every guarded step, returns at once when an earlier step has already failed the
		// cast.
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null) {
			// One type is drawn uniformly from the whole parameter list, and every gem of that
			// type is removed and refilled; a type listed twice is twice as likely.
			int type = GetRandomGemType (_praList);
			// 删除所有结构
			delDataList = Main.scene.fight.gem.GetGemListDataType (type);
			if (delDataList != null) {
				Main.scene.fight.gem.DeleteAndCreate (delDataList, isRoundData);
			}
		}
	}
	
	/// <summary>
	/// Collects every gem of each listed type into one list and removes them with a single
	/// DeleteAndCreate call; a type listed twice adds its gems twice.
	/// </summary>
	public void DelAllType (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 1) {
			// 删除所有结构
			delDataList = new List<DefGem.SimpleGemData> ();
			for (int i = 0; i < _praList.Count; i++) {
				delDataList.AddRange (Main.scene.fight.gem.GetGemListDataType (_praList [i]));
			}
			
			if (delDataList != null) {
				Main.scene.fight.gem.DeleteAndCreate (delDataList, isRoundData);
			}
		}
	}

	/// <summary>
	/// Removes every gem of the same type as the picked gem; with no picked gem nothing happens and
	/// the cast still succeeds.
	/// </summary>
	public void DelAllPlayerSelectType (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_gem != null) {
			// 删除所有结构
			delDataList = Main.scene.fight.gem.GetGemListDataType (_gem.type);
			if (delDataList != null) {
				Main.scene.fight.gem.DeleteAndCreate (delDataList, isRoundData);
			}
		}
	}

	/// <summary>
	/// Removes only the picked gem, passed as a one-element list.
	/// </summary>
	public void DelOnePlayerSelect (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_gem != null) {
			// 删除所有结构
			delDataList = new List<DefGem.SimpleGemData> ();
			delDataList.Add (_gem.GetSimpleData ());
			if (delDataList != null) {
				Main.scene.fight.gem.DeleteAndCreate (delDataList, isRoundData);
			}
		}
	}
	
	/// <summary>
	/// Removes the single gem found by GetGemDate at the position given by _praList[0] and
	/// _praList[1].
	/// </summary>
	public void DelPos (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 2) {
			// 删除所有结构
			delDataList = new List<DefGem.SimpleGemData> ();
			delDataList.Add (Main.scene.fight.gem.GetGemDate (_praList [0], _praList [1]));
			if (delDataList != null) {
				Main.scene.fight.gem.DeleteAndCreate (delDataList, isRoundData);
			}
		}
	}
	
	/// <summary>
	/// Removes up to _praList[0] random gems whose type is one of the remaining entries. Board gems
	/// are drawn without replacement, kept only if their type is allowed, and drawing stops as soon
	/// as the kept count equals the target or the board snapshot is used up; [3, 1, 2] removes
	/// three gems of type 1 or 2, or all of them if fewer exist.
	/// </summary>
	public void DelNumRandomType (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 1) {
			delDataList = new List<DefGem.SimpleGemData> ();
			// 消除一种类型的随机个数
			List<DefGem.SimpleGemData> currentList = Main.scene.fight.gem.GetGemDateList ();
			List<int> allowGemType = _praList.GetRange (1, _praList.Count - 1);

			while (true) {
				int random = Random.Range (0, currentList.Count);
				if (IsRandomType (currentList [random].type, allowGemType)) {
					delDataList.Add (currentList [random]);
				}
				currentList.RemoveAt (random);

				// 检测消除数量
				if (delDataList.Count == _praList [0]) {
					break;
				}
				// 检测消除数量
				if (currentList.Count == 0) {
					break;
				}
			}

			if (delDataList != null) {
				Main.scene.fight.gem.DeleteAndCreate (delDataList, isRoundData);
			}
		}
	}
	
	/// <summary>
	/// Removes the picked gem's neighbourhood from GetGemListDataNear when the picked type is in
	/// allowSelectTypeList or the list is empty; otherwise the cast fails. Unlike
	/// DelPlayerSelectUpAndDown, an empty filter here means no restriction.
	/// </summary>
	public void DelNine (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_gem != null) {
			if(allowSelectTypeList != null && IsRandomType(_gem.type, allowSelectTypeList))
			{
				// 消除9宫图
				delDataList = Main.scene.fight.gem.GetGemListDataNear (_gem.col, _gem.row);
				if (delDataList != null) {
					Main.scene.fight.gem.DeleteAndCreate (delDataList, isRoundData);
				}
			}
			else if(allowSelectTypeList == null || allowSelectTypeList.Count == 0)
			{
				// 没有附带任何参数 是普通的消除9宫图
				delDataList = Main.scene.fight.gem.GetGemListDataNear (_gem.col, _gem.row);
				if (delDataList != null) {
					Main.scene.fight.gem.DeleteAndCreate (delDataList, isRoundData);
				}
			}
			else
			{
				isCastingComplete = false;
				Debug.Log ("选择宝石错误");
			}
		}
	}
	
	/// <summary>
	/// Removes the picked gem's neighbourhood but keeps the picked gem itself: the first entry
	/// matching its column and row is taken out of the list before deletion. No type filter is
	/// applied.
	/// </summary>
	public void DelEight (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_gem != null) {
			// 消除8宫图
			delDataList = Main.scene.fight.gem.GetGemListDataNear (_gem.col, _gem.row);
			if (delDataList != null) {
				for (int i = 0; i < delDataList.Count; i++) {
					if (delDataList [i].col == _gem.col && delDataList [i].row == _gem.row) {
						delDataList.RemoveAt (i);
						break;
					}
				}
				
				Main.scene.fight.gem.DeleteAndCreate (delDataList, isRoundData);
			}
		}
	}
	
	/// <summary>
	/// Random.Range(0, DefFight.COL) yields 0 to 7, so the board here is treated as 8 by 8.
	/// </summary>
	public void DelRandomNine (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		// 消除9宫图
		int col = Random.Range (0, DefFight.COL);
		int row = Random.Range (0, DefFight.ROW);
		delDataList = Main.scene.fight.gem.GetGemListDataNear (col, row);
		if (delDataList != null) {
			Main.scene.fight.gem.DeleteAndCreate (delDataList, isRoundData);
		}
	}
	
	/// <summary>
	/// Random-centre version of DelEight: the chosen centre cell is dropped from its own
	/// neighbourhood before deletion.
	/// </summary>
	public void DelRandomEight (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		// 消除8宫图
		int col = Random.Range (0, DefFight.COL);
		int row = Random.Range (0, DefFight.ROW);
		delDataList = Main.scene.fight.gem.GetGemListDataNear (col, row);
		if (delDataList != null) {
			for (int i = 0; i < delDataList.Count; i++) {
				if (delDataList [i].col == col && delDataList [i].row == row) {
					delDataList.RemoveAt (i);
					break;
				}
			}
			
			Main.scene.fight.gem.DeleteAndCreate (delDataList, isRoundData);
		}
	}
	
	/// <summary>
	/// Removes every gem in each row number listed in _praList, in one DeleteAndCreate call.
	/// </summary>
	public void DelRow (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 1) {
			// 删除所有结构
			delDataList = new List<DefGem.SimpleGemData> ();
			for (int i = 0; i < _praList.Count; i++) {
				delDataList.AddRange (Main.scene.fight.gem.GetGemListDataRow (_praList [i]));
			}
			
			if (delDataList != null) {
				Main.scene.fight.gem.DeleteAndCreate (delDataList, isRoundData);
			}
		}
	}
	
	/// <summary>
	/// Removes _praList[0] rows around the picked gem's row, in the order GetRowNumList builds with
	/// rule _praList[1].
	/// </summary>
	public void DelPlayerSelectRow (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_gem != null && _praList != null && _praList.Count >= 2) {
			delDataList = new List<DefGem.SimpleGemData> ();
			List<int> rowList = GetRowNumList (_gem.row, _praList [0], _praList [1]);
			for (int i = 0; i < rowList.Count; i++) {
				delDataList.AddRange (Main.scene.fight.gem.GetGemListDataRow (rowList [i]));
			}
			
			if (delDataList != null) {
				Main.scene.fight.gem.DeleteAndCreate (delDataList, isRoundData);
			}
		}
	}
	
	/// <summary>
	/// Keeps _praList[0] distinct rows chosen at random: starting from rows 0 to 7 it discards 8
	/// minus that many at random, so 3 discards five and leaves three. A value of 8 or more
	/// discards nothing and clears all eight rows.
	/// </summary>
	public void DelRandomRow (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 1) {
			List<int> rowAllList = new List<int> ();
			for (int i = 0; i < 8; i++) {
				rowAllList.Add (i);
			}
			for (int i = 0; i < 8 - _praList[0]; i++) {
				rowAllList.RemoveAt(Random.Range(0, rowAllList.Count));
			}
			delDataList = new List<DefGem.SimpleGemData> ();
			for (int i = 0; i < rowAllList.Count; i++) {
				delDataList.AddRange (Main.scene.fight.gem.GetGemListDataRow (rowAllList [i]));
			}
			
			if (delDataList != null) {
				Main.scene.fight.gem.DeleteAndCreate (delDataList, isRoundData);
			}
		}
	}
	
	/// <summary>
	/// Column counterpart of DelRow: every gem in each listed column.
	/// </summary>
	public void DelCol (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 1) {
			// 删除所有结构
			delDataList = new List<DefGem.SimpleGemData> ();
			for (int i = 0; i < _praList.Count; i++) {
				delDataList.AddRange (Main.scene.fight.gem.GetGemListDataCol (_praList [i]));
			}
			
			if (delDataList != null) {
				Main.scene.fight.gem.DeleteAndCreate (delDataList, isRoundData);
			}
		}
	}
	
	/// <summary>
	/// Column counterpart of DelPlayerSelectRow, with the column list built by GetColNumList.
	/// </summary>
	public void DelPlayerSelectCol (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_gem != null && _praList != null && _praList.Count >= 2) {
			delDataList = new List<DefGem.SimpleGemData> ();
			List<int> colList = GetColNumList (_gem.col, _praList [0], _praList [1]);
			for (int i = 0; i < colList.Count; i++) {
				delDataList.AddRange (Main.scene.fight.gem.GetGemListDataCol (colList [i]));
			}
			
			if (delDataList != null) {
				Main.scene.fight.gem.DeleteAndCreate (delDataList, isRoundData);
			}
		}
	}
	
	/// <summary>
	/// Column counterpart of DelRandomRow: keeps _praList[0] of the columns 0 to 7 at random and
	/// removes every gem in them.
	/// </summary>
	public void DelRandomCol (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 1) {
			List<int> colAllList = new List<int> ();
			for (int i = 0; i < 8; i++) {
				colAllList.Add (i);
			}
			for (int i = 0; i < 8 - _praList[0]; i++) {
				colAllList.RemoveAt(Random.Range(0, colAllList.Count));
			}
			delDataList = new List<DefGem.SimpleGemData> ();
			for (int i = 0; i < colAllList.Count; i++) {
				delDataList.AddRange (Main.scene.fight.gem.GetGemListDataCol (colAllList [i]));
			}
			
			if (delDataList != null) {
				Main.scene.fight.gem.DeleteAndCreate (delDataList, isRoundData);
			}
		}
	}

	/// <summary>
	/// Removes the gems in the picked gem's column whose row lies within _praList[0] of the picked
	/// row, inclusive: row 4 with reach 2 takes rows 2 to 6. The picked type must be in
	/// allowSelectTypeList, so an empty filter or a missing gem fails the cast.
	/// </summary>
	public void DelPlayerSelectUpAndDown (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_gem != null && _praList != null && allowSelectTypeList != null && IsRandomType (_gem.type, allowSelectTypeList)) {
			int count = _praList [0];

			delDataList = new List<DefGem.SimpleGemData> ();
			List<DefGem.SimpleGemData> currentList = Main.scene.fight.gem.GetGemListDataCol (_gem.col);
			if (currentList != null) {
				for (int i = 0; i < currentList.Count; i++) {
					if (currentList [i].row <= _gem.row + count
						&& currentList [i].row >= _gem.row - count) {
						delDataList.Add (currentList [i]);
					}
				}
			}
			if (delDataList != null) {
				Main.scene.fight.gem.DeleteAndCreate (delDataList, isRoundData);
			}
		} else {
			isCastingComplete = false;
			Debug.Log ("选择宝石错误");
		}
	}
	
	/// <summary>
	/// Horizontal counterpart: gems in the picked gem's row whose column is within _praList[0] of
	/// it, under the same type check and failure rule.
	/// </summary>
	public void DelPlayerSelectLeftAndRight (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_gem != null && _praList != null && allowSelectTypeList != null && IsRandomType (_gem.type, allowSelectTypeList)) {
			int count = _praList [0];
			
			delDataList = new List<DefGem.SimpleGemData> ();
			List<DefGem.SimpleGemData> currentList = Main.scene.fight.gem.GetGemListDataRow (_gem.row);
			if (currentList != null) {
				for (int i = 0; i < currentList.Count; i++) {
					if (currentList [i].col <= _gem.col + count
						&& currentList [i].col >= _gem.col - count) {
						delDataList.Add (currentList [i]);
					}
				}
			}
			if (delDataList != null) {
				Main.scene.fight.gem.DeleteAndCreate (delDataList, isRoundData);
			}
		} else {
			isCastingComplete = false;
			Debug.Log ("选择宝石错误");
		}
	}

	// 宝石类--------------------------------------------------------
	// 交换宝石类型：
	public void ChangeOnePlayerSelect (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		// The picked gem must pass the allowSelectTypeList check; it then becomes one type drawn
		// from the whole parameter list, otherwise the cast fails.
		if (_gem != null && _praList != null && allowSelectTypeList != null && IsRandomType (_gem.type, allowSelectTypeList)) {
			Main.scene.fight.gem.ChangeType (_gem.col, _gem.row, GetRandomGemType (_praList));
		} else {
			isCastingComplete = false;
			Debug.Log ("选择宝石错误");
		}
	}

	/// <summary>
	/// _praList[0] and [1] locate a gem through GetGem, and the rest of the list supplies the
	/// candidate new types; if no gem is found there nothing changes.
	/// </summary>
	public void ChangePos (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if(_praList != null && _praList.Count >= 3)
		{
			List<int> changeGemType = _praList.GetRange (2, _praList.Count - 2);
			FightGemObj changeGem = Main.scene.fight.gem.GetGem (_praList [0], _praList [1]);

			if(changeGem != null)
			{
				Main.scene.fight.gem.ChangeType (changeGem.col, changeGem.row, GetRandomGemType (changeGemType));
			}
		}
	}

	/// <summary>
	/// Changes every gem in row _praList[0], drawing a new type from the remaining entries
	/// separately for each gem, so one row can end up with several types.
	/// </summary>
	public void ChangeRow (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if(_praList != null && _praList.Count >= 2)
		{
			List<int> changeGemType = _praList.GetRange (1, _praList.Count - 1);
			List<DefGem.SimpleGemData> changeDataList = Main.scene.fight.gem.GetGemListDataRow (_praList [0]);
			if(changeDataList != null)
			{
				for(int i = 0;i < changeDataList.Count;i++)
				{
				Main.scene.fight.gem.ChangeType (changeDataList[i].col, changeDataList[i].row, GetRandomGemType (changeGemType));
				}
			}
		}
	}

	/// <summary>
	/// _praList[0] is the row count and [1] the GetRowNumList rule; entries from index 2 on are the
	/// candidate types, drawn once per gem.
	/// </summary>
	public void ChangePlayerSelectRow (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if(_gem != null && _praList != null && _praList.Count >= 3)
		{
			List<DefGem.SimpleGemData> changeGemListData = new List<DefGem.SimpleGemData>();
			List<int> rowList = GetRowNumList (_gem.row, _praList [0], _praList [1]);
			for (int i = 0; i < rowList.Count; i++) {
				changeGemListData.AddRange (Main.scene.fight.gem.GetGemListDataRow (rowList [i]));
			}

			if(changeGemListData != null)
			{
				List<int> changeGemType = _praList.GetRange (2, _praList.Count - 2);
				
				for(int i = 0; i < changeGemListData.Count; i++)
				{
					Main.scene.fight.gem.ChangeType (changeGemListData [i].col, changeGemListData [i].row, 
                    GetRandomGemType (changeGemType));
				}
			}
		}
	}
	
	/// <summary>
	/// _praList[0] is how many of rows 0 to 7 are kept at random, as in DelRandomRow; each gem in
	/// those rows gets a type drawn from entries 1 onward.
	/// </summary>
	public void ChangeRandomRow (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 2) {
			List<DefGem.SimpleGemData> changeGemListData = new List<DefGem.SimpleGemData>();

			List<int> rowAllList = new List<int> ();
			for (int i = 0; i < 8; i++) {
				rowAllList.Add (i);
			}
			for (int i = 0; i < 8 - _praList[0]; i++) {
				rowAllList.RemoveAt(Random.Range(0, rowAllList.Count));
			}

			for (int i = 0; i < rowAllList.Count; i++) {
				changeGemListData.AddRange (Main.scene.fight.gem.GetGemListDataRow (rowAllList [i]));
			}

			if(changeGemListData != null)
			{
				List<int> changeGemType = _praList.GetRange (1, _praList.Count - 1);
				for(int i = 0; i < changeGemListData.Count; i++)
				{
					Main.scene.fight.gem.ChangeType (changeGemListData [i].col, changeGemListData [i].row, GetRandomGemType (changeGemType));
				}
			}
		}
	}
	
	/// <summary>
	/// Column version of ChangeRow: column _praList[0], candidate types from index 1, one draw per
	/// gem.
	/// </summary>
	public void ChangeCol (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if(_praList != null && _praList.Count >= 2)
		{
			List<int> changeGemType = _praList.GetRange (1, _praList.Count - 1);
			List<DefGem.SimpleGemData> changeDataList = Main.scene.fight.gem.GetGemListDataCol (_praList [0]);
			if(changeDataList != null)
			{
				for(int i = 0;i < changeDataList.Count;i++)
				{
					Main.scene.fight.gem.ChangeType (changeDataList[i].col, changeDataList[i].row, GetRandomGemType (changeGemType));
				}
			}
		}
	}
	
	/// <summary>
	/// Column version of ChangePlayerSelectRow, with columns built by GetColNumList.
	/// </summary>
	public void ChangePlayerSelectCol (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if(_gem != null && _praList != null && _praList.Count >= 3)
		{
			List<DefGem.SimpleGemData> changeGemListData = new List<DefGem.SimpleGemData>();
			List<int> colList = GetColNumList (_gem.col, _praList [0], _praList [1]);
			for (int i = 0; i < colList.Count; i++) {
				changeGemListData.AddRange (Main.scene.fight.gem.GetGemListDataCol (colList [i]));
			}

			if(changeGemListData != null)
			{
				List<int> changeGemType = _praList.GetRange (2, _praList.Count - 2);
				
				for(int i = 0;i < changeGemListData.Count;i++)
				{
					Main.scene.fight.gem.ChangeType (changeGemListData [i].col, changeGemListData [i].row, GetRandomGemType (changeGemType));
				}
			}
		}
	}
	
	/// <summary>
	/// Column version of ChangeRandomRow: random columns from 0 to 7, candidate types from index 1.
	/// </summary>
	public void ChangeRandomCol (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 2) {
			List<DefGem.SimpleGemData> changeGemListData = new List<DefGem.SimpleGemData>();
			
			List<int> colAllList = new List<int> ();
			for (int i = 0; i < 8; i++) {
				colAllList.Add (i);
			}
			for (int i = 0; i < 8 - _praList[0]; i++) {
				colAllList.RemoveAt(Random.Range(0, colAllList.Count));
			}
			
			for (int i = 0; i < colAllList.Count; i++) {
				changeGemListData.AddRange (Main.scene.fight.gem.GetGemListDataCol (colAllList [i]));
			}
			
			if(changeGemListData != null)
			{
			List<int> changeGemType = _praList.GetRange (1, _praList.Count - 1);
				for(int i = 0; i < changeGemListData.Count; i++)
				{
					Main.scene.fight.gem.ChangeType (changeGemListData [i].col, changeGemListData [i].row, GetRandomGemType (changeGemType));
				}
			}
		}
	}

	/// <summary>
	/// Turns every gem sharing the picked gem's type into type _praList[0] with one list-based
	/// ChangeType call.
	/// </summary>
	public void ChangePlayerSelectTypeToB (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_gem != null && _praList != null && _praList.Count >= 1) {
			List<DefGem.SimpleGemData> currentList = Main.scene.fight.gem.GetGemListDataType (_gem.type);
			if (currentList != null) {
				Main.scene.fight.gem.ChangeType (currentList, _praList[0]);
			}
		}
	}

	/// <summary>
	/// Turns every gem of type _praList[0] into type _praList[1].
	/// </summary>
	public void ChangeAToB (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 2) {
			List<DefGem.SimpleGemData> currentList = Main.scene.fight.gem.GetGemListDataType (_praList[0]);
			if (currentList != null) {
				Main.scene.fight.gem.ChangeType (currentList, _praList[1]);
			}
		}
	}

	/// <summary>
	/// Turns up to _praList[0] random gems of type _praList[1] into type _praList[2]. Gems are
	/// drawn without replacement and the loop stops once the source list runs out, so asking for 5
	/// when only 3 exist changes those 3.
	/// </summary>
	public void ChangeNumAToB (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 3) {
			int num = _praList [0];
			List<DefGem.SimpleGemData> currentList = Main.scene.fight.gem.GetGemListDataType (_praList[1]);
			List<DefGem.SimpleGemData> changeNumList = new List<DefGem.SimpleGemData> ();

			if (currentList != null) {
				for (int i = 0; i < num; i++) {
					if(currentList.Count > 0)
					{
						int index = Random.Range(0, currentList.Count);
						changeNumList.Add(currentList[index]);
						currentList.RemoveAt(index);
						
						if(currentList.Count == 0)
						{
							break;
						}
					}
				}
				Main.scene.fight.gem.ChangeType (changeNumList, _praList[2]);
			}
		}
	}
	
	/// <summary>
	/// Like ChangeNumAToB, but the count is selectGemNum plus _praList[0]: a stored count of 3 and
	/// an entry of 2 change up to 5 gems. Without an earlier SelectNum step the count reset in
	/// Casting, 0, is used.
	/// </summary>
	public void ChangeSelectNumAToB (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 3) {
			int num = selectGemNum + _praList [0];

			List<DefGem.SimpleGemData> currentList = Main.scene.fight.gem.GetGemListDataType (_praList[1]);
			List<DefGem.SimpleGemData> changeNumList = new List<DefGem.SimpleGemData> ();
			
			if (currentList != null) {
				for (int i = 0; i < num; i++) {
					if(currentList.Count > 0)
					{
						int index = Random.Range(0, currentList.Count);
						changeNumList.Add(currentList[index]);
						currentList.RemoveAt(index);

						if(currentList.Count == 0)
						{
							break;
						}
					}
				}
				Main.scene.fight.gem.ChangeType (changeNumList, _praList[2]);
			}
		}
	}
	
	/// <summary>
	/// Up to _praList[0] random gems of the picked gem's type become type _praList[1], sampled
	/// without replacement.
	/// </summary>
	public void ChangeNumPlayerSelectTypeToB (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_gem != null && _praList != null && _praList.Count >= 2) {
			int num = _praList [0];
			List<DefGem.SimpleGemData> currentList = Main.scene.fight.gem.GetGemListDataType (_gem.type);
			List<DefGem.SimpleGemData> changeNumList = new List<DefGem.SimpleGemData> ();
			
			if (currentList != null) {
				for (int i = 0; i < num; i++) {
					if(currentList.Count > 0)
					{
						int index = Random.Range(0, currentList.Count);
						changeNumList.Add(currentList[index]);
						currentList.RemoveAt(index);
						
						if(currentList.Count == 0)
						{
							break;
						}
					}
				}
				Main.scene.fight.gem.ChangeType (changeNumList, _praList[1]);
			}
		}
	}
	
	/// <summary>
	/// Count is _praList[0] plus selectGemNum; the source is the picked gem's type and the target
	/// _praList[1].
	/// </summary>
	public void ChangeSelectNumPlayerSelectTypeToB (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_gem != null && _praList != null && _praList.Count >= 2) {
			int num = _praList [0] + selectGemNum;
			List<DefGem.SimpleGemData> currentList = Main.scene.fight.gem.GetGemListDataType (_gem.type);
			List<DefGem.SimpleGemData> changeNumList = new List<DefGem.SimpleGemData> ();
			
			if (currentList != null) {
				for (int i = 0; i < num; i++) {
					if(currentList.Count > 0)
					{
						int index = Random.Range(0, currentList.Count);
						changeNumList.Add(currentList[index]);
						currentList.RemoveAt(index);
						
						if(currentList.Count == 0)
						{
							break;
						}
					}
				}
				Main.scene.fight.gem.ChangeType (changeNumList, _praList[1]);
			}
		}
	}

	/// <summary>
	/// The source type is drawn once from entries 1 onward, then up to _praList[0] gems of it take
	/// the picked gem's type. Only that one type is sampled, so if it has no gems on the board
	/// nothing changes even when other listed types do.
	/// </summary>
	public void ChangeNumRandomTypeToPlayerSelectType (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_gem != null && _praList != null && _praList.Count >= 2) {
			int num = _praList [0];
			List<int> changeGemType = _praList.GetRange (1, _praList.Count - 1);
			List<DefGem.SimpleGemData> currentList = Main.scene.fight.gem.GetGemListDataType (GetRandomGemType(changeGemType));
			List<DefGem.SimpleGemData> changeNumList = new List<DefGem.SimpleGemData> ();
			
			if (currentList != null) {
				for (int i = 0; i < num; i++) {
					if(currentList.Count > 0)
					{
						int index = Random.Range(0, currentList.Count);
						changeNumList.Add(currentList[index]);
						currentList.RemoveAt(index);
						
						if(currentList.Count == 0)
						{
							break;
						}
					}
				}
				Main.scene.fight.gem.ChangeType (changeNumList, _gem.type);
			}
		}
	}
	
	/// <summary>
	/// Layout is [count, target type, candidate source types...]. One source type is drawn for the
	/// whole step, and up to count of its gems become the target type.
	/// </summary>
	public void ChangeNumRandomTypeToB (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 3) {
			int num = _praList [0];
			List<int> changeGemType = _praList.GetRange (2, _praList.Count - 2);
			List<DefGem.SimpleGemData> currentList = Main.scene.fight.gem.GetGemListDataType (GetRandomGemType(changeGemType));
			List<DefGem.SimpleGemData> changeNumList = new List<DefGem.SimpleGemData> ();
			
			if (currentList != null) {
				for (int i = 0; i < num; i++) {
					if(currentList.Count > 0)
					{
						int index = Random.Range(0, currentList.Count);
						changeNumList.Add(currentList[index]);
						currentList.RemoveAt(index);
						
						if(currentList.Count == 0)
						{
							break;
						}
					}
				}
				Main.scene.fight.gem.ChangeType (changeNumList, _praList[1]);
			}
		}
	}
	
	/// <summary>
	/// Unlike ChangeNumRandomTypeToB, a new source type is drawn for every pick, and duplicates are
	/// filtered by board position. The count is first capped at the number of gems of the listed
	/// types, and the loop ends once that many distinct gems are collected.
	/// </summary>
	public void ChangeNumRandomGemToB (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 3) {
			int num = _praList [0];
			List<int> changeGemType = _praList.GetRange (2, _praList.Count - 2);
			List<DefGem.SimpleGemData> changeNumList = new List<DefGem.SimpleGemData> ();
			int available = 0;
			// A HashSet counts each listed type once; a duplicate would otherwise raise the cap
			// above the real number of distinct gems, and the loop below could never collect that
			// many.
			foreach (int type in new HashSet<int> (changeGemType)) {
				available += Main.scene.fight.gem.GetGemListDataType (type).Count;
			}
			if (num > available) {
				num = available;
			}
			
			// Without this return a zero count would still change one gem, because the loop adds a
			// pick before it tests the count.
			if(num <= 0)
				return;
			
			while (true) {
				// 随机出一个类型
				List<DefGem.SimpleGemData> currentList = Main.scene.fight.gem.GetGemListDataType (GetRandomGemType(changeGemType));
				if (currentList != null && currentList.Count > 0) {
					int index = Random.Range(0, currentList.Count);
					
					// The first pick goes straight in; the scan below then meets it at index 0 and
					// stops, so it is not added twice. Later picks are appended only when the scan
					// reaches the last entry without a matching column and row.
					if (changeNumList.Count == 0) {
						changeNumList.Add (currentList [index]);
					}
					for (int i = 0; i < changeNumList.Count; i++) {
						if (changeNumList [i].col == currentList [index].col && changeNumList [i].row == currentList [index].row) {
							break;
						} else if (i == changeNumList.Count - 1) {
							changeNumList.Add (currentList [index]);
						}
					}
				}
				
				// The loop ends only through this test, which the cap keeps reachable: with two
				// type-1 gems and one type-2 gem, a request of 5 is cut to 3.
				if (changeNumList.Count >= num) {
					break;
				}
			}
			
			Main.scene.fight.gem.ChangeType (changeNumList, _praList[1]);
		}
	}
	
	/// <summary>
	/// Count is selectGemNum plus _praList[0]; one source type is drawn from entries 1 onward, and
	/// the target is the picked gem's type.
	/// </summary>
	public void ChangeSelectNumRandomTypeToPlayerSelectType (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_gem != null && _praList != null && _praList.Count >= 2) {
			int num = _praList [0] + selectGemNum;
			List<int> changeGemType = _praList.GetRange (1, _praList.Count - 1);
			List<DefGem.SimpleGemData> currentList = Main.scene.fight.gem.GetGemListDataType (GetRandomGemType(changeGemType));
			List<DefGem.SimpleGemData> changeNumList = new List<DefGem.SimpleGemData> ();
			
			if (currentList != null) {
				for (int i = 0; i < num; i++) {
					if(currentList.Count > 0)
					{
						int index = Random.Range(0, currentList.Count);
						changeNumList.Add(currentList[index]);
						currentList.RemoveAt(index);
						
						if(currentList.Count == 0)
						{
							break;
						}
					}
				}
				Main.scene.fight.gem.ChangeType (changeNumList, _gem.type);
			}
		}
	}
	
	/// <summary>
	/// Layout is [extra count, target type, candidate source types...]; the count adds selectGemNum
	/// and one source type is drawn for the whole step.
	/// </summary>
	public void ChangeSelectNumRandomTypeToB (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 3) {
			int num = _praList [0] + selectGemNum;
			List<int> changeGemType = _praList.GetRange (2, _praList.Count - 2);
			List<DefGem.SimpleGemData> currentList = Main.scene.fight.gem.GetGemListDataType (GetRandomGemType(changeGemType));
			List<DefGem.SimpleGemData> changeNumList = new List<DefGem.SimpleGemData> ();
			
			if (currentList != null) {
				for (int i = 0; i < num; i++) {
					if(currentList.Count > 0)
					{
						int index = Random.Range(0, currentList.Count);
						changeNumList.Add(currentList[index]);
						currentList.RemoveAt(index);
						
						if(currentList.Count == 0)
						{
							break;
						}
					}
				}
				Main.scene.fight.gem.ChangeType (changeNumList, _praList[1]);
			}
		}
	}

	/// <summary>
	/// Every gem of type _praList[0] gets its own draw from entries 1 onward, so the converted gems
	/// can split across several types.
	/// </summary>
	public void ChangeAToRandomType (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 2) {
			List<int> changeGemType = _praList.GetRange (1, _praList.Count - 1);
			List<DefGem.SimpleGemData> currentList = Main.scene.fight.gem.GetGemListDataType (_praList[0]);
			if (currentList != null) {
				for(int i = 0; i < currentList.Count; i++)
				{
					Main.scene.fight.gem.ChangeType (currentList[i].col, currentList[i].row, GetRandomGemType(changeGemType));
				}
			}
		}
	}

	/// <summary>
	/// Every gem sharing the picked type gets a new type drawn per gem from the whole parameter
	/// list.
	/// </summary>
	public void ChangePlayerSelectTypeToRandomType (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_gem != null && _praList != null && _praList.Count >= 1) {
			List<DefGem.SimpleGemData> currentList = Main.scene.fight.gem.GetGemListDataType (_gem.type);
			if (currentList != null) {
				for(int i = 0; i < currentList.Count; i++)
				{
					Main.scene.fight.gem.ChangeType (currentList[i].col, currentList[i].row, GetRandomGemType(_praList));
				}
			}
		}
	}

	/// <summary>
	/// Samples up to _praList[0] gems of type _praList[1] without replacement, then gives each one
	/// a separate random type from entries 2 onward. The Count check makes extra iterations do
	/// nothing once the source list is empty.
	/// </summary>
	public void ChangeNumAToRandomType (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 3) {
			int num = _praList [0];
			List<int> changeGemType = _praList.GetRange (2, _praList.Count - 2);
			List<DefGem.SimpleGemData> currentList = Main.scene.fight.gem.GetGemListDataType (_praList[1]);
			List<DefGem.SimpleGemData> changeNumList = new List<DefGem.SimpleGemData> ();
			
			if (currentList != null) {
				for (int i = 0; i < num; i++) {
					if(currentList.Count > 0)
					{
						int index = Random.Range(0, currentList.Count);
						changeNumList.Add(currentList[index]);
						currentList.RemoveAt(index);
					}
				}
				
				for(int i = 0;i < changeNumList.Count;i++)
				{
					Main.scene.fight.gem.ChangeType(changeNumList[i].col, changeNumList[i].row, GetRandomGemType(changeGemType));
				}
			}
		}
	}
	
	/// <summary>
	/// Source is the picked gem's type, count _praList[0], candidates from index 1; each picked gem
	/// draws its own new type.
	/// </summary>
	public void ChangeNumPlayerSelectTypeToRandomType (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_gem != null && _praList != null && _praList.Count >= 2) {
			int num = _praList [0];
			List<int> changeGemType = _praList.GetRange (1, _praList.Count - 1);
			List<DefGem.SimpleGemData> currentList = Main.scene.fight.gem.GetGemListDataType (_gem.type);
			List<DefGem.SimpleGemData> changeNumList = new List<DefGem.SimpleGemData> ();
			
			if (currentList != null) {
				for (int i = 0; i < num; i++) {
					if(currentList.Count > 0)
					{
						int index = Random.Range(0, currentList.Count);
						changeNumList.Add(currentList[index]);
						currentList.RemoveAt(index);
						
						if(currentList.Count == 0)
						{
							break;
						}
					}
				}
				
				for(int i = 0;i < changeNumList.Count;i++)
				{
					Main.scene.fight.gem.ChangeType(changeNumList[i].col, changeNumList[i].row, GetRandomGemType(changeGemType));
				}
			}
		}
	}
	
	/// <summary>
	/// ChangeNumAToRandomType with selectGemNum added to the count in _praList[0].
	/// </summary>
	public void ChangeSelectNumAToRandomType (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 3) {
			int num = _praList [0] + selectGemNum;
			List<int> changeGemType = _praList.GetRange (2, _praList.Count - 2);
			List<DefGem.SimpleGemData> currentList = Main.scene.fight.gem.GetGemListDataType (_praList[1]);
			List<DefGem.SimpleGemData> changeNumList = new List<DefGem.SimpleGemData> ();
			
			if (currentList != null) {
				for (int i = 0; i < num; i++) {
					if(currentList.Count > 0)
					{
						int index = Random.Range(0, currentList.Count);
						changeNumList.Add(currentList[index]);
						currentList.RemoveAt(index);
						
						if(currentList.Count == 0)
						{
							break;
						}
					}
				}
				
				for(int i = 0;i < changeNumList.Count;i++)
				{
					Main.scene.fight.gem.ChangeType(changeNumList[i].col, changeNumList[i].row, GetRandomGemType(changeGemType));
				}
			}
		}
	}
	
	/// <summary>
	/// ChangeNumPlayerSelectTypeToRandomType with selectGemNum added to the count in _praList[0].
	/// </summary>
	public void ChangeSelectNumPlayerSelectTypeToRandomType (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_gem != null && _praList != null && _praList.Count >= 2) {
			int num = _praList [0] + selectGemNum;
			List<int> changeGemType = _praList.GetRange (1, _praList.Count - 1);
			List<DefGem.SimpleGemData> currentList = Main.scene.fight.gem.GetGemListDataType (_gem.type);
			List<DefGem.SimpleGemData> changeNumList = new List<DefGem.SimpleGemData> ();
			
			if (currentList != null) {
				for (int i = 0; i < num; i++) {
					if(currentList.Count > 0)
					{
						int index = Random.Range(0, currentList.Count);
						changeNumList.Add(currentList[index]);
						currentList.RemoveAt(index);
						
						if(currentList.Count == 0)
						{
							break;
						}
					}
				}
				
				for(int i = 0;i < changeNumList.Count;i++)
				{
					Main.scene.fight.gem.ChangeType(changeNumList[i].col, changeNumList[i].row, GetRandomGemType(changeGemType));
				}
			}
		}
	}

	// 血量操作；
	public void Damage (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		// _praList[0] is the target code handled by SetDamage and _praList[1] the fixed amount.
		if (_praList != null && _praList.Count >= 2) {
			int peopleType = _praList [0];
			int damage = _praList [1];
			
			SetDamage (peopleType, damage);
		}
	}

	/// <summary>
	/// Damage is a percentage of the caster's attack, truncated: attack 80 at 150 deals 120.
	/// </summary>
	public void DamagePercent (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 2) {
			DefFight.FightPlayerData playerData = Main.scene.fight.data.GetPlayerData (currentController);
			int peopleType = _praList [0];
			int percent = _praList [1];
			int damage = (int)(playerData.attack * (percent / 100f));
			
			SetDamage (peopleType, damage);
		}
	}

	/// <summary>
	/// Damage grows with the stored count: selectGemNum times _praList[2] plus _praList[1], so 4
	/// gems, a multiplier of 10 and a base of 5 deal 45.
	/// </summary>
	public void DamageAdd (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 3) {
			int peopleType = _praList [0];
			int value = _praList [1];
			int mulValue = _praList [2];
			int damage = selectGemNum * mulValue + (int)(value);
			
			SetDamage (peopleType, damage);
		}
	}

	/// <summary>
	/// Both entries are percentages of the caster's attack: (selectGemNum * mul/100 + value/100) *
	/// attack. Four gems at 25 plus 50 with attack 200 gives (1 + 0.5) * 200 = 300; the float
	/// result is truncated when passed on.
	/// </summary>
	public void DamageAddByAtk(DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 3) {
			DefFight.FightPlayerData playerData = Main.scene.fight.data.GetPlayerData (currentController);
			int peopleType = _praList [0];
			int value = _praList [1];
			int mulValue = _praList [2];
			float damage = (selectGemNum * (mulValue / 100f) + value / 100f) * playerData.attack;
			
			SetDamage (peopleType, (int)damage);
		}
	}
	
	/// <summary>
	/// Target codes are relative to the caster: 0 hits both sides, 1 the caster, 2 the caster's
	/// opponent. Any other code applies nothing, and codes 1 and 2 also apply nothing when the
	/// caster is neither NPC nor PLAYER.
	/// </summary>
	private void SetDamage (int _target, int _damage)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_target == 0) {
			Main.scene.fight.data.Damage (DefFight.Controller.NPC, _damage);
			Main.scene.fight.data.Damage (DefFight.Controller.PLAYER, _damage);
		} else if (_target == 1) {
			if (currentController == DefFight.Controller.NPC) {
				Main.scene.fight.data.Damage (DefFight.Controller.NPC, _damage);
			} else if (currentController == DefFight.Controller.PLAYER) {
				Main.scene.fight.data.Damage (DefFight.Controller.PLAYER, _damage);
			}
		} else if (_target == 2) {
			if (currentController == DefFight.Controller.NPC) {
				Main.scene.fight.data.Damage (DefFight.Controller.PLAYER, _damage);
			} else if (currentController == DefFight.Controller.PLAYER) {
				Main.scene.fight.data.Damage (DefFight.Controller.NPC, _damage);
			}
		}
	}

	/// <summary>
	/// Heals a fixed amount, _praList[1], for the target code in _praList[0].
	/// </summary>
	public void Recovery (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 2) {
			int peopleType = _praList [0];
			int recovery = _praList [1];
			
			SetRecovery (peopleType, recovery);
		}
	}

	/// <summary>
	/// Heal size comes from the caster's attack, not hp: attack 80 at 50 percent heals 40.
	/// </summary>
	public void RecoveryPercent (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 2) {
			DefFight.FightPlayerData playerData = Main.scene.fight.data.GetPlayerData (currentController);
			int peopleType = _praList [0];
			int percent = _praList [1];
			int damage = (int)(playerData.attack * (percent / 100f));
			
			SetRecovery (peopleType, damage);
		}
	}
	
	/// <summary>
	/// Heal equals selectGemNum times _praList[2] plus _praList[1], the same formula as DamageAdd.
	/// </summary>
	public void RecoveryAdd (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 3) {
			int peopleType = _praList [0];
			int value = _praList [1];
			int mulValue = _praList [2];
			int damage = selectGemNum * mulValue + (int)(value);
			
			SetRecovery (peopleType, damage);
		}
	}

	/// <summary>
	/// Same attack-based formula as DamageAddByAtk. It has no guard of its own; after a failed step
	/// SetRecovery still stops it.
	/// </summary>
	public void RecoveryAddByAtk(DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (_praList != null && _praList.Count >= 3) {
			DefFight.FightPlayerData playerData = Main.scene.fight.data.GetPlayerData (currentController);
			int peopleType = _praList [0];
			int value = _praList [1];
			int mulValue = _praList [2];
			float damage = (selectGemNum * (mulValue / 100f) + value / 100f) * playerData.attack;
			
			SetRecovery (peopleType, (int)damage);
		}
	}
	
	/// <summary>
	/// Same target codes as SetDamage, routed to Recovery.
	/// </summary>
	private void SetRecovery (int _target, int _recovery)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_target == 0) {
			Main.scene.fight.data.Recovery (DefFight.Controller.NPC, _recovery);
			Main.scene.fight.data.Recovery (DefFight.Controller.PLAYER, _recovery);
		} else if (_target == 1) {
			if (currentController == DefFight.Controller.NPC) {
				Main.scene.fight.data.Recovery (DefFight.Controller.NPC, _recovery);
			} else if (currentController == DefFight.Controller.PLAYER) {
				Main.scene.fight.data.Recovery (DefFight.Controller.PLAYER, _recovery);
			}
		} else if (_target == 2) {
			if (currentController == DefFight.Controller.NPC) {
				Main.scene.fight.data.Recovery (DefFight.Controller.PLAYER, _recovery);
			} else if (currentController == DefFight.Controller.PLAYER) {
				Main.scene.fight.data.Recovery (DefFight.Controller.NPC, _recovery);
			}
		}
	}

	// 魔法操作；
	public void MagicAdd (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		// Entries are [target code, amount, energy type]; AddMagic passes the type before the
		// amount to the data layer.
		if (_praList != null && _praList.Count >= 3) {
			int target = _praList [0];
			int magic = _praList [1];
			int type = _praList [2];
			
			AddMagic (target, magic, type);
		}
	}
	
	/// <summary>
	/// Amount is _praList[1] plus the stored selectGemNum.
	/// </summary>
	public void MagicAddSum (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 3) {
			int target = _praList [0];
			int magic = _praList [1] + selectGemNum;
			int type = _praList [2];
			
			AddMagic (target, magic, type);
		}
	}

	/// <summary>
	/// Grants the caster, target code 1, each deleted gem's value as energy of that gem's type. It
	/// reads delDataList, so it only has an effect after a deletion step earlier in the same cast;
	/// otherwise the list is the empty one made in Casting.
	/// </summary>
	public void MagicAddDelete(DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
                int target = 1;
		
		if (delDataList != null) {
			for (int i = 0; i < delDataList.Count; i++) {
				AddMagic (target, delDataList [i].value, delDataList [i].type);
			}
		}
	}

	/// <summary>
	/// Target codes as in SetDamage; the data call takes the type before the amount.
	/// </summary>
	private void AddMagic (int _target, int _magic, int _type)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_target == 0) {
			Main.scene.fight.data.AddMagic (DefFight.Controller.NPC, _type, _magic);
			Main.scene.fight.data.AddMagic (DefFight.Controller.PLAYER, _type, _magic);
		} else if (_target == 1) {
			if (currentController == DefFight.Controller.NPC) {
				Main.scene.fight.data.AddMagic (DefFight.Controller.NPC, _type, _magic);
			} else if (currentController == DefFight.Controller.PLAYER) {
				Main.scene.fight.data.AddMagic (DefFight.Controller.PLAYER, _type, _magic);
			}
		} else if (_target == 2) {
			if (currentController == DefFight.Controller.NPC) {
				Main.scene.fight.data.AddMagic (DefFight.Controller.PLAYER, _type, _magic);
			} else if (currentController == DefFight.Controller.PLAYER) {
				Main.scene.fight.data.AddMagic (DefFight.Controller.NPC, _type, _magic);
			}
		}
	}
	
	/// <summary>
	/// Entries are [target code, amount, energy type].
	/// </summary>
	public void MagicMinus (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 3) {
			int target = _praList [0];
			int magic = _praList [1];
			int type = _praList [2];

			// 如果是保底属性的话
			if(type == 100)
			{
				// Type 100 is replaced by one of the five energy codes 1, 0, 2, 3 and 9, each with
				// chance one in five.
				List<int> allType = new List<int>();
				allType.Add(1);
				allType.Add(0);
				allType.Add(2);
				allType.Add(3);
				allType.Add(9);
				
				type = allType[Random.Range(0, allType.Count)];
			}

			MinusMagic (target, magic, type);
		}
	}
	
	/// <summary>
	/// Drain amount is _praList[1] plus selectGemNum; type 100 is passed on as it stands here,
	/// unlike in MagicMinus.
	/// </summary>
	public void MagicMinusSum (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 3) {
			int target = _praList [0];
			int magic = _praList [1] + selectGemNum;
			int type = _praList [2];
			
			MinusMagic (target, magic, type);
		}
	}
	
	/// <summary>
	/// Same target codes as AddMagic, routed to MinusMagic.
	/// </summary>
	private void MinusMagic (int _target, int _magic, int _type)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_target == 0) {
			Main.scene.fight.data.MinusMagic (DefFight.Controller.NPC, _type, _magic);
			Main.scene.fight.data.MinusMagic (DefFight.Controller.PLAYER, _type, _magic);
		} else if (_target == 1) {
			if (currentController == DefFight.Controller.NPC) {
				Main.scene.fight.data.MinusMagic (DefFight.Controller.NPC, _type, _magic);
			} else if (currentController == DefFight.Controller.PLAYER) {
				Main.scene.fight.data.MinusMagic (DefFight.Controller.PLAYER, _type, _magic);
			}
		} else if (_target == 2) {
			if (currentController == DefFight.Controller.NPC) {
				Main.scene.fight.data.MinusMagic (DefFight.Controller.PLAYER, _type, _magic);
			} else if (currentController == DefFight.Controller.PLAYER) {
				Main.scene.fight.data.MinusMagic (DefFight.Controller.NPC, _type, _magic);
			}
		}
	}

	/// <summary>
	/// Passes the caster, the target code and the exchange type straight to ExchangeMagicIMD, which
	/// decides what is swapped.
	/// </summary>
	public void MagicExchange (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 2) {
			int target = _praList [0];
			int exchangeType = _praList [1];
			Main.scene.fight.data.ExchangeMagicIMD (currentController, target, exchangeType);
		}
	}
	
	// BUFF类 ;
	public void AddBuff (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 3) {
			int prob = _praList [1];

			Main.monoTool.IsProbability (prob);
		}
	}

	public void ClearBuff (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 2) {
			int target = _praList [0];
			int buffID = _praList [1];
			DelBuff(target, buffID);
		}
	}

	public void ClearNumBuff (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 2) {
			int target = _praList [0];
			int buffNum = _praList [1];
			DelBuff(target, buffNum);
		}
	}

	public void ClearAllBuff (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 1) {
			int target = _praList [0];
			DelAllBuff(target);
		}
	}
	
	public void ClearAllDeBuff (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count >= 1) {
			int target = _praList [0];
			DelAllBuff(target, 2);
		}
	}
	
	public void ClearAllGoodBuff (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (_praList != null && _praList.Count >= 1) {
			int target = _praList [0];
			DelAllBuff(target, 1);
		}
	}

	private void DelBuff (int _target, int _buffID)
	{

	}

	private void DelAllBuff (int _target, int _buffType)
	{

	}
	
	private void DelAllBuff (int _target)
	{

	}

	private void DelNumBuff (int _target, int _num)
	{

	}

	/// <summary>
	/// Marks the cast as a restart and calls the controller's ReStart; Casting then skips
	/// MoveFinish. Steps listed after Reset still run, and the skill is still charged.
	/// </summary>
	public void Reset (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
        isRestart = true;

		Main.scene.fight.controller.ReStart ();
	}

	// 检测是否改变控制器
	private void CheckIsChangeController (DefSkill.SkillData _skillData, DefFight.Controller _controller)
	{
		if (Main.scene.fight != null) {
			DefFight.FightPlayerData playerData = Main.scene.fight.data.GetPlayerData (_controller);
			// Round 3 means a change unless the caster has more of some energy than that colour's
			// threshold; thresholds of 0 are ignored. roundRed 5 with red energy 6 blocks the
			// change, while red energy 5 does not. Round 1 always changes, round 2 never does, and
			// other values keep the false set at the start of Casting.
			if (_skillData.round == 3) {
				isChangeController = true;
				if (_skillData.roundRed > 0 && playerData.redEnergy > _skillData.roundRed) {
					isChangeController = false;
				}
				if (_skillData.roundBlue > 0 && playerData.blueEnergy > _skillData.roundBlue) {
					isChangeController = false;
				}
				if (_skillData.roundYellow > 0 && playerData.yellowEnergy > _skillData.roundYellow) {
					isChangeController = false;
				}
				if (_skillData.roundGreen > 0 && playerData.greenEnergy > _skillData.roundGreen) {
					isChangeController = false;
				}
				if (_skillData.roundPurple > 0 && playerData.purpleEnergy > _skillData.roundPurple) {
					isChangeController = false;
				}
			} else if (_skillData.round == 1) {
				isChangeController = true;
			} else if (_skillData.round == 2) {
				isChangeController = false;
			}
		}
	}
	
	/// <summary>
	/// Read after Casting; reports the decision for the latest cast, forced to false if that cast
	/// failed.
	/// </summary>
	public bool IsChangeController ()
	{
		return isChangeController;
	}

	/// <summary>
	/// Uniform pick from the list, so a repeated entry is proportionally likelier; an empty list
	/// has no valid index and the lookup throws ArgumentOutOfRangeException.
	/// </summary>
	private int GetRandomGemType (List<int> _randomList)
	{
		int random = Random.Range (0, _randomList.Count);
		return _randomList[random];
	}

	/// <summary>
	/// Linear membership test; an empty list matches nothing.
	/// </summary>
	private bool IsRandomType (int _type, List<int> _randomList)
	{
		for (int i = 0; i < _randomList.Count; i++) {
			if (_randomList [i] == _type) {
				return true;
			}
		}

		return false;
	}

	// _count = 1 是本行 ; _rule = 1 从右往左 , 2 从左往右 ; 
	private List<int> GetRowNumList (int _row, int _count, int _rule)
	{
		// Builds rows alternating outward from _row, starting on the side chosen by _rule. With
		// row 3 and count 4, rule 1 gives 3, 4, 2, 5 and rule 2 gives 3, 2, 4, 1. Any rule other
		// than 2 behaves as 1, a count of 1 or less yields only _row, and results are not clamped,
		// so row 0 with rule 2 and count 2 gives 0 and -1.
		List<int> rowList = new List<int> ();
		int plus = 1;
		int isRight = 1; // 1 右 2 左
		
		if (_rule == 2) {
			isRight = -1;
		}
		
		plus *= isRight;
		rowList.Add (_row);
		if (_count > 1) {
			for (int i = 1; i < _count; i++) {
				rowList.Add (_row + plus);
				// A step on the starting side is followed by the same distance on the other side;
				// a step on the other side is followed by one further on the starting side.
				if (plus * isRight < 0) {
					plus = Mathf.Abs (plus) + 1;
					plus *= isRight; 
				} else {
					plus *= -1;
				}
			}
		}

		return rowList;
	}

	// _count = 1 是本列 ; _rule = 1 从下往上 ,  2 从上往下; 
	private List<int> GetColNumList (int _col, int _count, int _rule)
	{
		// Same alternating pattern as GetRowNumList, applied to column numbers.
		List<int> colList = new List<int> ();
		int plus = 1;
		int isRight = 1; // 1 上 2 下
		
		if (_rule == 2) {
			isRight = -1;
		}
		
		plus *= isRight;
		colList.Add (_col);
		if (_count > 1) {
			for (int i = 1; i < _count; i++) {
				colList.Add (_col + plus);
				if (plus * isRight < 0) {
					plus = Mathf.Abs (plus) + 1;
					plus *= isRight; 
				} else {
					plus *= -1;
				}
			}
		}
		
		return colList;
	}

	private void AddBuff (DefSkill.SkillData _skillData, DefFight.Controller _controller)
	{

	}

	
	// 改变宝石状态值 火势 水势
	public void ChangeStateOfTheSameType (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		// Entries are [gem count, state]; that many distinct gems are drawn at random from the
		// whole board and given the state with one ChangeState call.
		if(_praList != null && _praList.Count >= 2)
		{
			int getGemCount = _praList[0];
			int state = _praList[1];

			List<DefGem.SimpleGemData> currentList = Main.scene.fight.gem.GetGemDateList ();
			List<DefGem.SimpleGemData> changeList = new List<DefGem.SimpleGemData> ();
			
			
			if (currentList != null) {
				for (int i = 0; i < getGemCount; i++) {
					int index = Random.Range (0, currentList.Count);
					
					changeList.Add (currentList [index]);
					currentList.RemoveAt (index);
				}

				Main.scene.fight.gem.ChangeState (changeList, state);
			}
		}
	}
	
	
	/// <summary>
	/// Every gem currently in state _praList[0] moves to state _praList[1]. The backwards loop lets
	/// RemoveAt run without skipping the entry that slides into the freed index.
	/// </summary>
	public void ChangeStateAToStateBOfTheSameType (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if(_praList != null && _praList.Count >= 2)
		{
			int fromState = _praList[0];
			int toState = _praList[1];
			
			List<DefGem.SimpleGemData> currentList = Main.scene.fight.gem.GetGemDateList ();
			List<DefGem.SimpleGemData> changeList = new List<DefGem.SimpleGemData> ();
			
			
			if (currentList != null) 
			{
				for (int i = currentList.Count - 1; i >= 0; i--) {
					if (currentList [i].state == fromState) {
						changeList.Add (currentList [i]);
						currentList.RemoveAt (i);
					}
				}
				
				Main.scene.fight.gem.ChangeState (changeList, toState);
			}
		}
	}

	/// <summary>
	/// Entries are [count, state, candidate types...]; count random distinct gems are passed with
	/// the state and the type list to the three-argument ChangeState overload.
	/// </summary>
	public void ChangeGemStateAndRandType (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count > 2) {
			int count = _praList[0];
			int state = _praList[1];
			List<int> randomTypeList = new List<int> ();
			for(int i = 2;i < _praList.Count;i++)
			{
				randomTypeList.Add(_praList[i]);
			}
			
			List<DefGem.SimpleGemData> stateDataList = Main.scene.fight.gem.GetGemDateList ();
			List<DefGem.SimpleGemData> switchDataList = new List<DefGem.SimpleGemData> ();
			
			if (stateDataList != null) {
				for (int i = 0; i < count; i++) {
					int random = Random.Range(0, stateDataList.Count);
					switchDataList.Add(stateDataList[random]);
					stateDataList.RemoveAt(random);
				}
				
				Main.scene.fight.gem.ChangeState (switchDataList, state, randomTypeList);
			}
		}
	}

	/// <summary>
	/// Needs exactly four entries: [from state, from type, to state, to type]. Only gems matching
	/// both state and type are collected, and the single target type travels as a one-element list
	/// to the same ChangeState overload.
	/// </summary>
	public void ChangeGemStateAAndTypeAToStateBAndTypeB (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		if (_praList != null && _praList.Count == 4) {
			int fromState = _praList[0];
			int fromType = _praList[1];
			int toState = _praList[2];
			List<int> randomTypeList = new List<int> ();
			randomTypeList.Add(_praList[3]);
			List<DefGem.SimpleGemData> stateDataList = Main.scene.fight.gem.GetGemDateList ();
			List<DefGem.SimpleGemData> switchDataList = new List<DefGem.SimpleGemData> ();
			
			if (stateDataList != null) {
				for (int i = stateDataList.Count - 1; i >= 0; i--) {
					if (stateDataList [i].state == fromState) {
						if (stateDataList [i].type == fromType) {
							switchDataList.Add (stateDataList [i]);
							stateDataList.RemoveAt (i);
						}
					}
				}

				Main.scene.fight.gem.ChangeState (switchDataList, toState, randomTypeList);
			}
		}
	}


	// 删除宝石状态值
	public void DelAllState (DefSkill.SkillData _skillData, List<int> _praList, FightGemObj _gem)
	{
		if (!isCastingComplete) {
			return;
		}
		
		// Removes and refills every gem whose state is _praList[0], and that list becomes
		// delDataList for a later MagicAddDelete.
		if (_praList != null) {
			// 删除所有状态
			delDataList = Main.scene.fight.gem.GetGemListDataState (_praList [0]);
			if (delDataList != null) {
				Main.scene.fight.gem.DeleteAndCreate (delDataList, isRoundData);
			}
		}
	}
}
