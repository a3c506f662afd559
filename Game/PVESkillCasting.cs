/*
 * Runs one skill for the side whose turn it is, by reading the skill's casting list and calling
 * this class's public handler method named by each entry through reflection. Each handler takes
 * the same three arguments, the skill data, that entry's integer parameters and the optionally
 * selected gem, and works against the shared fight state reached through Main.scene.fightPVE. The
 * handlers share per-cast state: a success flag that any handler can clear, a gem count set by the
 * SelectNum handlers and read by later ones, a list of gem types the player may select, and an
 * effect record that collects the touched cells, rows and columns. Because of that sharing, the
 * order of entries in the casting list matters. After all entries run, Casting either records the
 * use and reports completion, or reports failure.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;

/// <summary>
/// Every public handler below has the signature (SkillData, List&lt;int&gt; parList, PVEGemItem
/// gem). The meaning of parList is positional and differs from handler to handler, and the gem
/// argument is only used by the handlers that act on the player's selection.
/// </summary>
public class PVESkillCasting {

	/// <summary>
	/// Casting resets this to true. It becomes false when the skill has no ID or casting list, or
	/// when a selection handler gets a missing or disallowed gem. Most handlers return early once
	/// it is false, and at the end it decides between completion and SkillCastingFail.
	/// </summary>
	private bool isCastingComplete = true;  // 技能是否已经释放完成

	/// <summary>
	/// Created in Init and released in Destroy. For each casting entry Casting calls Check and then
	/// IsInvalid on it, and an entry that is invalid is skipped without failing the cast.
	/// </summary>
	private PVESkillInvalid invalid;

	/// <summary>
	/// Both sides are set at the start of each Casting. The target codes 1 (caster) and 2
	/// (opponent) used by the damage, recovery, magic and buff helpers are resolved against these
	/// two fields.
	/// </summary>
	private PVEDef.Controller currentPlayer;
	private PVEDef.Controller otherPlayer;

	/// <summary>
	/// Cleared at the start of every cast and filled only by SetAllowSelectType. IsAllowType
	/// returns false on an empty list, so a selection handler fails the cast unless a
	/// SetAllowSelectType entry comes before it in the same casting list.
	/// </summary>
	private List<int> allowSelectTypeList = new List<int>();
	
	/// <summary>
	/// Casting does not reset this. It is recomputed by CheckChangePlayer only on a normal cast and
	/// is forced to false on failure, so a cast that is not normal and succeeds keeps the previous
	/// value.
	/// </summary>
	private bool isChangePlayer;		// 是否换人
	/// <summary>
	/// Reset to 0 per cast. Example: SelectNumByMyMagic with red energy 17 and divisor 5 sets 3,
	/// and a following DamageAdd with add 25 and prepare 50 deals 25 * 3 + 50 = 125.
	/// </summary>
	private int gemNum;					// 操纵所有该类型数量，该数量可以给技能伤害，回复，改变宝石属性，改变魔法数量使用
	/// <summary>
	/// Set only by the Reset handler and cleared at the start of each cast. The manager reads it
	/// through IsReset.
	/// </summary>
	private bool isReset;				// 是否重置
	
	/// <summary>
	/// A fresh record is built for each cast. AddGem, AddRow and AddCol return the record and it is
	/// reassigned every time. It is handed to SaveData only when the cast completes.
	/// </summary>
	private DefEffect.SkillBuffEffectData effectData;

	public PVESkillCasting() {
		Init();
	}

	private void Init() {
		invalid = new PVESkillInvalid();
	}

	/// <summary>
	/// Sets invalid to null, so Casting must not be called on this instance afterwards, because
	/// invalid.Check would then throw.
	/// </summary>
	public void Destroy() {
		invalid.Destroy();
		invalid = null;
	}

	/// <summary>
	/// _isNormalCasting controls both the change-player check and AddCastingSkillInfo. _gem is the
	/// gem the player selected and may be null. A failed cast calls SkillCastingFail instead of the
	/// completion path.
	/// </summary>
	public void Casting(DefSkill.SkillData _skillData, bool _isNormalCasting, PVEGemItem _gem = null) {
		// The per-cast state is cleared before anything else so values left by the previous skill
		// cannot leak into this one.
		isCastingComplete = true;
		gemNum = 0;
		isReset = false;
		allowSelectTypeList.Clear();
		
		// Only PLAYER or NPC can cast. Any other value returns at once, with neither a completion
		// call nor a failure call.
		currentPlayer = Main.scene.fightPVE.player.GetCurrentPlayer();
		if (currentPlayer == PVEDef.Controller.PLAYER) {
			otherPlayer = PVEDef.Controller.NPC;
		} else if (currentPlayer == PVEDef.Controller.NPC) {
			otherPlayer = PVEDef.Controller.PLAYER;
		} else {
			return;
		}
		
		effectData = new DefEffect.SkillBuffEffectData();
		effectData.ID = _skillData.skillID;
		effectData.level = _skillData.level;
		effectData.type = 1;
		effectData.colList = new List<int>();
		effectData.rowList = new List<int>();
		effectData.gemList = new List<DefEffect.GemData>();
		// The effect record names the caster as player and the opposing side as target.
		if (currentPlayer == PVEDef.Controller.NPC) {
			effectData.player = DefEffect.TARGET.NPC;
			effectData.target = DefEffect.TARGET.PLAYER;
		} else if (currentPlayer == PVEDef.Controller.PLAYER) {
			effectData.player = DefEffect.TARGET.PLAYER;
			effectData.target = DefEffect.TARGET.NPC;
		}
		
		// This runs before any handler, so the round-3 energy thresholds are compared with the
		// energy the caster had before this skill's own effects.
		if (_isNormalCasting) {
			CheckChangePlayer(_skillData);
		}
		
		// Skill ID 0 or a null casting list fails the cast. A non-null but empty list runs no
		// handlers and still completes.
		if (_skillData.skillID != 0 && _skillData.castingList != null) {
			for (int i = 0; i < _skillData.castingList.Count; i++) {
				// The check is made per entry, so a single invalid function is skipped while the
				// other entries of the same skill still run.
				invalid.Check(_skillData, _skillData.castingList[i].function, currentPlayer, otherPlayer);
				bool b = invalid.IsInvalid();
				
				if (!b) {
					// GetMethod(string) finds only public members. Private helpers such as
					// SetDamage cannot be named by a casting entry, and a name that matches
					// nothing is ignored silently.
					MethodInfo methodInfo = this.GetType().GetMethod(_skillData.castingList[i].function);
					if (methodInfo != null) {
						// The argument array must match the three-parameter handler shape. Each
						// entry gets its own parList, while _gem is the same for every entry.
						object[] objPar = new object[] {_skillData, _skillData.castingList[i].parList, _gem};
						methodInfo.Invoke(this, objPar);
					}
				}
			}
		} else {
			isCastingComplete = false;
		}

		// On success the cast is counted and its effect record saved before the controller is
		// told, so those side effects are in place by the time SkillCatingComplete runs.
		if (isCastingComplete) {
			if (_isNormalCasting) {
				Main.scene.fightPVE.skill.AddCastingSkillInfo(currentPlayer, _skillData.skillID);
			}
			SaveSkillUseCount(currentPlayer, _skillData.skillID);
			Main.scene.fightPVE.skillBuffEffect.data.SaveData(effectData);
			Main.scene.fightPVE.controller.SkillCatingComplete(currentPlayer, _skillData.skillID, _skillData.level, _skillData.name, _skillData.isTirggerBuff);
			
			Debug.Log ("Skill " + _skillData.name + " : " + _skillData.des);
		} else {
			Debug.Log("技能释放失败 !!!");
			// A failed cast never requests a change of player, even if CheckChangePlayer set the
			// flag earlier in this call.
			isChangePlayer = false;
			Main.scene.fightPVE.controller.SkillCastingFail();
		}
	}
	
	// 设置允许选择宝石类型
	public void SetAllowSelectType(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// The types are appended, so several SetAllowSelectType entries accumulate. A repeated
		// type does no harm because IsAllowType only searches the list.
		if (_praList != null) {
			allowSelectTypeList.AddRange(_praList);
		}
	}
	
	// 选择数量根据自身现有魔法数量
	public void SelectNumByMyMagic(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Parameters are energy type then divisor, and the divisor must be nonzero because this is
		// integer division. Types 0, 1, 2, 3 and 9 map to the red, blue, yellow, green and purple
		// energy fields. Any other type leaves gemNum unchanged. Example: blue energy 14 with
		// divisor 4 gives 3.
		if (_praList != null && _praList.Count >= 2) {
			int magicType = _praList[0];
			int magicNum = _praList[1];
			
			PVEDef.PlayerData myPlayerData = Main.scene.fightPVE.data.GetPlayerData(currentPlayer);
			if (magicType == 0) {
				gemNum = myPlayerData.redEnergy / magicNum;
			} else if (magicType == 1) {
				gemNum = myPlayerData.blueEnergy / magicNum;
			} else if (magicType == 2) {
				gemNum = myPlayerData.yellowEnergy / magicNum;
			} else if (magicType == 3) {
				gemNum = myPlayerData.greenEnergy / magicNum;
			} else if (magicType == 9) {
				gemNum = myPlayerData.purpleEnergy / magicNum;
			}
		}
	}
	
	// 选择数量根据敌方魔法数量
	public void SelectNumByEnemyMagic(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Same as SelectNumByMyMagic but reads the opponent's energy. The divisor must again be
		// nonzero.
		if (_praList != null && _praList.Count >= 2) {
			int magicType = _praList[0];
			int magicNum = _praList[1];
			
			PVEDef.PlayerData otherPlayerData = Main.scene.fightPVE.data.GetPlayerData(otherPlayer);
			if (magicType == 0) {
				gemNum = otherPlayerData.redEnergy / magicNum;
			} else if (magicType == 1) {
				gemNum = otherPlayerData.blueEnergy / magicNum;
			} else if (magicType == 2) {
				gemNum = otherPlayerData.yellowEnergy / magicNum;
			} else if (magicType == 3) {
				gemNum = otherPlayerData.greenEnergy / magicNum;
			} else if (magicType == 9) {
				gemNum = otherPlayerData.purpleEnergy / magicNum;
			}
		}
	}
	
	// 选择数量根据某宝石类型
	public void SelectNumByType(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Parameters are gem type then divisor, and integer division floors the result. Example:
		// 11 gems of the type with divisor 3 gives 3.
		if (_praList != null && _praList.Count >= 2) {
			int type = _praList[0];
			int num = _praList[1];
			
			int count = Main.scene.fightPVE.gem.GetGemCountByType(type, true);
			gemNum = count / num;
		}
	}
	
	// 选择数量根据自身当前生命
	public void SelectNumByMyCurrentHp(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// The parameter is a percentage of the caster's current hp, and the cast to int truncates.
		// Example: hp 250 at 20 gives 50.
		if (_praList != null && _praList.Count >= 1) {
			float num =  _praList[0] / 100f;
			PVEDef.PlayerData myPlayerData = Main.scene.fightPVE.data.GetPlayerData(currentPlayer);
			gemNum = (int)(myPlayerData.hp * num);
		}
	}
	
	// 选择数量根据敌方当前生命
	public void SelectNumByEnemyCurrentHp(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Percentage of the opponent's current hp, truncated. Example: hp 333 at 10 gives 33.
		if (_praList != null && _praList.Count >= 1) {
			float num =  _praList[0] / 100f;
			PVEDef.PlayerData otherPlayerData = Main.scene.fightPVE.data.GetPlayerData(otherPlayer);
			gemNum = (int)(otherPlayerData.hp * num);
		}
	}
	
	// 选择数量根据自身总生命
	public void SelectNumByMyTotalHp(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Percentage of the caster's maximum hp, truncated. Example: totalHp 1000 at 15 gives 150.
		if (_praList != null && _praList.Count >= 1) {
			float num =  _praList[0] / 100f;
			PVEDef.PlayerData myPlayerData = Main.scene.fightPVE.data.GetPlayerData(currentPlayer);
			gemNum = (int)(myPlayerData.totalHp * num);
		}
	}
	
	// 选择数量根据敌方总生命
	public void SelectNumByEnemyTotalHp(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Percentage of the opponent's maximum hp, truncated.
		if (_praList != null && _praList.Count >= 1) {
			float num =  _praList[0] / 100f;
			PVEDef.PlayerData otherPlayerData = Main.scene.fightPVE.data.GetPlayerData(otherPlayer);
			gemNum = (int)(otherPlayerData.totalHp * num);
		}
	}
	
	// 选择数量根据自身损失生命
	public void SelectNumByMyLoselHp(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// The parameter is a divisor, not a percentage, so gemNum is one step per that many points
		// of lost hp. Example: totalHp 1000 and hp 640 with divisor 100 gives 360 / 100 = 3.6,
		// truncated to 3.
		if (_praList != null && _praList.Count >= 1) {
			float num =  _praList[0];
			PVEDef.PlayerData myPlayerData = Main.scene.fightPVE.data.GetPlayerData(currentPlayer);
			gemNum = (int)((myPlayerData.totalHp - myPlayerData.hp) / num);
		}
	}
	
	// 选择数量根据敌方损失生命
	public void SelectNumByEnemyLoselHp(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Opponent version of the lost-hp divisor. Example: 250 lost with divisor 60 gives 4.
		if (_praList != null && _praList.Count >= 1) {
			float num =  _praList[0];
			PVEDef.PlayerData otherPlayerData = Main.scene.fightPVE.data.GetPlayerData(otherPlayer);
			gemNum = (int)((otherPlayerData.totalHp - otherPlayerData.hp) / num);
		}
	}
	
	// 选择数量根据自身损失生命的百分比
	public void SelectNumByMyLoselHpPercent(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Lost hp is turned into a percentage of maximum and then divided by the parameter.
		// Example: totalHp 1000 and hp 700 gives 30 percent, and with parameter 10 gemNum is 3.
		if (_praList != null && _praList.Count >= 1) {
			float num =  _praList[0];
			PVEDef.PlayerData myPlayerData = Main.scene.fightPVE.data.GetPlayerData(currentPlayer);
			float value = myPlayerData.totalHp - myPlayerData.hp;
			gemNum = (int)(value / myPlayerData.totalHp * 100f / num);
		}
	}
	
	// 选择数量根据敌方损失生命的百分比
	public void SelectNumByEnemyLoselHpPercent(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Opponent version. Example: 45 percent lost with parameter 20 gives 2.25, truncated to 2.
		if (_praList != null && _praList.Count >= 1) {
			float num =  _praList[0];
			PVEDef.PlayerData otherPlayerData = Main.scene.fightPVE.data.GetPlayerData(otherPlayer);
			float value = otherPlayerData.totalHp - otherPlayerData.hp;
			gemNum = (int)(value / otherPlayerData.totalHp * 100f / num);
		}
	}
	
	// 选择数量随机
	public void SelectNumRandom(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// UnityEngine's integer Random.Range excludes the upper bound, so parameters 2 and 5 give
		// 2, 3 or 4. Equal bounds give that value.
		if (_praList != null && _praList.Count >= 2) {
			int numA = _praList[0];
			int numB =  _praList[1];
			gemNum = Random.Range(numA, numB);
		}
	}
	
	// 清除选择数量
	public void ClearSelectNum(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Lets later entries in the same casting list start their count from zero again.
		gemNum = 0;
	}
	
	// 清除所有随机属性
	public void DelAllRandomType(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// One type is drawn at random from the parameters, and every gem of that type is passed to
		// SaveDeleteOneInfo and marked in the effect record. The parameter list must hold at least
		// one type.
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null) {
			List<PVEDef.GemSimpleData> gemList = Main.scene.fightPVE.gem.GetGemSimpleDataListByType(GetRandomGemType(_praList));
			if (gemList != null) {
				for (int i = 0; i < gemList.Count; i++) {
					Main.scene.fightPVE.delete.SaveDeleteOneInfo(gemList[i]);
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemList[i].col, gemList[i].row, effectData);
				}
			}	
		}
	}
	
	// 清除所有某属性
	public void DelAllType(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Every listed type is processed in turn, so a type listed twice has its gems recorded
		// twice.
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 1) {
			for (int i = 0; i < _praList.Count; i++) {
				int type = _praList[i];
				List<PVEDef.GemSimpleData> gemList = Main.scene.fightPVE.gem.GetGemSimpleDataListByType(type);
				if (gemList != null) {
					for (int j = 0; j < gemList.Count; j++) {
						Main.scene.fightPVE.delete.SaveDeleteOneInfo(gemList[j]);
						effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemList[j].col, gemList[j].row, effectData);
					}
				}	
			}
		}
	}
	
	// 选择消除玩家选择属性的所有
	public void DelAllPlayerSelectType(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Needs a selected gem of an allowed type, otherwise the cast fails. All gems sharing the
		// selected gem's type are recorded. This handler does not check the success flag first.
		if (_gem != null && IsAllowType(_gem.type)) {
			List<PVEDef.GemSimpleData> gemList = Main.scene.fightPVE.gem.GetGemSimpleDataListByType(_gem.type);
			if (gemList != null) {
				for (int i = 0; i < gemList.Count; i++) {
					Main.scene.fightPVE.delete.SaveDeleteOneInfo(gemList[i]);
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemList[i].col, gemList[i].row, effectData);
				}
			}	
		} else {
			isCastingComplete = false;
		}
	}
	
	// 选择消除玩家选择的选个
	public void DelOnePlayerSelect(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Records only the selected gem itself, using the gem's own column and row for the effect
		// record.
		if (_gem != null && IsAllowType(_gem.type)) {
			Main.scene.fightPVE.delete.SaveDeleteOneInfo(_gem.GetSimpleData());
			effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(_gem.col, _gem.row, effectData);
		} else {
			isCastingComplete = false;
		}
	}
	
	// 删除某坐标
	public void DelPos(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// The parameters are passed to GetGem in the order given. An empty cell yields null and
		// nothing is recorded, without failing the cast.
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 2) {
			int x = _praList[0];
			int y =  _praList[1];
			PVEGemItem gemItem = Main.scene.fightPVE.gem.GetGem(x, y);
			if (gemItem != null) {
				Main.scene.fightPVE.delete.SaveDeleteOneInfo(gemItem.GetSimpleData());
				effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemItem.col, gemItem.row, effectData);
			}
		}
	}
	
	// 删除数量随机type
	public void DelNumRandomType(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// The first parameter is how many gems to keep and the rest are the types to draw from.
		// Random gems are removed until exactly that many remain. Example: 7 matching gems with a
		// keep count of 3 removes 4 at random. When there are no more matches than the count, all
		// of them are recorded.
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 1) {
			int num = _praList[0];
			List<int> list = _praList.GetRange(1, _praList.Count - 1);
			List<PVEDef.GemSimpleData> allType = Main.scene.fightPVE.gem.GetGemSimpleDataListByTypeList(list);
			if (allType != null) {
				if (allType.Count > num) {
					while (true) {
						int index = Random.Range(0, allType.Count);
						allType.RemoveAt(index);
						
						if (allType.Count == num) {
							break;
						}
					}
				}
				for (int i = 0; i < allType.Count; i++) {
					Main.scene.fightPVE.delete.SaveDeleteOneInfo(allType[i]);
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(allType[i].col, allType[i].row, effectData);
				}
			}
		}
	}
	
	// 删除周围九个
	public void DelNine(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Records whatever the near-list returns for the selected gem's cell. Fails the cast
		// without an allowed selection.
		if (_gem != null && IsAllowType(_gem.type)) {
			List<PVEDef.GemSimpleData> nineGemList = Main.scene.fightPVE.gem.GetGemSimpleDataListNear(_gem.col, _gem.row);
			if (nineGemList != null) {
				for (int i = 0; i < nineGemList.Count; i++) {
					Main.scene.fightPVE.delete.SaveDeleteOneInfo(nineGemList[i]);
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(nineGemList[i].col, nineGemList[i].row, effectData);
				}
			}	
		} else {
			isCastingComplete = false;
		}
	}
	
	// 删除周围的八个
	public void DelEight(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Same near-list as DelNine, but the entry at the selected gem's own position is skipped.
		if (_gem != null && IsAllowType(_gem.type)) {
			List<PVEDef.GemSimpleData> nineGemList = Main.scene.fightPVE.gem.GetGemSimpleDataListNear(_gem.col, _gem.row);
			if (nineGemList != null) {
				for (int i = 0; i < nineGemList.Count; i++) {
					if (nineGemList[i].col == _gem.col && nineGemList[i].row == _gem.row) {
					} else {
						Main.scene.fightPVE.delete.SaveDeleteOneInfo(nineGemList[i]);
						effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(nineGemList[i].col, nineGemList[i].row, effectData);
					}
				}
			}	
		} else {
			isCastingComplete = false;
		}
	}
	
	// 删除随机九个
	public void DelRandomNine(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		if (!isCastingComplete) {
			return;
		}
		// Random.Range excludes the upper bound, so the centre is any column 0 to COL-1 and any
		// row 0 to ROW-1.
		int col = Random.Range(0, PVEDef.COL);
		int row = Random.Range(0, PVEDef.ROW);
		List<PVEDef.GemSimpleData> nineGemList = Main.scene.fightPVE.gem.GetGemSimpleDataListNear(col, row);
		if (nineGemList != null) {
			for (int i = 0; i < nineGemList.Count; i++) {
				Main.scene.fightPVE.delete.SaveDeleteOneInfo(nineGemList[i]);
				effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(nineGemList[i].col, nineGemList[i].row, effectData);
			}
		}
	}
	
	// 删除随机个八
	public void DelRandomEight(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		if (!isCastingComplete) {
			return;
		}
		int col = Random.Range(0, PVEDef.COL);
		int row = Random.Range(0, PVEDef.ROW);
		// The randomly chosen centre cell itself is skipped, and only the cells around it are
		// recorded.
		List<PVEDef.GemSimpleData> nineGemList = Main.scene.fightPVE.gem.GetGemSimpleDataListNear(col, row);
		if (nineGemList != null) {
			for (int i = 0; i < nineGemList.Count; i++) {
				if (nineGemList[i].col == col && nineGemList[i].row == row) {
				} else {
					Main.scene.fightPVE.delete.SaveDeleteOneInfo(nineGemList[i]);
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(nineGemList[i].col, nineGemList[i].row, effectData);
				}
			}
		}	
	}
	
	// 消除整列
	public void DelRow(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Each parameter is a row index. The whole row is marked through AddRow, and each of its
		// gems is also marked through AddGem.
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 1) {
			List<PVEDef.GemSimpleData> gemList = new List<PVEDef.GemSimpleData>();
			for (int i = 0; i < _praList.Count; i++) {
				gemList.AddRange(Main.scene.fightPVE.gem.GetGemSimpleDataListByRow(_praList[i]));
				effectData = Main.scene.fightPVE.skillBuffEffect.data.AddRow(_praList[i], effectData);
			}
			if (gemList != null) {
				for (int i = 0; i < gemList.Count; i++) {
					Main.scene.fightPVE.delete.SaveDeleteOneInfo(gemList[i]);
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemList[i].col, gemList[i].row, effectData);
				}
			}
		}
	}
	
	// 删除玩家所选整列
	public void DelPlayerSelectRow(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Parameters are a row count and a rule for GetRowNumList, which spreads rows outward from
		// the selected gem's row. Example: row 4, count 3, rule 1 gives rows 4, 5, 3.
		if (_gem != null && IsAllowType(_gem.type) && _praList != null && _praList.Count >= 2) {
			int count = _praList[0];
			int rule = _praList[1];
			List<PVEDef.GemSimpleData> gemList = new List<PVEDef.GemSimpleData>();
			List<int> rowList = GetRowNumList(_gem.row, count, rule);
			for (int i = 0; i < rowList.Count; i++) {
				gemList.AddRange(Main.scene.fightPVE.gem.GetGemSimpleDataListByRow(rowList[i]));
				effectData = Main.scene.fightPVE.skillBuffEffect.data.AddRow(rowList[i], effectData);
			}
			if (gemList != null) {
				for (int i = 0; i < gemList.Count; i++) {
					Main.scene.fightPVE.delete.SaveDeleteOneInfo(gemList[i]);
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemList[i].col, gemList[i].row, effectData);
				}
			}
		} else {
			isCastingComplete = false;
		}
	}
		
	// 删除随机整列
	public void DelRandomRow(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Keeps num distinct indices out of 0 through 7 by removing 8 - num random entries.
		// Example: num 3 removes 5 and leaves 3 rows. A num of 8 or more keeps all eight.
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 1) {
			int num = _praList[0];
			List<int> tmpList = new List<int>();
			for (int i = 0; i < 8; i++) {
				tmpList.Add(i);
			}
			for (int i = 0; i < 8 - num; i++) {
				tmpList.RemoveAt(Random.Range(0, tmpList.Count));
			}
			List<PVEDef.GemSimpleData> gemList = new List<PVEDef.GemSimpleData>();
			for (int i = 0; i < tmpList.Count; i++) {
				gemList.AddRange(Main.scene.fightPVE.gem.GetGemSimpleDataListByRow(tmpList[i]));
				effectData = Main.scene.fightPVE.skillBuffEffect.data.AddRow(tmpList[i], effectData);
			}
			if (gemList != null) {
				for (int i = 0; i < gemList.Count; i++) {
					Main.scene.fightPVE.delete.SaveDeleteOneInfo(gemList[i]);
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemList[i].col, gemList[i].row, effectData);
				}
			}
		}
	}
	
	// 消除整行
	public void DelCol(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Each parameter is a column index. The column is marked with AddCol and its gems with
		// AddGem.
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 1) {
			List<PVEDef.GemSimpleData> gemList = new List<PVEDef.GemSimpleData>();
			for (int i = 0; i < _praList.Count; i++) {
				gemList.AddRange(Main.scene.fightPVE.gem.GetGemSimpleDataListByCol(_praList[i]));
				effectData = Main.scene.fightPVE.skillBuffEffect.data.AddCol(_praList[i], effectData);
			}
			if (gemList != null) {
				for (int i = 0; i < gemList.Count; i++) {
					Main.scene.fightPVE.delete.SaveDeleteOneInfo(gemList[i]);
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemList[i].col, gemList[i].row, effectData);
				}
			}
		}
	}
	
	// 删除玩家所选整行
	public void DelPlayerSelectCol(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Column version of DelPlayerSelectRow. Example: column 2, count 3, rule 2 gives columns
		// 2, 1, 3.
		if (_gem != null && IsAllowType(_gem.type) && _praList != null && _praList.Count >= 2) {
			int count = _praList[0];
			int rule = _praList[1];
			List<PVEDef.GemSimpleData> gemList = new List<PVEDef.GemSimpleData>();
			List<int> colList = GetColNumList(_gem.col, count, rule);
			for (int i = 0; i < colList.Count; i++) {
				gemList.AddRange(Main.scene.fightPVE.gem.GetGemSimpleDataListByCol(colList[i]));
				effectData = Main.scene.fightPVE.skillBuffEffect.data.AddCol(colList[i], effectData);
			}
			if (gemList != null) {
				for (int i = 0; i < gemList.Count; i++) {
					Main.scene.fightPVE.delete.SaveDeleteOneInfo(gemList[i]);
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemList[i].col, gemList[i].row, effectData);
				}
			}
		} else {
			isCastingComplete = false;
		}
	}
	
	// 删除随机整行
	public void DelRandomCol(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Picks num distinct columns from 0 through 7 the same way DelRandomRow picks rows.
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 1) {
			int num = _praList[0];
			List<int> tmpList = new List<int>();
			for (int i = 0; i < 8; i++) {
				tmpList.Add(i);
			}
			for (int i = 0; i < 8 - num; i++) {
				tmpList.RemoveAt(Random.Range(0, tmpList.Count));
			}
			List<PVEDef.GemSimpleData> gemList = new List<PVEDef.GemSimpleData>();
			for (int i = 0; i < tmpList.Count; i++) {
				gemList.AddRange(Main.scene.fightPVE.gem.GetGemSimpleDataListByCol(tmpList[i]));
				effectData = Main.scene.fightPVE.skillBuffEffect.data.AddCol(tmpList[i], effectData);
			}
			if (gemList != null) {
				for (int i = 0; i < gemList.Count; i++) {
					Main.scene.fightPVE.delete.SaveDeleteOneInfo(gemList[i]);
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemList[i].col, gemList[i].row, effectData);
				}
			}
		}
	}
	
	// 删除玩家所选上下个
	public void DelPlayerSelectUpAndDown(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Starts from the selected gem's column and keeps only rows within count of the gem's row.
		// Example: row 4 with count 2 keeps rows 2 to 6. The list is walked backwards so RemoveAt
		// does not skip the following entry.
		if (_gem != null && IsAllowType(_gem.type) && _praList != null && _praList.Count >= 1) {
			int count = _praList[0];
			List<PVEDef.GemSimpleData> gemList = Main.scene.fightPVE.gem.GetGemSimpleDataListByCol(_gem.col);
			if (gemList != null) {
				for (int i = gemList.Count - 1; i >= 0; i--) {
					if (gemList[i].row <= _gem.row + count && gemList[i].row >= _gem.row - count) {
					} else {
						gemList.RemoveAt(i);
					}
				}
				for (int i = 0; i < gemList.Count; i++) {
					Main.scene.fightPVE.delete.SaveDeleteOneInfo(gemList[i]);
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemList[i].col, gemList[i].row, effectData);
				}
			}	
		} else {
			isCastingComplete = false;
		}
	}
	
	// 删除玩家所选左右个
	public void DelPlayerSelectLeftAndRight(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Row version. Keeps gems in the selected gem's row whose column is within count of the
		// gem's column, again filtering backwards.
		if (_gem != null && IsAllowType(_gem.type) && _praList != null && _praList.Count >= 1) {
			int count = _praList[0];
			List<PVEDef.GemSimpleData> gemList = Main.scene.fightPVE.gem.GetGemSimpleDataListByRow(_gem.row);
			if (gemList != null) {
				for (int i = gemList.Count - 1; i >= 0; i--) {
					if (gemList[i].col <= _gem.col + count && gemList[i].col >= _gem.col - count) {
					} else {
						gemList.RemoveAt(i);
					}
				}
				for (int i = 0; i < gemList.Count; i++) {
					Main.scene.fightPVE.delete.SaveDeleteOneInfo(gemList[i]);
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemList[i].col, gemList[i].row, effectData);
				}
			}
		} else {
			isCastingComplete = false;
		}
	}
	
	// 替换玩家所选
	public void ChangeOnePlayerSelect(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// The selected cell is given one type drawn from the parameters through AddChangeData, and
		// the cell is marked in the effect record.
		if (_gem != null && IsAllowType(_gem.type) && _praList != null && _praList.Count > 0) {
			int type = GetRandomGemType(_praList);
			Main.scene.fightPVE.gem.AddChangeData(_gem.col, _gem.row, type);
			effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(_gem.col, _gem.row, effectData);
		} else {
			isCastingComplete = false;
		}
	}
		
	// 替换指定坐标
	public void ChangePos(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Parameters are two coordinates followed by at least one candidate type. The coordinates
		// go straight to AddChangeData without checking whether a gem is there.
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 3) {
			int x = _praList[0];
			int y =  _praList[1];
			List<int> list = _praList.GetRange(2, _praList.Count - 2);
			int type = GetRandomGemType(list);
			Main.scene.fightPVE.gem.AddChangeData(x, y, type);
			effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(x, y, effectData);
		}	
	}
	
	// 替换指定行
	public void ChangeRow(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// GetRandomGemType is called once per gem, so a row changed with candidates 0 and 1 can
		// end up mixed rather than all one type.
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 2) {
			int row = _praList[0];
			List<int> list = _praList.GetRange(1, _praList.Count - 1);
			List<PVEDef.GemSimpleData> gemListRow = Main.scene.fightPVE.gem.GetGemSimpleDataListByRow(row);
			effectData = Main.scene.fightPVE.skillBuffEffect.data.AddRow(row, effectData);
			if (gemListRow != null) {
				for (int i = 0; i < gemListRow.Count; i++) {
					Main.scene.fightPVE.gem.AddChangeData(gemListRow[i].col, gemListRow[i].row, GetRandomGemType(list));
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemListRow[i].col, gemListRow[i].row, effectData);
				}
			}
		}
	}
	
	// 替换玩家所选整列
	public void ChangePlayerSelectRow(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Parameters are count, rule, then candidate types. Rows come from GetRowNumList around
		// the selected gem, and each gem gets its own random type.
		if (_gem != null && IsAllowType(_gem.type) && _praList != null && _praList.Count >= 3) {
			int count = _praList[0];
			int rule = _praList[1];
			List<int> typeList = _praList.GetRange(2, _praList.Count - 2);
			
			List<int> rowList = GetRowNumList(_gem.row, count, rule);
			List<PVEDef.GemSimpleData> gemList = new List<PVEDef.GemSimpleData>();
			for (int i = 0; i < rowList.Count; i++) {
				gemList.AddRange(Main.scene.fightPVE.gem.GetGemSimpleDataListByRow(rowList[i]));
				effectData = Main.scene.fightPVE.skillBuffEffect.data.AddRow(rowList[i], effectData);
			}
			if (gemList != null) {
				for (int i = 0; i < gemList.Count; i++) {
					Main.scene.fightPVE.gem.AddChangeData(gemList[i].col, gemList[i].row, GetRandomGemType(typeList));
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemList[i].col, gemList[i].row, effectData);
				}
			}
		} else {
			isCastingComplete = false;
		}
	}
	
	// 替换随机整列
	public void ChangeRandomRow(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// The first parameter is the number of random rows taken from 0 through 7, and the rest
		// are candidate types drawn per gem.
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 2) {
			int num = _praList[0];
			List<PVEDef.GemSimpleData> gemList = new List<PVEDef.GemSimpleData>();
			List<int> rowList = new List<int>();
			List<int> typeList = _praList.GetRange(1, _praList.Count - 1);
			
			for (int i = 0; i < 8; i++) {
				rowList.Add(i);
			}
			for (int i = 0; i < 8 - num; i++) {
				rowList.RemoveAt(Random.Range(0, rowList.Count));
			}
			for (int i = 0; i < rowList.Count; i++) {
				gemList.AddRange(Main.scene.fightPVE.gem.GetGemSimpleDataListByRow(rowList[i]));
				effectData = Main.scene.fightPVE.skillBuffEffect.data.AddRow(rowList[i], effectData);
			}
			if (gemList != null) {
				for (int i = 0; i < gemList.Count; i++) {
					Main.scene.fightPVE.gem.AddChangeData(gemList[i].col, gemList[i].row, GetRandomGemType(typeList));
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemList[i].col, gemList[i].row, effectData);
				}
			}
		}
	}
	
	// 替换指定列
	public void ChangeCol(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Parameters are one column index followed by candidate types, and each gem in the column
		// draws its own type.
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 2) {
			int col = _praList[0];
			List<int> list = _praList.GetRange(1, _praList.Count - 1);
			List<PVEDef.GemSimpleData> gemListCol = Main.scene.fightPVE.gem.GetGemSimpleDataListByCol(col);
			effectData = Main.scene.fightPVE.skillBuffEffect.data.AddCol(col, effectData);
			if (gemListCol != null) {
				for (int i = 0; i < gemListCol.Count; i++) {
					Main.scene.fightPVE.gem.AddChangeData(gemListCol[i].col, gemListCol[i].row, GetRandomGemType(list));
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemListCol[i].col, gemListCol[i].row, effectData);
				}
			}
		}
	}
	
	// 替换玩家所选整行
	public void ChangePlayerSelectCol(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Column counterpart of ChangePlayerSelectRow, using GetColNumList around the selected
		// gem's column.
		if (_gem != null && IsAllowType(_gem.type) && _praList != null && _praList.Count >= 3) {
			int count = _praList[0];
			int rule = _praList[1];
			List<int> typeList = _praList.GetRange(2, _praList.Count - 2);
			
			List<int> colList = GetColNumList(_gem.col, count, rule);
			List<PVEDef.GemSimpleData> gemList = new List<PVEDef.GemSimpleData>();
			for (int i = 0; i < colList.Count; i++) {
				gemList.AddRange(Main.scene.fightPVE.gem.GetGemSimpleDataListByCol(colList[i]));
				effectData = Main.scene.fightPVE.skillBuffEffect.data.AddCol(colList[i], effectData);
			}
			if (gemList != null) {
				for (int i = 0; i < gemList.Count; i++) {
					Main.scene.fightPVE.gem.AddChangeData(gemList[i].col, gemList[i].row, GetRandomGemType(typeList));
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemList[i].col, gemList[i].row, effectData);
				}
			}
		} else {
			isCastingComplete = false;
		}
	}
	
	// 替换随机整行
	public void ChangeRandomCol(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// The first parameter is the number of random columns from 0 through 7, and the rest are
		// candidate types drawn per gem.
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 2) {
			int num = _praList[0];
			List<int> typeList = _praList.GetRange(1, _praList.Count - 1);
			List<PVEDef.GemSimpleData> gemList = new List<PVEDef.GemSimpleData>();
			List<int> colList = new List<int>();
			for (int i = 0; i < 8; i++) {
				colList.Add(i);
			}
			for (int i = 0; i < 8 - num; i++) {
				colList.RemoveAt(Random.Range(0, colList.Count));
			}
			for (int i = 0; i < colList.Count; i++) {
				gemList.AddRange(Main.scene.fightPVE.gem.GetGemSimpleDataListByCol(colList[i]));
				effectData = Main.scene.fightPVE.skillBuffEffect.data.AddCol(colList[i], effectData);
			}
			if (gemList != null) {
				for (int i = 0; i < gemList.Count; i++) {
					Main.scene.fightPVE.gem.AddChangeData(gemList[i].col, gemList[i].row, GetRandomGemType(typeList));
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemList[i].col, gemList[i].row, effectData);
				}
			}
		}
	}
	
	// 替换玩家所选属性为属性B
	public void ChangePlayerSelectTypeToB(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Every gem sharing the selected gem's type is turned into the single type given as the
		// first parameter.
		if (_gem != null && IsAllowType(_gem.type) && _praList != null && _praList.Count >= 1) {
			int type = _praList[0];
			List<PVEDef.GemSimpleData> gemListA = Main.scene.fightPVE.gem.GetGemSimpleDataListByType(_gem.type);
			if (gemListA != null) {
				for (int i = 0; i < gemListA.Count; i++) {
					Main.scene.fightPVE.gem.AddChangeData(gemListA[i].col, gemListA[i].row, type);
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemListA[i].col, gemListA[i].row, effectData);
				}
			}
		} else {
			isCastingComplete = false;
		}
	}
	
	// 替换A属性为B属性
	public void ChangeAToB(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Every gem of type A becomes type B. If A and B are equal, the cells are still passed to
		// AddChangeData and marked.
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 2) {
			int typeA = _praList[0];
			int typeB = _praList[1];
			List<PVEDef.GemSimpleData> gemListA = Main.scene.fightPVE.gem.GetGemSimpleDataListByType(typeA);
			if (gemListA != null) {
				for (int i = 0; i < gemListA.Count; i++) {
					Main.scene.fightPVE.gem.AddChangeData(gemListA[i].col, gemListA[i].row, typeB);
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemListA[i].col, gemListA[i].row, effectData);
				}
			}
		}
	}
	
	// 替换属性数量为属性B
	public void ChangeNumAToB(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Parameters are how many to keep, type A and type B. If num is at least the number of
		// type-A gems, the removal loop does not run and all of them change. Example: 9 type-A
		// gems with num 4 removes 5 at random and changes 4.
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 3) {
			int num = _praList[0];
			int typeA = _praList[1];
			int typeB = _praList[2];
			
			List<PVEDef.GemSimpleData> gemListA = Main.scene.fightPVE.gem.GetGemSimpleDataListByType(typeA);
			if (gemListA != null) {
				int count = gemListA.Count - num;
				for (int i = 0; i < count; i++) {
					gemListA.RemoveAt(Random.Range(0, gemListA.Count));
				}
				for (int i = 0; i < gemListA.Count; i++) {
					Main.scene.fightPVE.gem.AddChangeData(gemListA[i].col, gemListA[i].row, typeB);
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemListA[i].col, gemListA[i].row, effectData);
				}
			}
		}
	}

	// 替换所选数量为属性B
	public void ChangeSelectNumAToB(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// The keep count is gemNum plus the first parameter, so an earlier SelectNum entry must
		// have run. Example: gemNum 3 plus 1 changes at most 4 gems.
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 3) {
			int num = gemNum + _praList[0];
			int typeA = _praList[1];
			int typeB = _praList[2];
			
			List<PVEDef.GemSimpleData> gemListA = Main.scene.fightPVE.gem.GetGemSimpleDataListByType(typeA);
			if (gemListA != null) {
				int count = gemListA.Count - num;
				for (int i = 0; i < count; i++) {
					gemListA.RemoveAt(Random.Range(0, gemListA.Count));
				}
				for (int i = 0; i < gemListA.Count; i++) {
					Main.scene.fightPVE.gem.AddChangeData(gemListA[i].col, gemListA[i].row, typeB);
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemListA[i].col, gemListA[i].row, effectData);
				}
			}
		}
	}
	
	// 替换属性数量为选择属性
	public void ChangeNumPlayerSelectTypeToB(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Changes up to num randomly chosen gems of the selected type into the second parameter's
		// type. Fails the cast without an allowed selection.
		if (_gem != null && IsAllowType(_gem.type) && _praList != null && _praList.Count >= 2) {
			int num = _praList[0];
			int type = _praList[1];
			List<PVEDef.GemSimpleData> gemList = Main.scene.fightPVE.gem.GetGemSimpleDataListByType(_gem.type);
			int count = gemList.Count - num;
			for (int i = 0; i < count; i++) {
				gemList.RemoveAt(Random.Range(0, gemList.Count));
			}
			for (int i = 0; i < gemList.Count; i++) {
				Main.scene.fightPVE.gem.AddChangeData(gemList[i].col, gemList[i].row, type);
				effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemList[i].col, gemList[i].row, effectData);
			}
		} else {
			isCastingComplete = false;
		}
	}
	
	// 替换所选数量为选择属性
	public void ChangeSelectNumPlayerSelectTypeToB(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Like ChangeNumPlayerSelectTypeToB, but the count is the first parameter plus gemNum.
		if (_gem != null && IsAllowType(_gem.type) && _praList != null && _praList.Count >= 2) {
			int num = _praList[0] + gemNum;
			int type = _praList[1];
			List<PVEDef.GemSimpleData> gemList = Main.scene.fightPVE.gem.GetGemSimpleDataListByType(_gem.type);
			int count = gemList.Count - num;
			for (int i = 0; i < count; i++) {
				gemList.RemoveAt(Random.Range(0, gemList.Count));
			}
			for (int i = 0; i < gemList.Count; i++) {
				Main.scene.fightPVE.gem.AddChangeData(gemList[i].col, gemList[i].row, type);
				effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemList[i].col, gemList[i].row, effectData);
			}
		} else {
			isCastingComplete = false;
		}
	}
	
	// 替换属性数量为随机属性
	public void ChangeNumRandomTypeToPlayerSelectType(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// One source type is drawn from the parameters after the count, and up to num of its gems
		// take the selected gem's type.
		if (_gem != null && IsAllowType(_gem.type) && _praList != null && _praList.Count >= 2) {
			int num = _praList[0];
			List<int> typeList = _praList.GetRange(1, _praList.Count - 1);
			List<PVEDef.GemSimpleData> gemList = Main.scene.fightPVE.gem.GetGemSimpleDataListByType(GetRandomGemType(typeList));
			int count = gemList.Count - num;
			for (int i = 0; i < count; i++) {
				gemList.RemoveAt(Random.Range(0, gemList.Count));
			}
			for (int i = 0; i < gemList.Count; i++) {
				Main.scene.fightPVE.gem.AddChangeData(gemList[i].col, gemList[i].row, _gem.type);
				effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemList[i].col, gemList[i].row, effectData);
			}
		} else {
			isCastingComplete = false;
		}
	}
	
	// 替换属性数量为随机属性
	public void ChangeNumRandomTypeToB(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// The source type is drawn once for the whole call, so every changed gem comes from the
		// same type. Parameters are count, target type, then the candidate source types.
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 3) {
			int num = _praList[0];
			int typeB = _praList[1];
			List<int> typeA = _praList.GetRange(2, _praList.Count - 2);
			List<PVEDef.GemSimpleData> gemList = Main.scene.fightPVE.gem.GetGemSimpleDataListByType(GetRandomGemType(typeA));
			if (gemList != null) {
				int count = gemList.Count - num;
				for (int i = 0; i < count; i++) {
					gemList.RemoveAt(Random.Range(0, gemList.Count));
				}
				for (int i = 0; i < gemList.Count; i++) {
					Main.scene.fightPVE.gem.AddChangeData(gemList[i].col, gemList[i].row, typeB);
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemList[i].col, gemList[i].row, effectData);
				}
			}
		}
	}
	
	// 替换属性数量为Ｂ随机属性
	public void ChangeNumRandomGemToB(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Instead of trimming one type's list, this samples gems one at a time across all listed
		// types and skips any position already taken. Capping num at the number of matching gems
		// makes it possible to reach that many distinct cells, which is what ends the loop. A draw
		// that returns null is simply retried.
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 3) {
			int num = _praList[0];
			int type = _praList[1];
			List<int> typeList = _praList.GetRange(2, _praList.Count - 2);
			List<PVEDef.GemSimpleData> allType = new List<PVEDef.GemSimpleData>();
			int available = Main.scene.fightPVE.gem.GetGemSimpleDataListByTypeList(typeList).Count;
			if (num > available) {
				num = available;
			}
			while (num > 0) {
				bool isSame = false;
				PVEGemItem gemItem = Main.scene.fightPVE.gem.GetRandomGemByType(GetRandomGemType(typeList));
				if (gemItem != null) {
					PVEDef.GemSimpleData gemSimpleData = gemItem.GetSimpleData();
					for (int i = 0; i < allType.Count; i++) {
						if (allType[i].col == gemSimpleData.col && allType[i].row == gemSimpleData.row) {
							isSame = true;
							break;
						}
					}
					if (!isSame) {
						allType.Add(gemSimpleData);	
					}
					if (allType.Count == num) {
						break;
					}
				}
			}
			for (int i = 0; i < allType.Count; i++) {
				Main.scene.fightPVE.gem.AddChangeData(allType[i].col, allType[i].row, type);
				effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(allType[i].col, allType[i].row, effectData);
			}	
		}
	}
	
	// 替换所选数量为随机属性
	public void ChangeSelectNumRandomTypeToPlayerSelectType(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Count is the first parameter plus gemNum. One random source type is drawn, and its gems
		// take the selected gem's type.
		if (_gem != null && IsAllowType(_gem.type) && _praList != null && _praList.Count >= 2) {
			int num = _praList[0] + gemNum;
			List<int> typeList = _praList.GetRange(1, _praList.Count - 1);
			List<PVEDef.GemSimpleData> gemList = Main.scene.fightPVE.gem.GetGemSimpleDataListByType(GetRandomGemType(typeList));
			if (gemList != null) {
				int count = gemList.Count - num;
				for (int i = 0; i < count; i++) {
					gemList.RemoveAt(Random.Range(0, gemList.Count));
				}
				for (int i = 0; i < gemList.Count; i++) {
					Main.scene.fightPVE.gem.AddChangeData(gemList[i].col, gemList[i].row, _gem.type);
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemList[i].col, gemList[i].row, effectData);
				}
			}	
		} else {
			isCastingComplete = false;
		}
	}
	
	// 替换所选数量为随机属性
	public void ChangeSelectNumRandomTypeToB(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Unlike ChangeNumRandomTypeToB, gems of all listed types are pooled, and then trimmed at
		// random to the count of the first parameter plus gemNum.
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 3) {
			int num = _praList[0] + gemNum;
			int type = _praList[1];
			List<int> typeList = _praList.GetRange(2, _praList.Count - 2);
			List<PVEDef.GemSimpleData> gemList = Main.scene.fightPVE.gem.GetGemSimpleDataListByTypeList(typeList);
			if (gemList != null) {
				int count = gemList.Count - num;
				for (int i = 0; i < count; i++) {
					gemList.RemoveAt(Random.Range(0, gemList.Count));
				}
				for (int i = 0; i < gemList.Count; i++) {
					Main.scene.fightPVE.gem.AddChangeData(gemList[i].col, gemList[i].row, type);
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemList[i].col, gemList[i].row, effectData);
				}
			}
		}
	}
	
	// 替换A属性为随机属性
	public void ChangeAToRandomType(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Each type-A gem draws its own replacement type from the rest of the parameters.
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 2) {
			int typeA = _praList[0];
			List<int> typeBList = _praList.GetRange(1, _praList.Count - 1);
			List<PVEDef.GemSimpleData> gemListA = Main.scene.fightPVE.gem.GetGemSimpleDataListByType(typeA);
			if (gemListA != null) {
				for (int i = 0; i < gemListA.Count; i++) {
					Main.scene.fightPVE.gem.AddChangeData(gemListA[i].col, gemListA[i].row, GetRandomGemType(typeBList));
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemListA[i].col, gemListA[i].row, effectData);
				}
			}
		}	
	}
	
	// 替换玩家所选属性为随机属性
	public void ChangePlayerSelectTypeToRandomType(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// The whole parameter list serves as the candidate types, so it needs at least one entry.
		// Each gem of the selected type draws its own replacement type.
		if (_gem != null && IsAllowType(_gem.type) && _praList != null && _praList.Count >= 1) {
			List<PVEDef.GemSimpleData> gemListA = Main.scene.fightPVE.gem.GetGemSimpleDataListByType(_gem.type);
			if (gemListA != null) {
				for (int i = 0; i < gemListA.Count; i++) {
					Main.scene.fightPVE.gem.AddChangeData(gemListA[i].col, gemListA[i].row, GetRandomGemType(_praList));
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemListA[i].col, gemListA[i].row, effectData);
				}
			}
		} else {
			isCastingComplete = false;
		}
	}
	
	// 替换属性数量为随机属性
	public void ChangeNumAToRandomType(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Parameters are count, type A, then candidate types. Type-A gems are trimmed at random to
		// the count, and each remaining gem draws its own type.
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 3) {
			int num = _praList[0];
			int typeA = _praList[1];
			List<int> typeBList =  _praList.GetRange(2, _praList.Count - 2);
			
			List<PVEDef.GemSimpleData> gemListA = Main.scene.fightPVE.gem.GetGemSimpleDataListByType(typeA);
			
			if (gemListA != null) {
				int count = gemListA.Count - num;
				for (int i = 0; i < count; i++) {
					gemListA.RemoveAt(Random.Range(0, gemListA.Count));
				}
				for (int i = 0; i < gemListA.Count; i++) {
					Main.scene.fightPVE.gem.AddChangeData(gemListA[i].col, gemListA[i].row, GetRandomGemType(typeBList));
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemListA[i].col, gemListA[i].row, effectData);
				}
			}
		}
	}
	
	// 替换玩家所选属性数量为随机属性
	public void ChangeNumPlayerSelectTypeToRandomType(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// The selected gem's type is trimmed to the first parameter's count, and the remaining
		// parameters are the candidate types for the replacement.
		if (_gem != null && IsAllowType(_gem.type) && _praList != null && _praList.Count >= 2) {
			int num = _praList[0];
			List<int> typeList = _praList.GetRange(1, _praList.Count - 1);
			List<PVEDef.GemSimpleData> gemList = Main.scene.fightPVE.gem.GetGemSimpleDataListByType(_gem.type);
			if (gemList != null) {
				int count = gemList.Count - num;
				for (int i = 0; i < count; i++) {
					gemList.RemoveAt(Random.Range(0, gemList.Count));
				}
				for (int i = 0; i < gemList.Count; i++) {
					Main.scene.fightPVE.gem.AddChangeData(gemList[i].col, gemList[i].row, GetRandomGemType(typeList));
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemList[i].col, gemList[i].row, effectData);
				}
			}
		} else {
			isCastingComplete = false;
		}
	}	
		
	// 替换所选数量为随机属性
	public void ChangeSelectNumAToRandomType(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Same as ChangeNumAToRandomType, with gemNum added to the count.
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 3) {
			int num = _praList[0] + gemNum;
			int typeA = _praList[1];
			List<int> typeBList =  _praList.GetRange(2, _praList.Count - 2);
			
			List<PVEDef.GemSimpleData> gemListA = Main.scene.fightPVE.gem.GetGemSimpleDataListByType(typeA);
			
			if (gemListA != null) {
				int count = gemListA.Count - num;
				for (int i = 0; i < count; i++) {
					gemListA.RemoveAt(Random.Range(0, gemListA.Count));
				}
				for (int i = 0; i < gemListA.Count; i++) {
					Main.scene.fightPVE.gem.AddChangeData(gemListA[i].col, gemListA[i].row, GetRandomGemType(typeBList));
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemListA[i].col, gemListA[i].row, effectData);
				}
			}
		}
	}
	
	// 替换玩家所选属性数量为随机属性
	public void ChangeSelectNumPlayerSelectTypeToRandomType(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Same as ChangeNumPlayerSelectTypeToRandomType, with gemNum added to the count.
		if (_gem != null && IsAllowType(_gem.type) && _praList != null && _praList.Count >= 2) {
			int num = _praList[0] + gemNum;
			List<int> typeList = _praList.GetRange(1, _praList.Count - 1);
			List<PVEDef.GemSimpleData> gemList = Main.scene.fightPVE.gem.GetGemSimpleDataListByType(_gem.type);
			if (gemList != null) {
				int count = gemList.Count - num;
				for (int i = 0; i < count; i++) {
					gemList.RemoveAt(Random.Range(0, gemList.Count));
				}
				for (int i = 0; i < gemList.Count; i++) {
					Main.scene.fightPVE.gem.AddChangeData(gemList[i].col, gemList[i].row, GetRandomGemType(typeList));
					effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemList[i].col, gemList[i].row, effectData);
				}
			}	
		} else {
			isCastingComplete = false;
		}
	}

	// 伤害
	public void Damage(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 2) {
			// Target codes are 0 for both sides, 1 for the caster and 2 for the opponent.
			// SetDamage ignores any other code.
			int target = _praList[0];
			int damage = _praList[1];
			SetDamage(target, damage, _skillData.skillID);
		}	
	}
	
	// 攻击力的百分比伤害
	public void DamagePercent(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 2) {
			PVEDef.PlayerData myPlayerData = Main.scene.fightPVE.data.GetPlayerData(currentPlayer);
			int target = _praList[0];
			int num = _praList[1];
			// The second parameter is a percentage of the caster's attack, truncated. Example:
			// attack 120 at 150 gives 180.
			int damage = (int)(myPlayerData.attack * (num / 100f));
			SetDamage(target, damage, _skillData.skillID);
		}	
	}
	
	// 选择宝石数量并计算伤害
	public void DamageAdd(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 3) {
			int target = _praList[0];
			int prepare = _praList[1];
			int add = _praList[2];
			// Flat base plus a per-gem amount. Example: gemNum 4, add 25 and prepare 50 gives 150.
			int damage = add * gemNum + prepare;
			
			SetDamage(target, damage, _skillData.skillID);
		}
	}
	
	// 选择数量根据攻击力百分比计算伤害
	public void DamageAddByAtk(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 3) {
			PVEDef.PlayerData myPlayerData = Main.scene.fightPVE.data.GetPlayerData(currentPlayer);
			int target = _praList[0];
			int prepare = _praList[1];
			int add = _praList[2];
			// Both parameters are percentages of attack. Example: gemNum 3, add 20 and prepare 50
			// gives (0.6 + 0.5) * attack 200 = 220.
			float damageF = (gemNum * (add / 100f) + (prepare / 100f)) * myPlayerData.attack;
			
			SetDamage(target, (int)damageF, _skillData.skillID);
		}
	}
	
	/// <summary>
	/// Target 0 damages the NPC and then the player. Codes 1 and 2 resolve through currentPlayer,
	/// so the same skill hits different sides depending on who casts it.
	/// </summary>
	private void SetDamage(int _target, int _damage, int _skillID) {
		if (!isCastingComplete) {
			return;
		}
		if (_target == 0) {
			Main.scene.fightPVE.dataController.SkillDamage(PVEDef.Controller.NPC, _damage, _skillID);
			Main.scene.fightPVE.dataController.SkillDamage(PVEDef.Controller.PLAYER, _damage, _skillID);
		} else if (_target == 1) {
			if (currentPlayer == PVEDef.Controller.NPC) {
				Main.scene.fightPVE.dataController.SkillDamage(PVEDef.Controller.NPC, _damage, _skillID);
			} else if (currentPlayer == PVEDef.Controller.PLAYER) {
				Main.scene.fightPVE.dataController.SkillDamage(PVEDef.Controller.PLAYER, _damage, _skillID);
			}
		} else if (_target == 2) {
			if (currentPlayer == PVEDef.Controller.NPC) {
				Main.scene.fightPVE.dataController.SkillDamage(PVEDef.Controller.PLAYER, _damage, _skillID);
			} else if (currentPlayer == PVEDef.Controller.PLAYER) {
				Main.scene.fightPVE.dataController.SkillDamage(PVEDef.Controller.NPC, _damage, _skillID);
			}
		} 
	}
	
	// 恢复
	public void Recovery(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 2) {
			int target = _praList[0];
			int recovery = _praList[1];
			// Uses the same target codes as Damage, resolved in SetRecovery.
			SetRecovery(target, recovery, _skillData.skillID);
		}	
	}
	
	// 根据攻击力百分比的恢复
	public void RecoveryPercent(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 2) {
			PVEDef.PlayerData myPlayerData = Main.scene.fightPVE.data.GetPlayerData(currentPlayer);
			int target = _praList[0];
			int num = _praList[1];
			// Percentage of the caster's attack, truncated. Example: attack 80 at 50 heals 40.
			int recovery = (int)(myPlayerData.attack * (num / 100f));
			SetRecovery(target, recovery, _skillData.skillID);
		}
	}
	
	// 选择数量并计算增加量
	public void RecoveryAdd(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 3) {
			int target = _praList[0];
			int prepare = _praList[1];
			int add = _praList[2];
			// Example: gemNum 2, add 10 and prepare 30 heals 50.
			int recovery = add * gemNum + prepare;
			SetRecovery(target, recovery, _skillData.skillID);
		}
	}
	
	// 选择数量根据攻击力百分比计算恢复量
	public void RecoveryAddByAtk(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// This handler has no early return of its own, but SetRecovery's guard still skips the
		// healing once the cast has failed.
		if (_praList != null && _praList.Count >= 3) {
			PVEDef.PlayerData myPlayerData = Main.scene.fightPVE.data.GetPlayerData(currentPlayer);
			int target = _praList[0];
			int prepare = _praList[1];
			int add = _praList[2];
			float recoveryF = (gemNum * (add / 100f) + (prepare / 100f)) * myPlayerData.attack;
			
			SetRecovery(target, (int)recoveryF, _skillData.skillID);
		}
	}
	
	/// <summary>
	/// Same target mapping as SetDamage: 0 is both, 1 is the caster, 2 is the opponent.
	/// </summary>
	private void SetRecovery(int _target, int _recovery, int _skillID) {
		if (!isCastingComplete) {
			return;
		}
		if (_target == 0) {
			Main.scene.fightPVE.dataController.SkillRecovery(PVEDef.Controller.NPC, _recovery, _skillID);
			Main.scene.fightPVE.dataController.SkillRecovery(PVEDef.Controller.PLAYER, _recovery, _skillID);
		} else if (_target == 1) {
			if (currentPlayer == PVEDef.Controller.NPC) {
				Main.scene.fightPVE.dataController.SkillRecovery(PVEDef.Controller.NPC, _recovery, _skillID);
			} else if (currentPlayer == PVEDef.Controller.PLAYER) {
				Main.scene.fightPVE.dataController.SkillRecovery(PVEDef.Controller.PLAYER, _recovery, _skillID);
			}
		} else if (_target == 2) {
			if (currentPlayer == PVEDef.Controller.NPC) {
				Main.scene.fightPVE.dataController.SkillRecovery(PVEDef.Controller.PLAYER, _recovery, _skillID);
			} else if (currentPlayer == PVEDef.Controller.PLAYER) {
				Main.scene.fightPVE.dataController.SkillRecovery(PVEDef.Controller.NPC, _recovery, _skillID);
			}
		} 
	}
	
	// 增加魔法 
	public void MagicAdd(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 3) {
			int target = _praList[0];
			int magic = _praList[1];
			int type = _praList[2];
			// Type 100 stands for a random colour type taken from the gem module, and it is
			// resolved before the target is applied. With target 0, both sides therefore get the
			// same type.
			if (type == 100) {
				type = Main.scene.fightPVE.gem.GetRandomColorGemType();
			}
			AddMagic(target, magic, type, _skillData.skillID);
		}	
	}
	
	// 增加魔法相加的值
	public void MagicAddSum(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 3) {
			int target = _praList[0];
			// The amount is the second parameter plus gemNum. Example: 2 plus gemNum 3 adds 5.
			int magic = _praList[1] + gemNum;
			int type = _praList[2];
			if (type == 100) {
				type = Main.scene.fightPVE.gem.GetRandomColorGemType();
			}
			AddMagic(target, magic, type, _skillData.skillID);
		}	
	}
	
	/// <summary>
	/// Same target codes as SetDamage, calling SkillAddMagic.
	/// </summary>
	private void AddMagic(int _target, int _magic, int _type, int _skillID) {
		if (!isCastingComplete) {
			return;
		}
		if (_target == 0) {
			Main.scene.fightPVE.dataController.SkillAddMagic(PVEDef.Controller.NPC, _magic, _type, _skillID);
			Main.scene.fightPVE.dataController.SkillAddMagic(PVEDef.Controller.PLAYER, _magic, _type, _skillID);
		} else if (_target == 1) {
			if (currentPlayer == PVEDef.Controller.NPC) {
				Main.scene.fightPVE.dataController.SkillAddMagic(PVEDef.Controller.NPC, _magic, _type, _skillID);
			} else if (currentPlayer == PVEDef.Controller.PLAYER) {
				Main.scene.fightPVE.dataController.SkillAddMagic(PVEDef.Controller.PLAYER, _magic, _type, _skillID);
			}
		} else if (_target == 2) {
			if (currentPlayer == PVEDef.Controller.NPC) {
				Main.scene.fightPVE.dataController.SkillAddMagic(PVEDef.Controller.PLAYER, _magic, _type, _skillID);
			} else if (currentPlayer == PVEDef.Controller.PLAYER) {
				Main.scene.fightPVE.dataController.SkillAddMagic(PVEDef.Controller.NPC, _magic, _type, _skillID);
			}
		} 
	}
	
	// 减少魔法 
	public void MagicMinus(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 3) {
			int target = _praList[0];
			int magic = _praList[1];
			int type = _praList[2];
			if (type == 100) {
				// Type 100 picks uniformly from these five codes, which are the codes that
				// SelectNumByMyMagic maps to energy fields.
				List<int> typeList = new List<int>() {1, 0, 2, 3, 9};
				type = typeList[Random.Range(0, typeList.Count)];
			}
			MinusMagic(target, magic, type, _skillData.skillID);
		}	
	}
	
	// 减少魔法相加的值
	public void MagicMinusSum(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 3) {
			int target = _praList[0];
			// The amount is the second parameter plus gemNum. The type is passed to MinusMagic as
			// given.
			int magic = _praList[1] + gemNum;
			int type = _praList[2];
			MinusMagic(target, magic, type, _skillData.skillID);
		}	
	}
	
	/// <summary>
	/// Same target codes as SetDamage, calling SkillReduceMagic.
	/// </summary>
	private void MinusMagic(int _target, int _magic, int _type, int _skillID) {
		if (!isCastingComplete) {
			return;
		}
		if (_target == 0) {
			Main.scene.fightPVE.dataController.SkillReduceMagic(PVEDef.Controller.NPC, _magic, _type, _skillID);
			Main.scene.fightPVE.dataController.SkillReduceMagic(PVEDef.Controller.PLAYER, _magic, _type, _skillID);
		} else if (_target == 1) {
			if (currentPlayer == PVEDef.Controller.NPC) {
				Main.scene.fightPVE.dataController.SkillReduceMagic(PVEDef.Controller.NPC, _magic, _type, _skillID);
			} else if (currentPlayer == PVEDef.Controller.PLAYER) {
				Main.scene.fightPVE.dataController.SkillReduceMagic(PVEDef.Controller.PLAYER, _magic, _type, _skillID);
			}
		} else if (_target == 2) {
			if (currentPlayer == PVEDef.Controller.NPC) {
				Main.scene.fightPVE.dataController.SkillReduceMagic(PVEDef.Controller.PLAYER, _magic, _type, _skillID);
			} else if (currentPlayer == PVEDef.Controller.PLAYER) {
				Main.scene.fightPVE.dataController.SkillReduceMagic(PVEDef.Controller.NPC, _magic, _type, _skillID);
			}
		} 
	}
	
	// 交换双方魔法
	public void MagicExchange(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 2) {
			int typeA = _praList[0];
			int typeB = _praList[1];
			// Both types are passed along with the caster to ExchangeMagicIMD, which carries out
			// the swap.
			Main.scene.fightPVE.dataController.ExchangeMagicIMD(currentPlayer, typeA, typeB);
		}	
	}
	
	// 腐蚀
	public void StealMagic(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 3) {
			int magic = _praList[0];
			int type = _praList[1];
			int toType = _praList[2];
			// The amount taken is capped at what the opponent holds of that type. Example: the
			// opponent has 4 and the parameter is 6, so 4 is moved.
			int playerMagic = Main.scene.fightPVE.data.GetPlayerMagic(otherPlayer, type);
			if (playerMagic >= magic) {
				playerMagic = magic;
			} 
			// The caster gains the capped amount as toType, and the opponent loses the same amount
			// of the original type.
			AddMagic(1, playerMagic, toType, _skillData.skillID);
			MinusMagic(2, playerMagic, type, _skillData.skillID);
		}	
	}
	
	// 重置
	public void Reset(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		if (!isCastingComplete) {
			return;
		}
		// Records the request only. The manager acts on it after the cast through IsReset.
		isReset = true;
	}
	
	// 添加BUFF
	public void AddBuff(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 3) {
			int target = _praList[0];
			int probability = _praList[1];
			int buffID = _praList[2];
			// Parameters are target, probability and buff ID. The probability goes to
			// IsProbability with 100, and when that returns false no buff is added.
			if (!Main.monoTool.IsProbability(probability, 100)) {
				return;
			}
			if (target == 0) {
				Main.scene.fightPVE.buff.Add(PVEDef.Controller.NPC, buffID);
				Main.scene.fightPVE.buff.Add(PVEDef.Controller.PLAYER, buffID);
			} else if (target == 1) {
				if (currentPlayer == PVEDef.Controller.NPC) {
					Main.scene.fightPVE.buff.Add(PVEDef.Controller.NPC, buffID);
				} else if (currentPlayer == PVEDef.Controller.PLAYER) {
					Main.scene.fightPVE.buff.Add(PVEDef.Controller.PLAYER, buffID);
				}
			} else if (target == 2) {
				if (currentPlayer == PVEDef.Controller.NPC) {
					Main.scene.fightPVE.buff.Add(PVEDef.Controller.PLAYER, buffID);
				} else if (currentPlayer == PVEDef.Controller.PLAYER) {
					Main.scene.fightPVE.buff.Add(PVEDef.Controller.NPC, buffID);
				}
			} else if (target == 3) {
				Main.scene.fightPVE.buff.Add(PVEDef.Controller.PLAYER, buffID);
			} else if (target == 4) {
				Main.scene.fightPVE.buff.Add(PVEDef.Controller.NPC, buffID);
			} 
		}	
	}
	
	// 清除BUFF
	public void ClearBuff(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 2) {
			int target = _praList[0];
			int buffID = _praList[1];
			// Target codes as in AddBuff, including the absolute 3 and 4.
			DelBuff(target, buffID);
		}	
	}
	
	// 清除所选数量的BUFF
	public void ClearNumBuff(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 2) {
			int target = _praList[0];
			int buffID = _praList[1];
			// Performs exactly the same DelBuff call as ClearBuff.
			DelBuff(target, buffID);
		}	
	}
	
	// 清除所有BUFF
	public void ClearAllBuff(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 1) {
			int target = _praList[0];
			DelAllBuff(target);
		}	
	}
	
	// 清除所有减益BUFF
	public void ClearAllDeBuff(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		if (!isCastingComplete) {
			return;
		}
		if (_praList != null && _praList.Count >= 1) {
			int target = _praList[0];
			DelAllBuff(target, 2);
		}	
	}
	
	// 清除所有增益BUFF
	public void ClearAllGoodBuff(DefSkill.SkillData _skillData, List<int> _praList, PVEGemItem _gem) {
		// Has no early return of its own, but DelAllBuff's guard skips it once the cast has
		// failed.
		if (_praList != null && _praList.Count >= 1) {
			int target = _praList[0];
			DelAllBuff(target, 1);
		}	
	}
	
	// 删除BUFF
	private void DelBuff(int _target, int _buffID) {
		if (!isCastingComplete) {
			return;
		}
		if (_target == 0) {
			Main.scene.fightPVE.buff.Delete(PVEDef.Controller.NPC, _buffID);
			Main.scene.fightPVE.buff.Delete(PVEDef.Controller.PLAYER, _buffID);
		} else if (_target == 1) {
			if (currentPlayer == PVEDef.Controller.NPC) {
				Main.scene.fightPVE.buff.Delete(PVEDef.Controller.NPC, _buffID);
			} else if (currentPlayer == PVEDef.Controller.PLAYER) {
				Main.scene.fightPVE.buff.Delete(PVEDef.Controller.PLAYER, _buffID);
			}
		} else if (_target == 2) {
			if (currentPlayer == PVEDef.Controller.NPC) {
				Main.scene.fightPVE.buff.Delete(PVEDef.Controller.PLAYER, _buffID);
			} else if (currentPlayer == PVEDef.Controller.PLAYER) {
				Main.scene.fightPVE.buff.Delete(PVEDef.Controller.NPC, _buffID);
			}
		} else if (_target == 3) {
			Main.scene.fightPVE.buff.Delete(PVEDef.Controller.PLAYER, _buffID);
		} else if (_target == 4) {
			Main.scene.fightPVE.buff.Delete(PVEDef.Controller.NPC, _buffID);
		} 	
	}
	
	// 删除所有BUFF 参数：0 = 所有BUFF；1 = 增益BUFF；2 = 减益BUFF
	private void DelAllBuff(int _target, int _type = 0) {
		if (!isCastingComplete) {
			return;
		}
		if (_target == 0) {
			if (_type == 0) {
				Main.scene.fightPVE.buff.DeleteAll(PVEDef.Controller.NPC);
				Main.scene.fightPVE.buff.DeleteAll(PVEDef.Controller.PLAYER);
			} else {
				Main.scene.fightPVE.buff.DeleteAllByType(PVEDef.Controller.NPC, _type);
				Main.scene.fightPVE.buff.DeleteAllByType(PVEDef.Controller.PLAYER, _type);
			}
		} else if (_target == 1) {
			if (currentPlayer == PVEDef.Controller.NPC) {
				if (_type == 0) {
					Main.scene.fightPVE.buff.DeleteAll(PVEDef.Controller.NPC);	
				} else {
					Main.scene.fightPVE.buff.DeleteAllByType(PVEDef.Controller.NPC, _type);
				}
			} else if (currentPlayer == PVEDef.Controller.PLAYER) {
				if (_type == 0) {
					Main.scene.fightPVE.buff.DeleteAll(PVEDef.Controller.PLAYER);	
				} else {
					Main.scene.fightPVE.buff.DeleteAllByType(PVEDef.Controller.PLAYER, _type);
				} 
				
			}
		} else if (_target == 2) {
			if (currentPlayer == PVEDef.Controller.NPC) {
				if (_type == 0) {
					Main.scene.fightPVE.buff.DeleteAll(PVEDef.Controller.PLAYER);		
				} else {
					Main.scene.fightPVE.buff.DeleteAllByType(PVEDef.Controller.PLAYER, _type);
				} 
			} else if (currentPlayer == PVEDef.Controller.PLAYER) {
				if (_type == 0) {
					Main.scene.fightPVE.buff.DeleteAll(PVEDef.Controller.NPC);	
				} else {
					Main.scene.fightPVE.buff.DeleteAllByType(PVEDef.Controller.NPC, _type);
				}
			}
		} else if (_target == 3) {
			if (_type == 0) {
				Main.scene.fightPVE.buff.DeleteAll(PVEDef.Controller.PLAYER);	
			} else {
				Main.scene.fightPVE.buff.DeleteAllByType(PVEDef.Controller.PLAYER, _type);
			}
		} else if (_target == 4) {
			if (_type == 0) {
				Main.scene.fightPVE.buff.DeleteAll(PVEDef.Controller.NPC);	
			} else {
				Main.scene.fightPVE.buff.DeleteAllByType(PVEDef.Controller.NPC, _type);
			}
		} 
	}
	
	/// <summary>
	/// Uniform pick by index, so duplicates add weight: with [0, 0, 1], 0 comes up two thirds of
	/// the time. The list must not be empty.
	/// </summary>
	private int GetRandomGemType(List<int> _gemTypeList) {
		int index = Random.Range(0, _gemTypeList.Count);
		return _gemTypeList[index];
	}
	
	/// <summary>
	/// A linear scan of the list. An empty list returns false, which makes every selection handler
	/// fail the cast.
	/// </summary>
	private bool IsAllowType(int _type) {
		if (allowSelectTypeList != null && allowSelectTypeList.Count > 0) {
			for (int i = 0; i < allowSelectTypeList.Count; i++) {
				if (allowSelectTypeList[i] == _type) {
					return true;
				}
			}
		}
		return false;
	}
		
	// 获取指定行数列表
	private List<int> GetRowNumList(int _row, int _count, int _rule) {
		List<int> list = new List<int>();
		int num = 1;
		int r = 1;
		if (_rule == 2) {
			r = -1;
		}
		num = num * r;
		list.Add(_row);
		if (_count > 1) {
			for (int i = 1; i < _count; i++) {
				list.Add(_row + num);
				// A negative product means the last step went against the rule's direction, so the
				// offset grows by one back in the rule's direction. Otherwise the same offset is
				// mirrored to the other side.
				if (num * r < 0) {
					num = Mathf.Abs(num) + 1;
					num = num * r;
				} else {
					num = num * -1;
				}
			}
		}
		return list;
	}
	
	// 获取指定列数列表
	private List<int> GetColNumList(int _col, int _count, int _rule) {
		List<int> list = new List<int>();
		
		
		int num = 1;
		int r = 1;
		if (_rule == 2) {
			r = -1;
		}
		num = num * r;
		list.Add(_col);
		if (_count > 1) {
			for (int i = 1; i < _count; i++) {
				list.Add(_col + num);
				if (num * r < 0) {
					num = Mathf.Abs(num) + 1;
					num = num * r;
				} else {
					num = num * -1;
				}
			}
		}
		return list;
	}
	
	// 检查是否需要换人
	private void CheckChangePlayer(DefSkill.SkillData _skillData) {
		PVEDef.PlayerData myPlayerData = Main.scene.fightPVE.data.GetPlayerData(currentPlayer);
		if (_skillData.round == 3) {
			isChangePlayer = false;
			if (_skillData.roundRed > 0 && myPlayerData.redEnergy <= _skillData.roundRed) {
				isChangePlayer = true;
			}
			if (_skillData.roundBlue > 0 && myPlayerData.blueEnergy <= _skillData.roundBlue) {
				isChangePlayer = true;
			}
			if (_skillData.roundYellow > 0 && myPlayerData.yellowEnergy <= _skillData.roundYellow) {
				isChangePlayer = true;
			}
			if (_skillData.roundGreen > 0 && myPlayerData.greenEnergy <= _skillData.roundGreen) {
				isChangePlayer = true;
			}
			if (_skillData.roundPurple > 0 && myPlayerData.purpleEnergy <= _skillData.roundPurple) {
				isChangePlayer = true;
			}
		} else if (_skillData.round == 1) {
			isChangePlayer = true;
		} else if (_skillData.round == 2) {
			isChangePlayer = false;
		}
	}
	
	// 是否需要换人
	public bool IsChangePlayer() {
		return isChangePlayer;
	}
	
	// 技能释放后由管理器调用检查重置状态
	public bool IsReset() {
		return isReset;
	}
	
	// 保存技能使用次数
	private void SaveSkillUseCount(PVEDef.Controller _player, int _skillID) {
		PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(_player);
		for (int i = 0; i < playerData.skillDataList.Count; i++) {
			if (playerData.skillDataList[i].ID == _skillID) {
				PVEDef.PlayerSkillData playerSkillData = playerData.skillDataList[i];
				playerSkillData.useCount++;
				playerData.skillDataList[i] = playerSkillData;
				break;
			}
		}
		Main.scene.fightPVE.data.SetPlayerData(playerData);
		Main.scene.fightPVE.buff.AddUseSkillCount(_skillID, _player);
	}
}
