/*
 * Holds the state of one gem-matching battle between the player and an NPC: each side's running
 * record, the battle mode, the gem group and the current round. InitFightData builds both records
 * from character, bag and monster data, then applies the mode's skill rules and gem group. Damage,
 * Recovery, AddMagic and MinusMagic collect per-round changes between StartRoundData and
 * EndRoundData, which adds them to the totals and clamps them. The IMD methods and UsedEnergy
 * change the totals at once and refresh the fight UI. The gem helpers turn a roll into a gem from
 * the group's drop table, and the buff counters scan each side's buff list.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightData
{
	/// <summary>
	/// Player totals, built in InitPlayerData and replaced as a whole by SetPlayerData, UsedEnergy
	/// and ReturnUsedEnergy.
	/// </summary>
	private DefFight.FightPlayerData myData;			//我
	private DefFight.FightPlayerData npcData;			//npc

	//战场属性
	private DefChapter.BattleData battleData;			//战场数据
	/// <summary>
	/// Stays a default instance when the battle's model is 0; otherwise it is read from config in
	/// InitBattleData.
	/// </summary>
	private DefFightModel.FightModelData fightModelData;//战场模式数据
	/// <summary>
	/// Stays null unless the battle has a non-zero model.
	/// </summary>
	private List<DefFightModel.FightModeCasting> fightModelCastingList;	//战场特殊属性数据
	private DefGem.GemGroupData gemGrouop;				//魔石数据

	/// <summary>
	/// Set only in StartRoundData from the fight scene's controller; AddGemDelCount uses it to pick
	/// which side's counters grow.
	/// </summary>
	private DefFight.Controller currentController;		//当前回合是谁
	
	/// <summary>
	/// Per-round changes for the player: created empty in StartRoundData, raised by Damage,
	/// Recovery, AddMagic and MinusMagic, and added into myData by EndRoundData.
	/// </summary>
	private DefFight.FightPlayerData roundDataMy;		//本轮我的属性值
	private DefFight.FightPlayerData roundDataNpc;		//本轮npc的属性值

	/// <summary>
	/// Reset to zero by InitFightData and only raised by AddDelGemCount.
	/// </summary>
	private int delGemCount;							//消除多个魔石次数

	/// <summary>
	/// Copied once in InitBattleData from the chapter record for this battle's ID.
	/// </summary>
	private bool isBattleFinish;						//当前战场是否已完成

	private List<FightGemObj> resetGemData;				//被消除重置的魔石类型

	//BUFFARRAY
	public VALBEZA.GamingBuff[] myBuffArray;				//战斗中的我身上的buff
	public VALBEZA.GamingBuff[] npcBuffArray;				//战斗中的npcbuff

	public FightData()
	{
		Init();
	}
	private void Init()
	{

	}

	public void Destroy()
	{

	}
	
	public void Run(float _time)
	{

	}

	/// <summary>
	/// Player records must be built before the battle data, because InitBattleData may clear or
	/// replace both sides' skillIDList depending on the mode.
	/// </summary>
	public void InitFightData()
	{
		delGemCount = 0;
		InitPlayerData();
		InitBattleData();
	}

	/// <summary>
	/// 构造角色数据
	/// </summary>
	private void InitPlayerData()
	{
		//这副本中的主角数据
		DefFight.FightPlayerData pvpMyData=Main.data.readyFight.GetPvpSelfData();
		
		// hp and totalHp both come from the PvP self data, so the player starts at full health.
		// All five energies start at zero.
		myData = new DefFight.FightPlayerData();
		myData.headIcon = Main.data.character.headicon;
		myData.player = DefFight.Controller.PLAYER;
		myData.userID = Main.data.character.ID;
		
		myData.playerName = Main.data.character.name;
		myData.speed = Main.data.character.morale;
		myData.doubleHit = Main.data.character.doubleHit;
		myData.hp = pvpMyData.hp;
		myData.totalHp = pvpMyData.hp;
		myData.exp = Main.data.character.exp.exp;
		myData.totalExp = Main.data.character.exp.total;
		myData.level = Main.data.character.level;
		myData.career = Main.data.character.career;
		myData.gold = Main.data.bag.GetGoldCount();
		myData.redEnergy = 0;
		myData.blueEnergy = 0;
		myData.yellowEnergy = 0;
		myData.greenEnergy = 0;
		myData.purpleEnergy = 0;
		myData.attack = Main.data.character.atk;
		// oAttack is not changed anywhere in this class, while attack grows by each round's delta
		// in EndRoundData.
		myData.oAttack = Main.data.character.atk;
		myData.skillIDList = Main.data.character.GetSkillIDInSlot();		//技能id列表
        // One use counter per slotted skill, each starting at zero; AddUseSkillCount later finds
        // an entry by skillId.
        myData.useSkillCountList = new List<VALBEZA.SkillUse>();
		for(int i = 0; i < myData.skillIDList.Count; ++i)
		{
			VALBEZA.SkillUse ud = new VALBEZA.SkillUse();
			ud.skillId = myData.skillIDList[i];
			ud.count = 0;
			myData.useSkillCountList.Add(ud);
		}

		myData.buffList = new List<FightBuffBase>();						//buff列表

		// The NPC record is filled from the monster config of the prepared fight, with numeric
		// fields cast to int.
		DefMonster.MonsterData monster = Main.data.readyFight.GetMonsterData();
		npcData = new DefFight.FightPlayerData();
		npcData.headIcon = monster.headRes;
		npcData.player = DefFight.Controller.NPC;
		npcData.userID = monster.ID;
		npcData.playerName = monster.des;
		npcData.speed = (int)monster.morale;
		npcData.doubleHit = (float)monster.doubleHit;
		npcData.hp = (int)monster.hp;
		npcData.totalHp = (int)monster.hp;
		// exp, totalExp and career are fixed values here and are not read from the monster.
		npcData.exp = 0;
		npcData.totalExp = 100;
		
		npcData.level = monster.level;
		npcData.career = 2;
		npcData.gold = 0;
		npcData.redEnergy = 0;
		npcData.blueEnergy = 0;
		npcData.yellowEnergy = 0;
		npcData.greenEnergy = 0;
		npcData.purpleEnergy = 0;
		npcData.attack = (int)monster.atk;
		npcData.oAttack = (int)monster.atk;
		npcData.skillIDList = new List<int>();
		npcData.skillLevelList = new List<int>();
		// With no skillArray the NPC gets empty skill lists. skillLevelArray is read at the same
		// index, so it must be at least as long as skillArray.
		if(monster.skillArray != null)
		{
			for(int i = 0; i < monster.skillArray.Length; ++i)
			{
				npcData.skillIDList.Add(monster.skillArray[i]);
				npcData.skillLevelList.Add(monster.skillLevelArray[i]);
			}
		}
		//真实的数据层级 如果技能布局修改过 下面代码需修改
		npcData.skillDataList = new List<DefSkill.SkillData>();
		// Each NPC skill gets a SkillData entry with cd 0. UpdateNpcSkillCd later counts these
		// values down or overwrites them.
		for(int i = 0; i < npcData.skillIDList.Count; ++i)
		{
			DefSkill.SkillData skillData = new DefSkill.SkillData();
			skillData.skillID = npcData.skillIDList[i];
			skillData.level = npcData.skillLevelList[i];
            skillData.cd = 0;
			npcData.skillDataList.Add(skillData);
		}
		npcData.useSkillCountList = new List<VALBEZA.SkillUse>();
		for(int i = 0; i < npcData.skillIDList.Count; ++i)
		{
			VALBEZA.SkillUse ud = new VALBEZA.SkillUse();
			ud.skillId = npcData.skillIDList[i];
			ud.count = 0;
			npcData.useSkillCountList.Add(ud);
		}

		npcData.buffList = new List<FightBuffBase>();						//buff列表
	}
	
	/// <summary>
	/// 构造当前战场数据
	/// </summary>
	private void InitBattleData()
	{
		// Defaults are created first, then replaced by the prepared fight's battle data when
		// Main.data exists.
		battleData = new DefChapter.BattleData();
		fightModelData = new DefFightModel.FightModelData();
		
		if(Main.data != null)
		{
			battleData = Main.data.readyFight.GetBattleData();
		}
		// With model 0 there is no mode lookup: fightModelData keeps its default and
		// fightModelCastingList stays null, which is what GetFightModelCastingList then returns.
		if(battleData.model != 0)
		{
			fightModelData = Main.config.fightModel.GetFightModelData(battleData.model);
			fightModelCastingList = new List<DefFightModel.FightModeCasting>();
		    for(int i = 0; i < fightModelData.castingIDList.Count; ++i)
		    {
		    	fightModelCastingList.Add(Main.config.fightModel.GetFightModelCastingData(fightModelData.castingIDList[i]));
		    }
		}
		
		//根据战场类型 赋值技能数据
		//固定技能 读取自己的技能数据 npc技能自身携带数据 不受模式影响
		//自定义技能 双方读取规定的技能 两者都一致 即相同
		if(fightModelData.skillType == 3)	//全自定义
		{
			// This clearing runs after InitPlayerData built useSkillCountList and the NPC
			// skillDataList from the old ids, and those lists are not rebuilt here.
			myData.skillIDList.Clear();
			npcData.skillIDList.Clear();
		}
		else if(fightModelData.skillType == 2)//固定
		{
			// Both sides receive the same list object, so any change to one side's skillIDList
			// also shows on the other side.
			myData.skillIDList = fightModelData.sikllIDList;
			npcData.skillIDList = fightModelData.sikllIDList;
		}
		else if(fightModelData.skillType == 1) //全部随机
		{
		}
		
		//魔石数据获取
		gemGrouop = new DefGem.GemGroupData();
		// With group 0 an empty GemGroupData is kept. GetGemCastingData and
		// GetGemCastingDataNormal then return their defaults, because gemList is null.
		if(fightModelData.gemGroup != 0)
		{
			gemGrouop = Main.config.gem.GetGroupData(fightModelData.gemGroup);
		}

		isBattleFinish = Main.data.chapter.GetBattleData(battleData.ID).isFinish;

	}
	
	/// <summary>
	/// 获取战场中，谁为先发类型
	/// </summary>
	/// <returns>DefFight.Controller</returns>
	public DefFight.Controller GetFirstController()
	{
		// The NPC goes first only when it is strictly faster; with both speeds at 10 the player
		// goes first.
		if(npcData.speed > myData.speed)
		{
			return DefFight.Controller.NPC;
		}
		return DefFight.Controller.PLAYER;
	}
	
	/// <summary>
	/// 获取角色完整数据
	/// </summary>
	public DefFight.FightPlayerData GetPlayerData(DefFight.Controller _player)
	{
		if(_player == DefFight.Controller.PLAYER)
		{
			return myData;
		}
		else if(_player == DefFight.Controller.NPC)
		{
			return npcData;
		}
		// An unknown controller gets a throwaway record marked NULL. UsedEnergy checks for that
		// mark, and SetPlayerData ignores such a record.
		return new DefFight.FightPlayerData(){player = DefFight.Controller.NULL};
	}
	
	/// <summary>
	/// 更新角色数据
	/// </summary>
	public void SetPlayerData(DefFight.FightPlayerData _data)
	{
		if(_data.player == DefFight.Controller.NPC)
		{
			npcData = _data;
		}
		else if(_data.player == DefFight.Controller.PLAYER)
		{
			myData = _data;
		}
	}
	
	/// <summary>
	/// 以枚举形式获取到指定角色身上的魔法值
	/// </summary>
	public int GetPlayerMagic(DefFight.Controller _player , int _type)
	{
		// Reads the stored total, not the round delta. Returns -1 when either the controller or
		// the color code does not match.
		if(_player == DefFight.Controller.PLAYER)
		{
			if(_type == (int)DefFight.COLOR.RED)
			{
				return myData.redEnergy;
			}
			else if(_type == (int)DefFight.COLOR.BLUE)
			{
				return myData.blueEnergy;
			}
			else if(_type == (int)DefFight.COLOR.YELLOW)
			{
				return myData.yellowEnergy;
			}
			else if(_type == (int)DefFight.COLOR.GREEN)
			{
				return myData.greenEnergy;
			}
			else if(_type == (int)DefFight.COLOR.PURPLE)
			{
				return myData.purpleEnergy;
			}
		}
		else if(_player == DefFight.Controller.NPC)
		{
			if(_type == (int)DefFight.COLOR.RED)
			{
				return npcData.redEnergy;
			}
			else if(_type == (int)DefFight.COLOR.BLUE)
			{
				return npcData.blueEnergy;
			}
			else if(_type == (int)DefFight.COLOR.YELLOW)
			{
				return npcData.yellowEnergy;
			}
			else if(_type == (int)DefFight.COLOR.GREEN)
			{
				return npcData.greenEnergy;
			}
			else if(_type == (int)DefFight.COLOR.PURPLE)
			{
				return npcData.purpleEnergy;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// 以枚举形式设置角色身上的魔法值
	/// </summary>
	public void SetPlayerMagic(DefFight.Controller _player , int _type , int _magic)
	{
		// Reads the whole record, sets one color and writes the record back. No 0–32 clamp is
		// applied, and an unknown color leaves the record unchanged.
		DefFight.FightPlayerData f = GetPlayerData(_player);
		if(_type == (int)DefFight.COLOR.RED)
		{
			f.redEnergy = _magic;
		}
		else if(_type == (int)DefFight.COLOR.BLUE)
		{
			f.blueEnergy = _magic;
		}
		else if(_type == (int)DefFight.COLOR.YELLOW)
		{
			f.yellowEnergy = _magic;
		}
		else if(_type == (int)DefFight.COLOR.GREEN)
		{
			f.greenEnergy = _magic;
		}
		else if(_type == (int)DefFight.COLOR.PURPLE)
		{
			f.purpleEnergy = _magic;
		}
		SetPlayerData(f);
	}

	/// <summary>
	/// 构造本轮数据 回合开始时 记录本轮数据
	/// </summary>
	public void StartRoundData()
	{
		// Starts fresh, zeroed round records tagged with their side, so SetRoundData can route
		// them back. The accumulating methods below depend on these records existing.
		currentController = Main.scene.fight.controller.GetController();
		roundDataMy = new DefFight.FightPlayerData();
		roundDataMy.player = DefFight.Controller.PLAYER;
		roundDataNpc = new DefFight.FightPlayerData();
		roundDataNpc.player = DefFight.Controller.NPC;
	}

	/// <summary>
	/// 构造本轮数据 回合结束 本轮数据加上 赋值给战斗数据 重置本轮属性值
	/// </summary>
	public void EndRoundData()
	{


		// Each round delta is added to its total and then clamped to 0–32. For example, red 30
		// plus a round delta of +5 gives 35, which is stored as 32. The round records are not
		// reset here; the next StartRoundData replaces them.
		myData.exp += roundDataMy.exp;
		myData.gold += roundDataMy.gold;
		myData.redEnergy += roundDataMy.redEnergy;
		if(myData.redEnergy > 32)
		{
			myData.redEnergy = 32;
		}
		else if(myData.redEnergy < 0)
		{
			myData.redEnergy = 0;
		}
		myData.blueEnergy += roundDataMy.blueEnergy;
		if(myData.blueEnergy > 32)
		{
			myData.blueEnergy = 32;
		}
		else if(myData.blueEnergy < 0)
		{
			myData.blueEnergy = 0;
		}
		myData.yellowEnergy += roundDataMy.yellowEnergy;
		if(myData.yellowEnergy > 32)
		{
			myData.yellowEnergy = 32;
		}
		else if(myData.yellowEnergy < 0)
		{
			myData.yellowEnergy = 0;
		}
		myData.greenEnergy += roundDataMy.greenEnergy;
		if(myData.greenEnergy > 32)
		{
			myData.greenEnergy = 32;
		}
		else if(myData.greenEnergy < 0)
		{
			myData.greenEnergy = 0;
		}
		myData.purpleEnergy += roundDataMy.purpleEnergy;
		if(myData.purpleEnergy > 32)
		{
			myData.purpleEnergy = 32;
		}
		else if(myData.purpleEnergy < 0)
		{
			myData.purpleEnergy = 0;
		}
		// attack, doubleHit, exp, gold and the del counters are added without any bounds.
		myData.attack += roundDataMy.attack;
		myData.doubleHit += roundDataMy.doubleHit;
		// Recovery and damage are netted before the single clamp. With hp 40 of 50, recovery 20
		// and damage 5, hp becomes 55 and is capped to 50.
		myData.hp += roundDataMy.recovery;
		myData.hp -= roundDataMy.damage;
		myData.delRed += roundDataMy.delRed;
		myData.delBlue += roundDataMy.delBlue;
		myData.delYellow += roundDataMy.delYellow;
		myData.delGreen += roundDataMy.delGreen;
		myData.delPurple += roundDataMy.delPurple;
		if(myData.hp > myData.totalHp)
		{
			myData.hp = myData.totalHp;
		}
		else if(myData.hp < 0)
		{
			myData.hp = 0;
		}
		
		// Same folding and clamping for the NPC side.
		npcData.exp += roundDataNpc.exp;
		npcData.gold += roundDataNpc.gold;
		npcData.redEnergy += roundDataNpc.redEnergy;
		if(npcData.redEnergy > 32)
		{
			npcData.redEnergy = 32;
		}
		else if(npcData.redEnergy < 0)
		{
			npcData.redEnergy = 0;
		}
		npcData.blueEnergy += roundDataNpc.blueEnergy;
		if(npcData.blueEnergy > 32)
		{
			npcData.blueEnergy = 32;
		}
		else if(npcData.blueEnergy < 0)
		{
			npcData.blueEnergy = 0;
		}
		npcData.yellowEnergy += roundDataNpc.yellowEnergy;
		if(npcData.yellowEnergy > 32)
		{
			npcData.yellowEnergy = 32;
		}
		else if(npcData.yellowEnergy < 0)
		{
			npcData.yellowEnergy = 0;
		}
		npcData.greenEnergy += roundDataNpc.greenEnergy;
		if(npcData.greenEnergy > 32)
		{
			npcData.greenEnergy = 32;
		}
		else if(npcData.greenEnergy < 0)
		{
			npcData.greenEnergy = 0;
		}
		npcData.purpleEnergy += roundDataNpc.purpleEnergy;
		if(npcData.purpleEnergy > 32)
		{
			npcData.purpleEnergy = 32;
		}
		else if(npcData.purpleEnergy < 0)
		{
			npcData.purpleEnergy = 0;
		}
		npcData.attack += roundDataNpc.attack;
		npcData.doubleHit += roundDataNpc.doubleHit;
		npcData.hp += roundDataNpc.recovery;
		npcData.hp -= roundDataNpc.damage;
		npcData.delRed += roundDataNpc.delRed;
		npcData.delBlue += roundDataNpc.delBlue;
		npcData.delYellow += roundDataNpc.delYellow;
		npcData.delGreen += roundDataNpc.delGreen;
		npcData.delPurple += roundDataNpc.delPurple;
		if(npcData.hp > npcData.totalHp)
		{
			npcData.hp = npcData.totalHp;
		}
		else if(npcData.hp < 0)
		{
			npcData.hp = 0;
		}

		// The UI refresh is skipped when no fight scene exists, so the data can change without a
		// scene.
		if(Main.scene.fight != null)
		{
			Main.scene.fight.ui.Update();
		}

	}
	
	/// <summary>
	/// 本轮的角色伤害记录
	/// </summary>
	public void Damage(DefFight.Controller _controller, int _damage)
	{
		// Only the round record changes here; hp drops when EndRoundData subtracts the summed
		// damage. Unknown controllers are ignored.
		if(_controller == DefFight.Controller.NPC)
		{
			roundDataNpc.damage += _damage;
		}
		else if(_controller == DefFight.Controller.PLAYER)
		{
			roundDataMy.damage += _damage;
		}
	}
	
	/// <summary>
	/// 本轮角色回血
	/// </summary>
	public void Recovery(DefFight.Controller _controller, int _recovery)
	{
		if(_controller == DefFight.Controller.NPC)
		{
			roundDataNpc.recovery += _recovery;
		}
		else if(_controller == DefFight.Controller.PLAYER)
		{
			roundDataMy.recovery += _recovery;
		}
	}
	
	/// <summary>
	/// 本轮角色加魔力
	/// </summary>
	public void AddMagic(DefFight.Controller _controller, int _type, int _magic)
	{
		// Round deltas are not clamped as they grow. A player at red 30 who gains 5 and then 4 in
		// one round holds a delta of +9, and EndRoundData caps the total at 32.
		if(_controller == DefFight.Controller.NPC)
		{
			if(_type == (int)DefFight.COLOR.RED)
			{
				roundDataNpc.redEnergy += _magic;
			}
			else if(_type == (int)DefFight.COLOR.BLUE)
			{
				roundDataNpc.blueEnergy += _magic;
			}
			else if(_type == (int)DefFight.COLOR.YELLOW)
			{
				roundDataNpc.yellowEnergy += _magic;
			}
			else if(_type == (int)DefFight.COLOR.GREEN)
			{
				roundDataNpc.greenEnergy += _magic;
			}
			else if(_type == (int)DefFight.COLOR.PURPLE)
			{
				roundDataNpc.purpleEnergy += _magic;
			}
		}
		else if(_controller == DefFight.Controller.PLAYER)
		{
			if(_type == (int)DefFight.COLOR.RED)
			{
				roundDataMy.redEnergy += _magic;
			}
			else if(_type == (int)DefFight.COLOR.BLUE)
			{
				roundDataMy.blueEnergy += _magic;
			}
			else if(_type == (int)DefFight.COLOR.YELLOW)
			{
				roundDataMy.yellowEnergy += _magic;
			}
			else if(_type == (int)DefFight.COLOR.GREEN)
			{
				roundDataMy.greenEnergy += _magic;
			}
			else if(_type == (int)DefFight.COLOR.PURPLE)
			{
				roundDataMy.purpleEnergy += _magic;
			}
		}
	}
	
	/// <summary>
	/// 实时角色加魔力
	/// </summary>
	public void AddMagicIMD(DefFight.Controller _controller , int _type , int _magic)
	{
		// Changes the total at once rather than the round delta. Only the upper bound of 32 is
		// checked here.
		DefFight.FightPlayerData f = GetPlayerData(_controller);
		if(_type == (int)DefFight.COLOR.RED)
		{
			f.redEnergy += _magic;
			if(f.redEnergy > 32)
			{
				f.redEnergy = 32;
			}
		}
		else if(_type == (int)DefFight.COLOR.BLUE)
		{
			f.blueEnergy += _magic;
			if(f.blueEnergy > 32)
			{
				f.blueEnergy = 32;
			}
		}
		else if(_type == (int)DefFight.COLOR.YELLOW)
		{
			f.yellowEnergy += _magic;
			if(f.yellowEnergy > 32)
			{
				f.yellowEnergy = 32;
			}
		}
		else if(_type == (int)DefFight.COLOR.GREEN)
		{
			f.greenEnergy += _magic;
			if(f.greenEnergy > 32)
			{
				f.greenEnergy = 32;
			}
		}
		else if(_type == (int)DefFight.COLOR.PURPLE)
		{
			f.purpleEnergy += _magic;
			if(f.purpleEnergy > 32)
			{
				f.purpleEnergy = 32;
			}
		}

		SetPlayerData(f);
		if(Main.scene.fight != null)
		{
			Main.scene.fight.ui.Update();
		}
	}
	
	/// <summary>
	/// 本轮角色减魔力
	/// </summary>
	public void MinusMagic(DefFight.Controller _controller, int _type, int _magic)
	{
		// Subtracts from the round delta, which may go negative; EndRoundData floors the total at
		// 0.
		if(_controller == DefFight.Controller.NPC)
		{
			if(_type == (int)DefFight.COLOR.RED)
			{
				roundDataNpc.redEnergy -= _magic;
			}
			else if(_type == (int)DefFight.COLOR.BLUE)
			{
				roundDataNpc.blueEnergy -= _magic;
			}
			else if(_type == (int)DefFight.COLOR.YELLOW)
			{
				roundDataNpc.yellowEnergy -= _magic;
			}
			else if(_type == (int)DefFight.COLOR.GREEN)
			{
				roundDataNpc.greenEnergy -= _magic;
			}
			else if(_type == (int)DefFight.COLOR.PURPLE)
			{
				roundDataNpc.purpleEnergy -= _magic;
			}
		}
		else if(_controller == DefFight.Controller.PLAYER)
		{
			if(_type == (int)DefFight.COLOR.RED)
			{
				roundDataMy.redEnergy -= _magic;
			}
			else if(_type == (int)DefFight.COLOR.BLUE)
			{
				roundDataMy.blueEnergy -= _magic;
			}
			else if(_type == (int)DefFight.COLOR.YELLOW)
			{
				roundDataMy.yellowEnergy -= _magic;
			}
			else if(_type == (int)DefFight.COLOR.GREEN)
			{
				roundDataMy.greenEnergy -= _magic;
			}
			else if(_type == (int)DefFight.COLOR.PURPLE)
			{
				roundDataMy.purpleEnergy -= _magic;
			}
		}
	}
	
	/// <summary>
	/// 实时角色减魔力
	/// </summary>
	public void MinusMagicIMD(DefFight.Controller _controller, int _type, int _magic)
	{
		// Changes the total at once and floors it at 0: 3 minus 5 is stored as 0. No upper bound
		// is checked.
		DefFight.FightPlayerData f = GetPlayerData(_controller);
		if(_type == (int)DefFight.COLOR.RED)
		{
			f.redEnergy -= _magic;
			if(f.redEnergy < 0)
			{
				f.redEnergy = 0;
			}
		}
		else if(_type == (int)DefFight.COLOR.BLUE)
		{
			f.blueEnergy -= _magic;
			if(f.blueEnergy < 0)
			{
				f.blueEnergy = 0;
			}
		}
		else if(_type == (int)DefFight.COLOR.YELLOW)
		{
			f.yellowEnergy -= _magic;
			if(f.yellowEnergy < 0)
			{
				f.yellowEnergy = 0;
			}
		}
		else if(_type == (int)DefFight.COLOR.GREEN)
		{
			f.greenEnergy -= _magic;
			if(f.greenEnergy < 0)
			{
				f.greenEnergy = 0;
			}
		}
		else if(_type == (int)DefFight.COLOR.PURPLE)
		{
			f.purpleEnergy -= _magic;
			if(f.purpleEnergy < 0)
			{
				f.purpleEnergy = 0;
			}
		}

		SetPlayerData(f);
		if(Main.scene.fight != null)
		{
			Main.scene.fight.ui.Update();
		}
	}
	
	/// <summary>
	/// 实时交换角色某魔力数量
	/// </summary>
	public void ExchangeMagicIMD(DefFight.Controller _controller, int _type, int _exchangeType)
	{
		// Swaps one color of the acting side with another color of the opponent. For example, with
		// controller NPC, _type RED and _exchangeType BLUE, an NPC red of 5 and a player blue of
		// 12 become NPC red 12 and player blue 5. Both values are read before either is written.
		if(_controller == DefFight.Controller.NPC)
		{
			int m1 = GetPlayerMagic(DefFight.Controller.NPC , _type);
			int m2 = GetPlayerMagic(DefFight.Controller.PLAYER , _exchangeType);
			SetPlayerMagic(DefFight.Controller.NPC , _type , m2);
			SetPlayerMagic(DefFight.Controller.PLAYER , _exchangeType , m1);
		}
		else if(_controller == DefFight.Controller.PLAYER)
		{
			int m1 = GetPlayerMagic(DefFight.Controller.PLAYER , _type);
			int m2 = GetPlayerMagic(DefFight.Controller.NPC , _exchangeType);
			SetPlayerMagic(DefFight.Controller.PLAYER , _type , m2);
			SetPlayerMagic(DefFight.Controller.NPC , _exchangeType , m1);
		}
		
		if(Main.scene.fight != null)
		{
			Main.scene.fight.ui.Update();
		}
	}

	//消除多种魔石次数记录
	public void AddGemDelCount(int _type , int _count = 1)
	{
		// Adds straight into the totals of the side named by currentController, so StartRoundData
		// must have run. Codes map 0 red, 1 blue, 2 yellow, 3 green, 9 purple, 4 knife, 5 big
		// knife, 6 big recovery, 7 recovery and 8 all. Other codes change nothing.
		if(currentController == DefFight.Controller.NPC)
		{
			if(_type == 0)
			{
				npcData.delRed += _count;
			}
			else if(_type == 1)
			{
				npcData.delBlue += _count;
			}
			else if(_type == 2)
			{
				npcData.delYellow += _count;
			}
			else if(_type == 3)
			{
				npcData.delGreen += _count;
			}
			else if(_type == 9)
			{
				npcData.delPurple += _count;
			}
			else if(_type == 6)
			{
				npcData.delBigRecovery += _count;
			}
			else if(_type == 7)
			{
				npcData.delRecovery += _count;
			}
			else if(_type == 5)
			{
				npcData.delBigKnife += _count;
			}
			else if(_type == 4)
			{
				npcData.delKnife += _count;
			}
			else if(_type == 8)
			{
				npcData.delAll += _count;
			}
		}
		else if(currentController == DefFight.Controller.PLAYER)
		{
			if(_type == 0)
			{
				myData.delRed += _count;
			}
			else if(_type == 1)
			{
				myData.delBlue += _count;
			}
			else if(_type == 2)
			{
				myData.delYellow += _count;
			}
			else if(_type == 3)
			{
				myData.delGreen += _count;
			}
			else if(_type == 9)
			{
				myData.delPurple += _count;
			}
			else if(_type == 6)
			{
				myData.delBigRecovery += _count;
			}
			else if(_type == 7)
			{
				myData.delRecovery += _count;
			}
			else if(_type == 5)
			{
				myData.delBigKnife += _count;
			}
			else if(_type == 4)
			{
				myData.delKnife += _count;
			}
			else if(_type == 8)
			{
				myData.delAll += _count;
			}
		}
	}

	public DefFight.FightPlayerData GetRoundData(DefFight.Controller _controller)
	{
		// r is returned only for a controller that is neither side. Both real sides get their live
		// round records.
		DefFight.FightPlayerData r = new DefFight.FightPlayerData();
		if(_controller == DefFight.Controller.NPC)
		{
			return roundDataNpc;
		}
		else if(_controller == DefFight.Controller.PLAYER)
		{
			return roundDataMy;
		}
		return r;
	}

	/// <summary>
	/// Routes by the record's player tag, so a record with any other tag is dropped.
	/// </summary>
	public void SetRoundData(DefFight.FightPlayerData _data)
	{
		if(_data.player == DefFight.Controller.NPC)
		{
			roundDataNpc = _data;
		}
		else if(_data.player == DefFight.Controller.PLAYER)
		{
			roundDataMy = _data;
		}
	}

	public int GetBuffCount(DefFight.Controller _controller)
	{
		if(_controller == DefFight.Controller.NPC)
		{
			return npcData.buffList.Count;
		}
		else if(_controller == DefFight.Controller.PLAYER)
		{
			return myData.buffList.Count;
		}
		return 0;
	}

	/// <summary>
	/// Counts buffs whose data type is 1; GetDeBuffCount counts type 2.
	/// </summary>
	public int GetGoodBuffCount(DefFight.Controller _controller)
	{
		int num = 0;
		if(_controller == DefFight.Controller.NPC)
		{
			for(int i = 0; i < npcData.buffList.Count; ++i)
			{
				if(npcData.buffList[i].GetData().type == 1)
				{
					num += 1;
				}
			}
		}
		else if(_controller == DefFight.Controller.PLAYER)
		{
			for(int i = 0; i < myData.buffList.Count; ++i)
			{
				if(myData.buffList[i].GetData().type == 1)
				{
					num += 1;
				}
			}
		}
		return num;
	}

	public int GetDeBuffCount(DefFight.Controller _controller)
	{
		int num = 0;
		if(_controller == DefFight.Controller.NPC)
		{
			for(int i = 0; i < npcData.buffList.Count; ++i)
			{
				if(npcData.buffList[i].GetData().type == 2)
				{
					num += 1;
				}
			}
		}
		else if(_controller == DefFight.Controller.PLAYER)
		{
			for(int i = 0; i < myData.buffList.Count; ++i)
			{
				if(myData.buffList[i].GetData().type == 2)
				{
					num += 1;
				}
			}
		}
		return num;
	}

	/// <summary>
	/// Counts buffs in state 1 that still have rounds left. The silence and no-magic counts below
	/// check states 2 and 3 without looking at rounds.
	/// </summary>
	public int GetDizzyBuffCount(DefFight.Controller _controller)
	{
		int num = 0;
		if(_controller == DefFight.Controller.NPC)
		{
			for(int i = 0; i < npcData.buffList.Count; ++i)
			{
				if(npcData.buffList[i].GetState() == 1 && npcData.buffList[i].GetRound() > 0)
				{
					num += 1;
				}
			}
		}
		else if(_controller == DefFight.Controller.PLAYER)
		{
			for(int i = 0; i < myData.buffList.Count; ++i)
			{
				if(myData.buffList[i].GetState() == 1 && myData.buffList[i].GetRound() > 0)
				{
					num += 1;
				}
			}
		}
		return num;
	}

	public int GetSilenceBuffCount(DefFight.Controller _controller)
	{
		int num = 0;
		if(_controller == DefFight.Controller.NPC)
		{
			for(int i = 0; i < npcData.buffList.Count; ++i)
			{
				if(npcData.buffList[i].GetState() == 2)
				{
					num += 1;
				}
			}
		}
		else if(_controller == DefFight.Controller.PLAYER)
		{
			for(int i = 0; i < myData.buffList.Count; ++i)
			{
				if(myData.buffList[i].GetState() == 2)
				{
					num += 1;
				}
			}
		}
		return num;
	}

	public int GetNoMagicBuffCount(DefFight.Controller _controller)
	{
		int num = 0;
		if(_controller == DefFight.Controller.NPC)
		{
			for(int i = 0; i < npcData.buffList.Count; ++i)
			{
				if(npcData.buffList[i].GetState() == 3)
				{
					num += 1;
				}
			}
		}
		else if(_controller == DefFight.Controller.PLAYER)
		{
			for(int i = 0; i < myData.buffList.Count; ++i)
			{
				if(myData.buffList[i].GetState() == 3)
				{
					num += 1;
				}
			}
		}
		return num;
	}

	/// <summary>
	/// Subtracts the skill's five color costs from the totals with no clamp. It does nothing when
	/// config is missing, the skill id resolves to 0, or the player is NULL. Blue 10 with a cost of
	/// 4 becomes 6. The UI still refreshes unless _isUpdateUi is false.
	/// </summary>
	public void UsedEnergy(int _skillID, DefFight.Controller _player, bool _isUpdateUi = true)
	{
		if(Main.config != null)
		{
			DefSkill.SkillData s = Main.config.skill.GetSkillData(_skillID);
			DefFight.FightPlayerData d = GetPlayerData(_player);
			if(d.player != DefFight.Controller.NULL && s.skillID != 0)
			{
				d.redEnergy -= s.red;
				d.blueEnergy -= s.blue;
				d.yellowEnergy -= s.yellow;
				d.greenEnergy -= s.green;
				d.purpleEnergy -= s.purple;
				if(d.player == DefFight.Controller.NPC)
				{
					npcData = d;
				}
				else if(d.player == DefFight.Controller.PLAYER)
				{
					myData = d;
				}
			}
		}
		if(Main.scene.fight != null && _isUpdateUi)
		{
			Main.scene.fight.ui.Update();
		}
	}

	/// <summary>
	/// Exact reverse of UsedEnergy: blue 6 with the same cost of 4 returns to 10. No clamp is
	/// applied either way.
	/// </summary>
	public void ReturnUsedEnergy(int _skillID, DefFight.Controller _player , bool _isUpdateUi = true)
	{
		if(Main.config != null)
		{
			DefSkill.SkillData s = Main.config.skill.GetSkillData(_skillID);
			DefFight.FightPlayerData d = GetPlayerData(_player);
			if(d.player != DefFight.Controller.NULL && s.skillID != 0)
			{
				d.redEnergy += s.red;
				d.blueEnergy += s.blue;
				d.yellowEnergy += s.yellow;
				d.greenEnergy += s.green;
				d.purpleEnergy += s.purple;
				if(d.player == DefFight.Controller.NPC)
				{
					npcData = d;
				}
				else if(d.player == DefFight.Controller.PLAYER)
				{
					myData = d;
				}
			}
		}
		if(Main.scene.fight != null && _isUpdateUi)
		{
			Main.scene.fight.ui.Update();
		}
	}
	
	public DefFight.Controller GetWinPlayer()
	{
		// The player is checked first, so if both hp values are at or below zero the NPC wins.
		// NULL means both sides are still alive.
		if(myData.hp <= 0)
		{
			return DefFight.Controller.NPC;
		}
		else if(npcData.hp <= 0)
		{
			return DefFight.Controller.PLAYER;
		}
		return DefFight.Controller.NULL;
	}

	public DefGem.GemGroupData GetGemGroupData()
	{
		return gemGrouop;
	}

	/// <summary>
	/// Treats _p as a roll against bands built from fractions times 100. With [0.5, 0.3, 0.2] the
	/// bands are [0,50), [50,80) and [80,100), so _p 65 picks index 1. A roll past the last band
	/// returns -1.
	/// </summary>
	public int GetCreateGemType(int _p, List<float> _percentList = null)
	{
		List<float> p = _percentList;
		// A null or empty custom list falls back to the group's own drop table.
		if(p == null ||(p != null && p.Count == 0))
		{
			p = gemGrouop.dropPercentList;
		}
		
		float percent = 0;
		for(int i = 0; i < p.Count; ++i)
		{
			if(_p >= percent && _p < p[i] * 100 + percent)
			{
				// Index i is used in gemList, so a custom percent list must follow gemList's order
				// and length.
				return Main.config.gem.GetGemCastingData(gemGrouop.gemList[i]).type;
			}
			percent += p[i] * 100;
		}
		return -1;
	}
	
	/// <summary>
	/// Same banding as GetCreateGemType, but it returns the whole casting data. A roll outside all
	/// bands gives a fresh entry with type -1.
	/// </summary>
	public DefGem.GemCastingData GetCreateGemCastingData(int _p , List<float> _percentList = null)
	{

		DefGem.GemCastingData g = new DefGem.GemCastingData();
		g.type = -1;
		List<float> p = _percentList;
		if(p == null ||(p != null && p.Count == 0))
		{
			p = gemGrouop.dropPercentList;
		}
		
		float percent = 0;
		for(int i = 0; i < p.Count; ++i)
		{
			if(_p >= percent && _p < p[i] * 100 + percent)
			{
				return Main.config.gem.GetGemCastingData(gemGrouop.gemList[i]);
			}
			percent += p[i] * 100;
		}
		return g;
	}

	/// <summary>
	/// 根据类型 和ID 寻找魔石对象数据
	/// </summary>
	public DefGem.GemCastingData GetGemCastingData(int _type , int _ID)
	{
		// When nothing matches, r holds the last entry checked, so callers get that entry; only a
		// null or empty gemList gives the fresh default.
		DefGem.GemCastingData r = new DefGem.GemCastingData();
		if(gemGrouop.gemList != null)
		{
			for(int i = 0; i < gemGrouop.gemList.Count; ++i)
			{
				r = Main.config.gem.GetGemCastingData(gemGrouop.gemList[i]);
				if(r.type == _type && r.ID == _ID)
				{
					return r;
				}
			}
		}
		return r;
	}

	/// <summary>
	/// 重置场上魔石状态
	/// </summary>
	public void SetGemRandomState(int _ID , int _col , int _row)
	{

	}

	/// <summary>
	/// 根据类型 生成默认的魔石
	/// </summary>
	public DefGem.GemCastingData GetGemCastingDataNormal(int _type)
	{
		// Returns the first gem of the type whose state is 0. With no match, the last entry
		// checked is returned, as in GetGemCastingData.
		DefGem.GemCastingData r = new DefGem.GemCastingData();
		if(gemGrouop.gemList != null)
		{
			for(int i = 0; i < gemGrouop.gemList.Count; ++i)
			{
				r = Main.config.gem.GetGemCastingData(gemGrouop.gemList[i]);
				if(r.type == _type && r.state == 0)
				{
					return r;
				}
			}
		}
		return r;
	}

	public DefFightModel.FightModelData GetFightModelData()
	{
		return fightModelData;
	}

	public List<DefFightModel.FightModeCasting> GetFightModelCastingList()
	{
		return fightModelCastingList;
	}

	/// <summary>
	/// Only the first entry with a matching id is incremented; an unknown id changes nothing. The
	/// entry is read, changed and stored back at index i, so the change holds even if SkillUse is a
	/// value type.
	/// </summary>
	public void AddUseSkillCount(DefFight.Controller _player, int _skillID)
	{
		DefFight.FightPlayerData d = GetPlayerData(_player);
		for(int i = 0; i < d.useSkillCountList.Count; ++i)
		{
			if(d.useSkillCountList[i].skillId == _skillID)
			{
				VALBEZA.SkillUse ud = d.useSkillCountList[i];
				++ud.count;
				d.useSkillCountList[i] = ud;
				break;
			}
		}
		SetPlayerData(d);
	}

	/// <summary>
	/// This method and the three delete counters below all work the same way: read the side's
	/// record, increment one field, and write the record back through SetPlayerData.
	/// </summary>
	public void AddActiveCount(DefFight.Controller _player)
	{
		DefFight.FightPlayerData d = GetPlayerData(_player);
		++d.activeCount;
		SetPlayerData(d);
	}

	public void AddDelThreeCount(DefFight.Controller _player)
	{
		DefFight.FightPlayerData d = GetPlayerData(_player);
		++d.delThreeCount;
		SetPlayerData(d);
	}
	
	public void AddDelFourCount(DefFight.Controller _player)
	{
		DefFight.FightPlayerData d = GetPlayerData(_player);
		++d.delFourCount;
		SetPlayerData(d);
	}
	
	public void AddDelFiveCount(DefFight.Controller _player)
	{
		DefFight.FightPlayerData d = GetPlayerData(_player);
		++d.delFiveCount;
		SetPlayerData(d);
	}

	public void AddDelGemCount()
	{
		++delGemCount;
	}

	public int GetDelGemCount()
	{
		return delGemCount;
	}

	public bool IsBattleFinish()
	{
		return isBattleFinish;
	}

	public void UpdateNpcSkillCd()
	{
		// Lowers every positive NPC cooldown by one per call and stops at zero: a cd of 2 becomes
		// 1, then 0, and then stays 0.
		for(int i = 0; i < npcData.skillDataList.Count; ++i)
		{
			if(npcData.skillDataList[i].cd > 0)
			{
				DefSkill.SkillData sd = npcData.skillDataList[i];
				--sd.cd;
				npcData.skillDataList[i] = sd;
			}
		}
	}

	/// <summary>
	/// Only skills still cooling down (cd above 0) are changed, and each takes the turn value of
	/// the first array entry with its id. Skills missing from the array keep their cd. A null array
	/// changes nothing.
	/// </summary>
	public void UpdateNpcSkillCd(VALBEZA.CD[] _cd)
	{
		if(_cd == null)	return;
		for(int i = 0; i < npcData.skillDataList.Count; ++i)
		{
			if(npcData.skillDataList[i].cd > 0)
			{
				DefSkill.SkillData sd = npcData.skillDataList[i];
				for(int j = 0; j < _cd.Length; ++j)
				{
					if(sd.skillID == _cd[j].skillId)
					{
						sd.cd = _cd[j].turn;
						break;
					}
				}
				npcData.skillDataList[i] = sd;
			}
		}
	}

	/// <summary>
	/// Stores the caller's list reference itself, so later changes to that list show through
	/// GetResetGemData.
	/// </summary>
	public void SetResetGemData(List<FightGemObj> _gemData)
	{
		resetGemData = _gemData;
	}

	public List<FightGemObj> GetResetGemData()
	{
		return resetGemData;
	}
}
