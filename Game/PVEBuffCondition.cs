/*
 * Evaluates the trigger conditions attached to a buff casting entry. Casting clears the result
 * flag. Then, for each condition in the entry, it looks up a public method of this class by the
 * configured function name through reflection and invokes it with the entry's integer parameter
 * list. Condition methods can only set the flag to true, so the result is true when any listed
 * condition passes. Conditions read counters kept in the owning item's PVEBuffData, or live fight
 * state reached through Main.scene.fightPVE, from this buff's side (player) or the opposing side
 * (otherPlayer). IsCondition must be read after Casting to get the outcome.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

public class PVEBuffCondition
{
	/// <summary>
	/// Owning buff item; its data field supplies the skill-use and gem-deletion counters read by
	/// the UseSkill and DelGem families of conditions.
	/// </summary>
	private PVEBuffItem buffItem;
	/// <summary>
	/// Result of the last Casting call; reset to false at its start and set true by any passing
	/// condition method.
	/// </summary>
	private bool isCondition;
	private PVEDef.Controller player = PVEDef.Controller.NULL;
	/// <summary>
	/// Opposing side, derived in the constructor; it stays NULL when player is neither NPC nor
	/// PLAYER, so the Enemy conditions then query NULL.
	/// </summary>
	private PVEDef.Controller otherPlayer = PVEDef.Controller.NULL;
	public PVEBuffCondition(PVEDef.Controller _player, PVEBuffItem _buffItem)
	{
		buffItem = _buffItem;
		player = _player;
		
		if(player == PVEDef.Controller.NPC)
		{
			otherPlayer = PVEDef.Controller.PLAYER;
		}
		else if(player == PVEDef.Controller.PLAYER)
		{
			otherPlayer = PVEDef.Controller.NPC;
		}
		
		Init();
	}
	
	private void Init()
	{
	}
	
	public void Destroy()
	{
	}
	
	/// <summary>
	/// Evaluates every condition of one casting entry with OR semantics: a list naming UseSkillMy
	/// and DelGemEnemy yields true if either passes, because later methods never reset the flag. A
	/// function name matching no public method of this class is skipped, and an empty condition
	/// list leaves the result false.
	/// </summary>
	public void Casting(DefBuff.BuffCasting _castingData)
	{
		isCondition = false;
		for(int i = 0; i < _castingData.conditionList.Count; i++)
		{
			MethodInfo mf = GetType().GetMethod(_castingData.conditionList[i].function);
			
			if(mf != null)
			{
				// The parameter list is wrapped as the single argument of the invoked method,
				// matching the List<int> signature shared by the condition methods.
				object[] objarr = new object[]{_castingData.conditionList[i].parList};
				mf.Invoke(this,objarr);
			}
		}
	}
	
	/// <summary>
	/// Passes regardless of the parameters.
	/// </summary>
	public void Direct(List<int> _praList)
	{
		isCondition = true;
	}
	
	// 判断我的全体宝石指定技能使用次数
	public void UseSkillMy(List<int> _praList)
	{
		// Parameters are [required count, skill ID]; passes when this side has used that skill at
		// least that many times, e.g. [3, 1001] passes once the counter for skill 1001 reaches 3.
		// A list shorter than two leaves the flag untouched.
		if(_praList!=null && _praList.Count >= 2)
		{
			//使用的次数
			int count = _praList[0];
			//技能ID
			int skillID = _praList[1];
			
			int skillUserCount = buffItem.data.GetSkillUseCount(skillID, player);
			if(skillUserCount >= count)
			{
				isCondition = true;
			}
		}
	}
	
	// 判断敌方全体宝石指定技能使用次数
	public void UseSkillEnemy(List<int> _praList)
	{
		if(_praList!=null && _praList.Count >= 2)
		{
			//使用的次数
			int count = _praList[0];
			//技能ID
			int skillID = _praList[1];
			
			// Same rule as UseSkillMy, but counts the opposing side's uses.
			int skillUserCount = buffItem.data.GetSkillUseCount(skillID, otherPlayer);
			if(skillUserCount >= count)
			{
				isCondition = true;
			}
		}
	}
	
	//不管敌我 判断使用宝石技能的次数
	public void UseSkill(List<int> _praList)
	{
		if(_praList!=null && _praList.Count >= 2)
		{
			//使用的次数
			int count = _praList[0];
			//技能ID
			int skillID = _praList[1];
			
			// Sums the uses of the skill over every side.
			int skillUserCount = buffItem.data.GetAllSkillUseCount(skillID);
			if(skillUserCount >= count)
			{
				isCondition = true;
			}
		}
	}
	
	// 判断我的全体宝石指定数量消除
	public void DelGemMy(List<int> _praList)
	{
		// Parameters are [required count, gem type], the reverse order of MagicLess and
		// EnergyEnough, which take the type first.
		if(_praList!=null && _praList.Count >= 2)
		{
			//消除的个数
			int count = _praList[0];
			//宝石类型
			int type = _praList[1];
			
			int delGemCount = buffItem.data.GetDelGemCount(type, player);
			if(delGemCount >= count)
			{
				isCondition = true;
			}
		}
	}
	
	// 判断敌方全体宝石指定数量消除
	public void DelGemEnemy(List<int> _praList)
	{
		if(_praList!=null && _praList.Count >= 2)
		{
			//消除的个数
			int count = _praList[0];
			//宝石类型
			int type = _praList[1];
			
			// Opposing side's deletion counter for this gem type.
			int delGemCount = buffItem.data.GetDelGemCount(type, otherPlayer);
			if(delGemCount >= count)
			{
				isCondition = true;
			}
		}
	}
	
	//不管敌我判断消除指定宝石的数量
	public void DelGem(List<int> _praList)
	{
		if(_praList!=null && _praList.Count >= 2)
		{
			//消除的个数
			int count = _praList[0];
			//宝石类型
			int type = _praList[1];
			
			// Total for this gem type over every side.
			int delGemCount = buffItem.data.GetDelGemCount(type);
			if(delGemCount >= count)
			{
				isCondition = true;
			}
		}
	}
	
	// 判断我的全体宝石数量消除
	public void DelAllGemMy(List<int> _praList)
	{
		if(_praList!=null && _praList.Count >= 1)
		{
			//消除的个数
			int count = _praList[0];
			
			// Sums this side's counters over all gem types, so only a count parameter is needed.
			int delGemCount = buffItem.data.GetDelGemCount(player);
			if(delGemCount >= count)
			{
				isCondition = true;
			}
		}
	}
	
	// 判断敌方全体宝石数量消除
	public void DelAllGemEnemy(List<int> _praList)
	{
		if(_praList!=null && _praList.Count >= 1)
		{
			//消除的个数
			int count = _praList[0];
			
			int delGemCount = buffItem.data.GetDelGemCount(otherPlayer);
			if(delGemCount >= count)
			{
				isCondition = true;
			}
		}
	}

	public void SerialDel(List<int> _praList)
	{
		Debug.Log("SerialDel : " + Main.scene.fightPVE.delete.GetSerialDelCount());
		if(_praList!=null && _praList.Count >= 1)
		{
			//消除的次数
			int count = _praList[0];
			
			int serialDelCount = Main.scene.fightPVE.delete.GetSerialDelCount();
			// An exact match rather than a threshold: passes only when the live serial-deletion
			// count equals the parameter minus one, e.g. parameter 3 matches a serial count of 2.
			// The count comes from the fight's delete module, not from the buff's own counters.
			if(count - 1 == serialDelCount)
			{
				isCondition = true;
			}
		}
	}

	// 检查敌方攻击是否大于 a%
	public void EnemyAttackGreater(List<int> _praList)
	{
		if(_praList!=null && _praList.Count >= 1)
		{
			int praNum = _praList[0];
			// Compares the opposing side's attack value directly with the parameter, strictly
			// greater.
			if(Main.scene.fightPVE.data.GetPlayerData(otherPlayer).attack > praNum)
			{
				isCondition = true;
			}
		}
	}
	
	// 检查敌方攻击是否小于 a%
	public void EnemyAttackLess(List<int> _praList)
	{
		if(_praList!=null && _praList.Count >= 1)
		{
			int praNum = _praList[0];
			// Strictly less than the parameter.
			if(Main.scene.fightPVE.data.GetPlayerData(otherPlayer).attack < praNum)
			{
				isCondition = true;
			}
		}
	}
	
	// 检查敌方指定类型魔力值是否大于 a%
	public void EnemyMagicGreater(List<int> _praList)
	{
		if(_praList!=null && _praList.Count >= 2)
		{
			int type = _praList[0];
			int magic = _praList[1];
			// Parameters are [magic type, threshold]; passes when the opposing side's magic of
			// that type is strictly above the threshold.
			int playerMagic = Main.scene.fightPVE.data.GetPlayerMagic(otherPlayer, type);
			if(playerMagic > magic)
			{
				isCondition = true;
			}
		}
	}
	
	// 判断玩家是否受到伤害
	public void BeDamageMy(List<int> _praList)
	{
		if(_praList!=null && _praList.Count >= 1)
		{
			int value = _praList[0];
			// Total damage recorded against this side; passes at or above the parameter.
			int damage = Main.scene.fightPVE.dataController.GetDamage(player);
			// 总伤害大于等于 value 时  检索成功
			if(damage >= value)
			{
				isCondition = true;
			}
		}
	}
	
	// 判断敌方是否受到伤害
	public void BeDamageEnemy(List<int> _praList)
	{
		if(_praList!=null && _praList.Count >= 1)
		{
			int value = _praList[0];
			int damage = Main.scene.fightPVE.dataController.GetDamage(otherPlayer);
			// 总伤害大于等于 value 时  检索成功
			if(damage >= value)
			{
				isCondition = true;
			}
		}
	}
	
	// 判断玩家对敌方造成的伤害
	public void DamageMy(List<int> _praList)
	{
		if(_praList!=null && _praList.Count >= 1)
		{
			int value = _praList[0];
			// Reads the damage recorded against the opposing side, the same figure BeDamageEnemy
			// uses.
			int damage = Main.scene.fightPVE.dataController.GetDamage(otherPlayer);
			// 总伤害大于等于 value 时  检索成功
			if(damage >= value)
			{
				isCondition = true;
			}
		}
	}
	
	// 判断敌方对玩家造成的伤害
	public void DamageEnemy(List<int> _praList)
	{
		if(_praList!=null && _praList.Count >= 1)
		{
			int value = _praList[0];
			// Reads the damage recorded against this side, the same figure BeDamageMy uses.
			int damage = Main.scene.fightPVE.dataController.GetDamage(player);
			// 总伤害大于等于 value 时  检索成功
			if(damage >= value)
			{
				isCondition = true;
			}
		}
	}
	
	// 判断玩家的回复值
	public void RecoveryMy(List<int> _praList)
	{
		if(_praList!=null && _praList.Count >= 1)
		{
			int value = _praList[0];
			// Recovery recorded for this side; passes at or above the parameter.
			int recovery = Main.scene.fightPVE.dataController.GetRecovery(player);
			// 总回复大于等于 value 时  检索成功
			if(recovery >= value)
			{
				isCondition = true;
			}
		}
	} 
	
	// 判断敌方的回复值
	public void RecoveryEnemy(List<int> _praList)
	{
		if(_praList!=null && _praList.Count >= 1)
		{
			int value = _praList[0];
			// Same at-least rule for the opposing side's recovery.
			int recovery = Main.scene.fightPVE.dataController.GetRecovery(otherPlayer);
			// 总回复大于等于 value 时  检索成功
			if(recovery >= value)
			{
				isCondition = true;
			}
		}
	}


	// 判断特定类型的宝石是否消除特定数量
	public void DelMyGem(List<int> _praList)
	{
		
		// Parameters are [gem type, required count]; counts entries in the fight's current
		// deletion list, not the deleteCount stored inside each entry.
		if(_praList!=null && _praList.Count >= 2)
		{
			// 我方消除宝石的类型
			int type = _praList[0];
			// 我放消除宝石的数量
			int count = _praList[1];
			
			int delCount = 0;				// 记录消除计数
			List<PVEDef.DeleteGemData> deleteGemData = Main.scene.fightPVE.delete.GetDeleteDataList();
			// A null deletion list leaves the flag unchanged.
			if(deleteGemData != null)
			{
				for(int i = 0; i < deleteGemData.Count; i++)
				{
					// Type 100 matches every entry. Example: entries of types 1, 1 and 2 with
					// parameters [1, 2] give delCount 2, which passes; [100, 3] gives 3 and also
					// passes.
					if(type != 100)
					{
						if(type == deleteGemData[i].type)
						{
							delCount++;
						}
					}
					
					//宝石类型为100时表示任意类型都生效
					else if(type == 100)						
					{
						delCount++;
					}
				}
				
				// 当消除计数达到指定数量时，发动技能
				if(delCount >= count)										
				{
					isCondition = true;
				}
			}
		}
	}

	// 判断某一种颜色的宝石是否消除了3个
	public void DelTypeGemThree(List<int> _praList)
	{
		if(_praList!=null && _praList.Count >= 1)
		{
			int type = _praList[0];														// 获取宝石的类型
			List<PVEDef.DeleteGemData> deleteGemData = Main.scene.fightPVE.delete.GetDeleteDataList();
			if(deleteGemData != null)
			{
				for(int i = 0; i < deleteGemData.Count; i++)
				{
					if(deleteGemData[i].type == type)
					{
						// Requires exactly three in a single deletion entry of the given type, so
						// an entry of four does not match; the method returns on the first match.
						if(deleteGemData[i].deleteCount == 3)						// 某种颜色的宝石消除了3个
						{
							isCondition = true;
							return;
						}
					}
				}
			}
		}
		else
		{
			// 不指定对方消除某种颜色的3连宝石，则任意颜色的3连宝石均可激活技能。
			List<PVEDef.DeleteGemData> deleteGemData = Main.scene.fightPVE.delete.GetDeleteDataList();
			// With a null or empty parameter list, any entry whose type IsColorGem accepts can
			// match.
			if(deleteGemData != null)
			{
				for(int i = 0; i < deleteGemData.Count; i++)
				{
					if(Main.scene.fightPVE.gem.IsColorGem(deleteGemData[i].type))
					{
						if(deleteGemData[i].deleteCount == 3)						// 某种颜色的宝石消除了3个
						{
							isCondition = true;
							return;
						}
					}
				}
			}
		}
	}
	
	// 判断某一种颜色的宝石是否消除了4个
	public void DelTypeGemFour(List<int> _praList)
	{
		if(_praList!=null && _praList.Count >= 1)
		{
			int type = _praList[0];														// 获取宝石的类型
			List<PVEDef.DeleteGemData> deleteGemData = Main.scene.fightPVE.delete.GetDeleteDataList();
			if(deleteGemData != null)
			{
				for(int i = 0; i < deleteGemData.Count; i++)
				{
					if(deleteGemData[i].type == type)
					{
						// Exact match of four, following the same rules as DelTypeGemThree.
						if(deleteGemData[i].deleteCount == 4)						// 某种颜色的宝石消除了4个
						{
							isCondition = true;
							return;
						}
					}
				}
			}
		}
		else
		{
			// 不指定对方消除某种颜色的4连宝石，则任意颜色的4连宝石均可激活技能。
			List<PVEDef.DeleteGemData> deleteGemData = Main.scene.fightPVE.delete.GetDeleteDataList();
			if(deleteGemData != null)
			{
				for(int i = 0; i < deleteGemData.Count; i++)
				{
					if(Main.scene.fightPVE.gem.IsColorGem(deleteGemData[i].type))
					{
						if(deleteGemData[i].deleteCount == 4)						// 某种颜色的宝石消除了4个
						{
							isCondition = true;
							return;
						}
					}
				}
			}
		}
	}
	
	// 判断某一种颜色的宝石是否消除了5个
	public void DelTypeGemFive(List<int> _praList)
	{
		if(_praList!=null && _praList.Count >= 1)
		{
			int type = _praList[0];														// 获取宝石的类型
			List<PVEDef.DeleteGemData> deleteGemData = Main.scene.fightPVE.delete.GetDeleteDataList();
			if(deleteGemData != null)
			{
				for(int i = 0; i < deleteGemData.Count; i++)
				{
					if(deleteGemData[i].type == type)
					{
						// Exact match of five, following the same rules as DelTypeGemThree.
						if(deleteGemData[i].deleteCount == 5)						// 某种颜色的宝石消除了5个
						{
							isCondition = true;
							return;
						}
					}
				}
			}
		}
		else
		{
			// 不指定对方消除某种颜色的5连宝石，则任意颜色的5连宝石均可激活技能。
			List<PVEDef.DeleteGemData> deleteGemData = Main.scene.fightPVE.delete.GetDeleteDataList();
			if(deleteGemData != null)
			{
				for(int i = 0; i < deleteGemData.Count; i++)
				{
					if(Main.scene.fightPVE.gem.IsColorGem(deleteGemData[i].type))
					{
						if(deleteGemData[i].deleteCount == 5)						// 某种颜色的宝石消除了5个
						{
							isCondition = true;
							return;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Parameters are [energy type, threshold]; passes when this side's energy of that type is
	/// strictly below the threshold. Types 0, 1, 2, 3 and 9 select red, blue, yellow, green and
	/// purple energy; any other type never passes.
	/// </summary>
	public void MagicLess(List<int> _praList)
	{
		if(_praList!=null && _praList.Count >= 2)
		{
			int type  = _praList[0];
			int count = _praList[1];
			
			//当前使用技能的玩家属性
			PVEDef.PlayerData player_data = Main.scene.fightPVE.data.GetPlayerData(player);
			
			//我方的宝石为红色时
			if(type == 0 && player_data.redEnergy < count)
			{
				isCondition = true;
			}
			//我方的宝石为宝蓝色的时候
			else if(type == 1 && player_data.blueEnergy < count)
			{
				isCondition = true;
			}
			//我方的宝石为宝黄色的时候
			else if(type == 2 && player_data.yellowEnergy < count)
			{
				isCondition = true;
			}
			//我方的宝石为宝绿色的时候
			else if(type == 3 && player_data.greenEnergy < count)
			{
				isCondition = true;
			}
			//我方的宝石为宝紫色的时候
			else if(type == 9 && player_data.purpleEnergy < count)
			{
				isCondition = true;
			}
		}
	}
	/// <summary>
	/// Passes when this side's current HP minus the damage recorded against it is zero or less,
	/// e.g. hp 50 with recorded damage 50 passes. The parameters are not read.
	/// </summary>
	public void Death(List<int> _praList)
	{
		PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(player);
		int damage = Main.scene.fightPVE.dataController.GetDamage(player);
		if(playerData.hp - damage <= 0)
		{
			isCondition = true;
		}
	}
	
	/// <summary>
	/// 判断某个战斗单位当前是否正在释放技能, 这个条件一般用于buff需要先释放一个技能，然后释放另一个技能时
	/// </summary>
	/// <param name="_praList"></param>
	public void CastingSkill(List<int> _praList)
	{
		// This side's skill-casting entries are fetched before the parameter check because both
		// branches use them.
		List<PVEDef.SkillCastingInfo> castingInfo = Main.scene.fightPVE.skill.GetSkillCastingInfo(player);
		if(_praList!=null && _praList.Count >= 1)
		{
			// With a skill ID, passes when any casting entry has that ID.
			int skillID = _praList[0];
			if(castingInfo != null)
			{
				for(int i = 0; i < castingInfo.Count; i ++)
				{
					if(castingInfo[i].ID == skillID)
					{
						isCondition = true;
						return;
					}
				}
			}
		}
		else
		{
			if(castingInfo != null)
			{
				// Without a parameter, passes when at least one skill is being cast.
				if(castingInfo.Count >= 1)
				{
					isCondition = true;
				}
			}
		}
	}
	
	/// <summary>
	/// 判断某个战斗单位总共释放了几个技能， 这个条件一般用于当消除核心瓶瓶的时候启动的buff
	/// </summary>
	/// <param name="_praList"></param>
	public void CastingSkillCount(List<int> _praList)
	{
		if(_praList!=null && _praList.Count >= 1)
		{
			int count = _praList[0];
			
			List<PVEDef.SkillCastingInfo> castingInfo = Main.scene.fightPVE.skill.GetSkillCastingInfo(player);
			if(castingInfo != null)
			{
				// Needs strictly more entries than the parameter, e.g. parameter 2 needs three.
				if(castingInfo.Count > count)
				{
					isCondition = true;
				}
			}
		}
	}

	/// <summary>
	/// 统计棋盘上指定状态的宝石的个数，如果超过该数量则启动技能
	/// </summary>
	/// <param name="_praList"></param>
	public void CountGemByState(List<int> _praList)
	{
		if(_praList!=null && _praList.Count >= 2)
		{
			int count = _praList[0];
			// Parameters are [threshold, state, state, ...]; e.g. [5, 2, 3] sums the board gems in
			// states 2 and 3 and passes when the total exceeds 5. A state listed twice is counted
			// twice.
			List<int> stateList = _praList.GetRange(1, _praList.Count - 1);
			
			int totalCount = 0;
			for(int i = 0; i < stateList.Count; i++)
			{
				totalCount += Main.scene.fightPVE.gem.GetGemCountByState(stateList[i]);
			}
			
			if(totalCount > count)
			{
				isCondition = true;
			}
		}
	}

	// 判断玩家当前是否有足够的能量
	public void EnergyEnough(List<int> _praList)
	{
		// Same layout and type mapping as MagicLess, but passes when the energy is strictly above
		// the threshold.
		if(_praList!=null && _praList.Count >= 2)
		{
			int type  = _praList[0];
			int count = _praList[1];
			
			//当前使用技能的玩家属性
			PVEDef.PlayerData player_data = Main.scene.fightPVE.data.GetPlayerData(player);
			
			//我方的宝石为红色时
			if(type == 0 && player_data.redEnergy > count)
			{
				isCondition = true;
			}
			//我方的宝石为宝蓝色的时候
			else if(type == 1 && player_data.blueEnergy > count)
			{
				isCondition = true;
			}
			//我方的宝石为宝黄色的时候
			else if(type == 2 && player_data.yellowEnergy > count)
			{
				isCondition = true;
			}
			//我方的宝石为宝绿色的时候
			else if(type == 3 && player_data.greenEnergy > count)
			{
				isCondition = true;
			}
			//我方的宝石为宝紫色的时候
			else if(type == 9 && player_data.purpleEnergy > count)
			{
				isCondition = true;
			}
		}
	}

	// 当玩家当前的HP百分比 大于某个值时启动技能
	public void HpBiggerThan(List<int> _praList)
	{
		// Requires exactly one parameter; longer lists leave the flag unchanged.
		if(_praList != null && _praList.Count == 1)
		{
			int count = _praList[0];
			
			//当前使用技能的玩家属性
			PVEDef.PlayerData player_data = Main.scene.fightPVE.data.GetPlayerData(player);
			
			// HP is turned into a percentage, e.g. hp 90 of totalHp 120 gives 75, which passes for
			// a parameter of 70.
			if((float)player_data.hp / (float)(player_data.totalHp) * 100 > count)
			{
				isCondition = true;
			}
		}
	}
	
	// 当玩家当前的HP百分比 小于某个值时启动技能
	public void HpLessThan(List<int> _praList)
	{
		if(_praList != null && _praList.Count == 1)
		{
			int count = _praList[0];
			
			//当前使用技能的玩家属性
			PVEDef.PlayerData player_data = Main.scene.fightPVE.data.GetPlayerData(player);
			
			// Example: hp 30 of 120 gives 25, which passes for parameter 30 but not for 25.
			float hpPercent = (float)player_data.hp / (float)(player_data.totalHp) * 100;
			
			if(hpPercent < count)
			{
				isCondition = true;
			}
		}
	}

	// 当使用技能而导致对方的某种颜色的魔力为0时将会启动buff
	public void UseUpMagic(List<int> _praList)
	{
		if(_praList != null && _praList.Count == 1)
		{
			int gemType = _praList[0];
			// Passes when any entry of the fight's skill magic-change list has the given gem type,
			// a positive value and this side as target.
			List<PVEDef.DataChange> useUpMagicList = Main.scene.fightPVE.dataController.GetSkillUseMagicList();
			
			for(int i = 0; i < useUpMagicList.Count; i++)
			{
				if(useUpMagicList[i].gemType == gemType && useUpMagicList[i].value > 0 && useUpMagicList[i].target == player)
				{
					isCondition = true;
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Outcome of the most recent Casting call.
	/// </summary>
	public bool IsCondition()
	{
		return isCondition;
	}
}
