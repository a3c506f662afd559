/*
 * Holds the state of one PVE fight: both sides' player records, the fight model and its casting
 * list, the gem group, and the plot lines grouped by round. InitData must run first. It fills the
 * player record from the character or from a demo string, and each of those paths also builds the
 * NPC from the ready-fight monster. InitBattleData then adds equipment, picks skills according to
 * the fight model and parses the plot data. During the fight, records are read and written through
 * GetPlayerData and SetPlayerData, which clamps energy and hp, and through the magic and NPC
 * cooldown helpers.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVEData 
{
	private PVEDef.PlayerData myData;
	private PVEDef.PlayerData npcData;
	/// <summary>
	/// Only AddPlayerRestartCount changes this value, and it only increments it; nothing in this
	/// class resets it.
	/// </summary>
	private int playerRestartCount;

	private DefFightModel.FightModelData fightModelData;
	/// <summary>
	/// Built only when the battle names a fight model. It holds the casting entries in the order of
	/// the model's castingIDList.
	/// </summary>
	private List<DefFightModel.FightModeCasting> fightModelCastingList;

	private DefGem.GemGroupData gemGrouop;

	private bool isBattleFinish;
	private bool isHidePause;
	/// <summary>
	/// One entry per distinct pair of round and controller, each holding that pair's raw plot
	/// strings in input order.
	/// </summary>
	private List<PVEDef.RoundPlot> roundPlotDataList;

	public PVEData()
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
	
	public void InitData()
	{
		// Battle type 1 builds the player from the character and type 2 from the demo string.
		// InitBattleData runs for every type and reads both myData and npcData.
		DefChapter.BattleData bdata = Main.data.readyFight.GetBattleData();
		
		//初始化玩家的战斗数据
		if(bdata.type == 1)
		{
			InitPlayerData();
		}
		//初始化演示战斗的数据
		else if(bdata.type == 2)
		{
			InitDemoData(bdata.demoData);
		}
		
		//初始化战斗的数据
		InitBattleData();
	}
	
	private void InitPlayerData()
	{
		myData = new PVEDef.PlayerData();
		myData.controller = PVEDef.Controller.PLAYER;
		myData.headIcon = Main.data.character.headicon;
		myData.userID = Main.data.character.ID;
		myData.name = Main.data.character.name;
		myData.morale = Main.data.character.morale;
		myData.doubleHit = Main.data.character.doubleHit;
		myData.hp = Main.data.character.hp;
		myData.totalHp = Main.data.character.hp;
		myData.level = Main.data.character.level;
		myData.redEnergy = 0;
		myData.blueEnergy = 0;
		myData.yellowEnergy = 0;
		myData.greenEnergy = 0;
		myData.purpleEnergy = 0;
		myData.attack = Main.data.character.atk;
		myData.oAttack = Main.data.character.atk;
		//赋予玩家技能数据
		myData.skillDataList = new List<PVEDef.PlayerSkillData>();
		//赋予玩家装备数据
		myData.equipDataList = new List<PVEDef.PlayerEquipData>();
		//赋予玩家消除数据（五消,四消,三消）
		myData.delFiveCount = 0;
		myData.delFourCount = 0;
		myData.delThreeCount = 0;
		myData.activeCount = 0;
		// The NPC record is built here as well, so both records exist before InitBattleData runs.
		InitNpcData();
	}
	
	private void InitDemoData(string _demoData)
	{
		// Demo string fields, split on '-': 0 head icon, 1 name, 2-5 skill IDs, 6-9 equip IDs, 10
		// morale, 11 hp, 12 attack. With fewer than 13 fields only an empty player record is built,
		// though the NPC still is.
		List<string> strList = Main.monoTool.CutString(_demoData, '-');
		myData = new PVEDef.PlayerData();
		myData.controller = PVEDef.Controller.PLAYER;
		myData.skillDataList = new List<PVEDef.PlayerSkillData>();
		myData.equipDataList = new List<PVEDef.PlayerEquipData>();
		if(strList.Count >= 13)
		{
			myData.headIcon = strList[0];
			myData.userID = 0;
			myData.name = strList[1];
			myData.morale = int.Parse(strList[10]);
			myData.doubleHit = 0;
			myData.hp = int.Parse(strList[11]);
			myData.totalHp = int.Parse(strList[11]);
			myData.level = 0;
			myData.redEnergy = 0;
			myData.blueEnergy = 0;
			myData.yellowEnergy = 0;
			myData.greenEnergy = 0;
			myData.purpleEnergy = 0;
			myData.attack = int.Parse(strList[12]);
			myData.oAttack = int.Parse(strList[12]);
			//赋予玩家技能数据
			myData.skillDataList = new List<PVEDef.PlayerSkillData>();
			//赋予玩家装备数据
			myData.equipDataList = new List<PVEDef.PlayerEquipData>();
			int skillIndex = 0;
			// A skill ID of 0 marks an empty slot and is skipped. The index counts only kept
			// skills, so IDs 5-0-7-0 give indices 0 and 1.
			for(int i = 2;i < 6;i++)
			{
				int id = int.Parse(strList[i]);
				if(id != 0)
				{
					PVEDef.PlayerSkillData skillData = new PVEDef.PlayerSkillData();
					skillData.ID = id;
					skillData.level = 1;
					skillData.index = skillIndex;
					skillData.useCount = 0;
					skillData.cd = 0;
					skillIndex++;
					myData.skillDataList.Add(skillData);
				}
			}
			// Equipment fields follow the same rule: zero IDs are skipped.
			for(int i = 6;i < 10;i++)
			{
				int id = int.Parse(strList[i]);
				if(id != 0)
				{
					PVEDef.PlayerEquipData equipData = new PVEDef.PlayerEquipData();
					equipData.ID = id;
					equipData.level = 1;
					myData.equipDataList.Add(equipData);
				}
			}
			//赋予玩家消除数据（五消,四消,三消）
			myData.delFiveCount = 0;
			myData.delFourCount = 0;
			myData.delThreeCount = 0;
			myData.activeCount = 0;
		}
		InitNpcData();
	}
 	private void InitNpcData()
	{
		// The name comes from the chapter config, looked up by the monster's ID. The numeric stats
		// are cast from the monster record.
		DefMonster.MonsterData monsterData = Main.data.readyFight.GetMonsterData();
		npcData = new PVEDef.PlayerData();
		npcData.controller = PVEDef.Controller.NPC;
		npcData.headIcon = monsterData.headRes;
		npcData.userID = monsterData.ID;
		npcData.name = Main.config.chapter.GetMonsterData(monsterData.ID).des;
		npcData.morale = (int)monsterData.morale;
		npcData.doubleHit = (float)monsterData.doubleHit;
		npcData.hp = (int)monsterData.hp;
		npcData.totalHp = (int)monsterData.hp;
		npcData.level = monsterData.level;
		npcData.redEnergy = 0;
		npcData.blueEnergy = 0;
		npcData.yellowEnergy = 0;
		npcData.greenEnergy = 0;
		npcData.purpleEnergy = 0;
		npcData.attack = (int)monsterData.atk;
		npcData.oAttack = (int)monsterData.atk;
		
		//赋予玩家技能数据
		npcData.skillDataList = new List<PVEDef.PlayerSkillData>();
		//赋予玩家装备数据
		npcData.equipDataList = new List<PVEDef.PlayerEquipData>();
		// Every array entry becomes a skill, with its index equal to its array position. Unlike
		// the demo path, zero IDs are not filtered out here.
		if(monsterData.skillArray != null)
		{
			for(int i = 0;i < monsterData.skillArray.Length;i++)
			{
				PVEDef.PlayerSkillData skillData = new PVEDef.PlayerSkillData();
				skillData.ID = monsterData.skillArray[i];
				skillData.level = 1;
				skillData.index = i;
				skillData.useCount = 0;
				skillData.cd = 0;
				npcData.skillDataList.Add(skillData);
			}
		}
		if(monsterData.equipArray != null)
		{
			for(int i = 0;i < monsterData.equipArray.Length;i++)
			{
				PVEDef.PlayerEquipData equipData = new PVEDef.PlayerEquipData();
				equipData.ID = monsterData.equipArray[i];
				equipData.level = 1;
				npcData.equipDataList.Add(equipData);
			}
		}
		//赋予玩家消除数据（五消,四消,三消）
		npcData.delFiveCount = 0;
		npcData.delFourCount = 0;
		npcData.delThreeCount = 0;
		npcData.activeCount = 0;
	}

	private void InitBattleData()
	{
		int currentPage = Main.data.character.currentPage;
		DefChapter.BattleData bdata = new DefChapter.BattleData();
		
		fightModelData = new DefFightModel.FightModelData();
		bdata = Main.data.readyFight.GetBattleData();
		// With model 0, fightModelData keeps its freshly constructed value and
		// fightModelCastingList is not built.
		if(bdata.model != 0)
		{
			fightModelData = Main.config.fightModel.GetFightModelData(bdata.model);
			fightModelCastingList = new List<DefFightModel.FightModeCasting>();
			for(int i = 0;i < fightModelData.castingIDList.Count;i++)
			{
				fightModelCastingList.Add(Main.config.fightModel.GetFightModelCastingData(fightModelData.castingIDList[i]));
			}
			
		}
		
		// Adds every nonzero equipment item on the character's current page to the player. These
		// are added on top of any already present, including equipment from the demo path.
		for(int i = 0;i < Main.data.character.equipList.Count;i++)
		{
			if(Main.data.character.equipList[i].current == currentPage)
			{
				if(Main.data.character.equipList[i].ID != 0)
				{
					PVEDef.PlayerEquipData equipData = new PVEDef.PlayerEquipData();
					equipData.ID = Main.data.character.equipList[i].ID;
					equipData.level = Main.data.character.equipList[i].level;
					myData.equipDataList.Add(equipData);
				}
			}
		}
		
		// Skill types 2 and 3 both strip every skill from both sides. Any other type keeps the
		// NPC's skills and, for type 1 battles, adds the player's.
		if(fightModelData.skillType == 3)
		{
			myData.skillDataList.Clear();
			npcData.skillDataList.Clear();
		}
		else if(fightModelData.skillType == 2)
		{
			myData.skillDataList.Clear();
			npcData.skillDataList.Clear();
		}
		else
		{
			if(bdata.type == 1)
			{
				// A configData of "0" means the slotted skills of the current page are used, with
				// their slot index and level. Otherwise configData holds four skill IDs and then
				// four equipment IDs separated by '-'. With fewer than 8 fields, nothing is added.
				if(bdata.configData == "0")
				{
					for(int i = 0;i < Main.data.character.slotList.Count;i++)
					{
						if(Main.data.character.slotList[i].current == currentPage)
						{
							if(Main.data.character.slotList[i].skill.skillID != 0)
							{
								PVEDef.PlayerSkillData skillData = new PVEDef.PlayerSkillData();
								skillData.ID = Main.data.character.slotList[i].skill.skillID;
								skillData.level = Main.data.character.slotList[i].skill.level;
								skillData.index = Main.data.character.slotList[i].slotIndex;
								skillData.useCount = 0;
								myData.skillDataList.Add(skillData);				
							}
						}
					}
				}
				else
				{
					List<string> configList = Main.monoTool.CutString(bdata.configData, '-');
					if(configList.Count >= 8)
					{
						int skillIndex = 0;
						for(int i = 0;i < 4;i++)
						{
							int id = int.Parse(configList[i]);
							if(id != 0)
							{
								PVEDef.PlayerSkillData skillData = new PVEDef.PlayerSkillData();
								skillData.ID = id;
								skillData.index = skillIndex;
								skillData.useCount = 0;
								skillData.cd = 0;
								skillIndex ++;
								myData.skillDataList.Add(skillData);
							}
						}
						for(int i = 4;i < 8;i++)
						{
							int id = int.Parse(configList[i]);
							if(id != 0)
							{
								PVEDef.PlayerEquipData equipData = new PVEDef.PlayerEquipData();
								equipData.ID = id;
								myData.equipDataList.Add(equipData);
							}								
						}					
					}
				}
				
				
				
			}
		}
		
		gemGrouop = new DefGem.GemGroupData();
		// Group 0 keeps a freshly constructed group instead of one from the gem config.
		if(fightModelData.gemGroup != 0)
		{
			gemGrouop = Main.config.gem.GetGroupData(fightModelData.gemGroup);
		}
		
		isBattleFinish = Main.data.chapter.GetBattleData(bdata.ID).isFinish;
		// isHidePause is only ever set to true here and is never set back to false.
		if (bdata.isHide == 1) {
			isHidePause = true;
		}
			roundPlotDataList = new List<PVEDef.RoundPlot>();
			// Each comma-separated entry is split on '-'. Field 5 is the round and field 6 the
			// side: 1 is the player, 2 the NPC and anything else NULL. Entries with fewer than 7
			// fields are skipped.
			List<string> strList = Main.monoTool.CutString(bdata.roundPlotData, ',');
			if (strList != null && (strList.Count > 0))
			{
				for(int i = 0;i < strList.Count;i++)
				{
					List<string> strSubList = Main.monoTool.CutString(strList[i], '-');
					if (strSubList != null) 
					{
						if (strSubList.Count >= 7) 
						{
							int round = int.Parse(strSubList[5]);
							int type = int.Parse(strSubList[6]);
							
							PVEDef.Controller controller = PVEDef.Controller.NULL;
							if(type == 1)
							{
								controller = PVEDef.Controller.PLAYER;
							}else if(type == 2)
							{
								controller = PVEDef.Controller.NPC;
							}
							
							// Entries sharing a round and controller join one RoundPlot. For
							// example, 'a-b-c-d-e-3-1' and 'f-g-h-i-j-3-1' both land in round 3's
							// PLAYER list, stored as whole strings.
							bool hadAdd = false;
							for(int j = 0;j < roundPlotDataList.Count;j++)
							{
								if(roundPlotDataList[j].round == round)
								{
									if(roundPlotDataList[j].controller == controller)
									{
										hadAdd = true;
										roundPlotDataList[j].plotList.Add(strList[i]);
										break;
									}
								} 
							}
							
							if(!hadAdd)
							{
								PVEDef.RoundPlot plotData = new PVEDef.RoundPlot();
								plotData.round = round;
								plotData.controller = controller;
								plotData.plotList = new List<string>();
								plotData.plotList.Add(strList[i]);
								roundPlotDataList.Add(plotData);
							}
						}
					}
				}
			}
	}

	public bool IsHidePause() {
		return isHidePause;
	}

	public List<PVEDef.RoundPlot> GetRoundPlotDataList()
	{
		return roundPlotDataList;
	}
	
	public DefGem.GemGroupData GetGemGroupData()
	{
		return gemGrouop;
	}

	/// <summary>
	/// Returns the first group gem whose config type and ID both match. When nothing matches, the
	/// result is the last entry examined, or a new value if gemList is null, with ID forced to 0.
	/// So ID 0 is the only not-found signal.
	/// </summary>
	public DefGem.GemCastingData GetGemCastingData(int _type,int _ID)
	{
		DefGem.GemCastingData castingData = new DefGem.GemCastingData();

		if(gemGrouop.gemList != null)
		{
			for(int i = 0;i < gemGrouop.gemList.Count;i++)
			{
				castingData = Main.config.gem.GetGemCastingData(gemGrouop.gemList[i]);
				if(castingData.type == _type && castingData.ID == _ID)
				{
					return castingData;
				}
			}
		}
		
		
		castingData.ID = 0;
		return castingData;
	}

	/// <summary>
	/// Does the same scan, matching the type with state 0. It follows the same ID-0 not-found rule.
	/// </summary>
	public DefGem.GemCastingData GetGemCastingDataNormal(int _type)
	{
		DefGem.GemCastingData castingData = new DefGem.GemCastingData();
		
		if(gemGrouop.gemList != null)
		{
			for(int i = 0;i < gemGrouop.gemList.Count;i++)
			{
				castingData = Main.config.gem.GetGemCastingData(gemGrouop.gemList[i]);
				if(castingData.type == _type && castingData.state == 0)
				{
					return castingData;
				}
			}
		}
		
		
		castingData.ID = 0;
		return castingData;
	}

	/// <summary>
	/// General form of GetGemCastingDataNormal, with the state supplied by the caller.
	/// </summary>
	public DefGem.GemCastingData GetGemCastingDataByState(int _type,int _state)
	{
		DefGem.GemCastingData castingData = new DefGem.GemCastingData();
		
		if(gemGrouop.gemList != null)
		{
			for(int i = 0;i < gemGrouop.gemList.Count;i++)
			{
				castingData = Main.config.gem.GetGemCastingData(gemGrouop.gemList[i]);
				if(castingData.type == _type && castingData.state == _state)
				{
					return castingData;
				}
			}
		}
		
		
		castingData.ID = 0;
		return castingData;
	}

	/// <summary>
	/// Any controller other than PLAYER or NPC gets a new record marked NULL instead of either
	/// side's data.
	/// </summary>
	public PVEDef.PlayerData GetPlayerData(PVEDef.Controller _player)
	{
		PVEDef.PlayerData data = new PVEDef.PlayerData();
		data.controller = PVEDef.Controller.NULL;
		if(_player == PVEDef.Controller.PLAYER)
		{
			return myData;
		}
		else if(_player == PVEDef.Controller.NPC)
		{
			return npcData;
		}
		return data;
	}

	public void SetPlayerData(PVEDef.PlayerData _data)
	{
		// Only upper limits are applied: each energy caps at 32 and hp caps at totalHp. For
		// example, a blue energy of 40 is stored as 32.
		if(_data.redEnergy > 32)
		{
			_data.redEnergy = 32;
		}
		if(_data.blueEnergy > 32)
		{
			_data.blueEnergy = 32;
		}
		if(_data.yellowEnergy > 32)
		{
			_data.yellowEnergy = 32;
		}
		if(_data.greenEnergy > 32)
		{
			_data.greenEnergy = 32;
		}
		if(_data.purpleEnergy > 32)
		{
			_data.purpleEnergy = 32;
		}

		if(_data.hp > _data.totalHp)
		{
			_data.hp = _data.totalHp;
		}

		// A record whose controller is NULL is clamped but not stored.
		if(_data.controller == PVEDef.Controller.PLAYER)
		{
			myData = _data;
		}
		else if(_data.controller == PVEDef.Controller.NPC)
		{
			npcData = _data;
		}
	}

	public int GetPlayerMagic(PVEDef.Controller _player,int _type)
	{
		PVEDef.PlayerData playerData = GetPlayerData(_player);
		// Type codes are 0 red, 1 blue, 2 yellow, 3 green and 9 purple. Any other code reads 0.
		if(_type == 0)
		{
			return playerData.redEnergy;
		}
		else if(_type == 1)
		{
			return playerData.blueEnergy;
		}
		else if(_type == 2)
		{
			return playerData.yellowEnergy;
		}
		else if(_type == 3)
		{
			return playerData.greenEnergy;
		}
		else if(_type == 9)
		{
			return playerData.purpleEnergy;
		}
		return 0;
	}

	public List<int> GetPlayerMagicLeastTypeList(PVEDef.Controller _player)
	{
		List<int> typeList = new List<int>();
		PVEDef.PlayerData playerData = GetPlayerData(_player);

		// least starts at the 32 cap, so only colours below the cap compete, and ties keep every
		// code in the order 0, 1, 2, 3, 9. For example, red 5, blue 3, yellow 3, green 32 and
		// purple 10 give [1, 2]. If all are at 32, the list is empty.
		int least = 32;
		if(playerData.redEnergy < 32)
		{
			if(playerData.redEnergy < least)
			{
				typeList.Clear();
				least = playerData.redEnergy;
				typeList.Add(0);
			}
			else if(playerData.redEnergy == least)
			{
				typeList.Add(0);
			}

		}
		if(playerData.blueEnergy < 32)
		{

			if(playerData.blueEnergy < least)
			{
				typeList.Clear();
				least = playerData.blueEnergy;
				typeList.Add(1);
			}
			else if(playerData.blueEnergy == least)
			{
				typeList.Add(1);
			}
		}
		if(playerData.yellowEnergy < 32)
		{
			
			if(playerData.yellowEnergy < least)
			{
				typeList.Clear();
				least = playerData.yellowEnergy;
				typeList.Add(2);
			}
			else if(playerData.yellowEnergy == least)
			{
				typeList.Add(2);
			}
		}
		if(playerData.greenEnergy < 32)
		{
			
			if(playerData.greenEnergy < least)
			{
				typeList.Clear();
				least = playerData.greenEnergy;
				typeList.Add(3);
			}
			else if(playerData.greenEnergy == least)
			{
				typeList.Add(3);
			}
		}
		if(playerData.purpleEnergy < 32)
		{
			if(playerData.purpleEnergy < least)
			{
				typeList.Clear();
				least = playerData.purpleEnergy;
				typeList.Add(9);
			}
			else if(playerData.purpleEnergy == least)
			{
				typeList.Add(9);
			}
		}
		return typeList;
	}

	public void SetPlayerMagic(PVEDef.Controller _player,int _type,int _magic)
	{
		// Changes the record from GetPlayerData and stores it back through SetPlayerData, so the
		// 32 cap applies. An unknown type code stores the record unchanged.
		PVEDef.PlayerData playerData = GetPlayerData(_player);
		if(_type == 0)
		{
			playerData.redEnergy = _magic;
		}
		else if(_type == 1)
		{
			playerData.blueEnergy = _magic;
		}
		else if(_type == 2)
		{
			playerData.yellowEnergy = _magic;
		}
		else if(_type == 3)
		{
			playerData.greenEnergy = _magic;
		}
		else if(_type == 9)
		{
			playerData.purpleEnergy = _magic;
		}

		SetPlayerData(playerData);
	}

	/// <summary>
	/// Player hp is checked first, so when both sides are at or below 0 the NPC is reported as
	/// winner. NULL means neither hp is at or below 0.
	/// </summary>
	public PVEDef.Controller GetWinPlayer()
	{
		//赢家等于拥有玩家的hp大于0
		if(myData.hp <= 0)
		{
			return PVEDef.Controller.NPC;
		}
		if(npcData.hp <= 0)
		{
			return PVEDef.Controller.PLAYER;
		}
		return PVEDef.Controller.NULL;
	}

	public void AddPlayerRestartCount()
	{
		playerRestartCount ++;
	}

	public int GetPlayerRestartCount()
	{
		return playerRestartCount;
	}

	public void StartNpcSkillCd(int _skillID)
	{
		// Every skill with the given ID gets its cooldown from the skill config. The update is
		// skipped when the config's skillID is 0, and the changed item is written back into the
		// list.
		for(int i = 0;i < npcData.skillDataList.Count;i++)
		{
			if(npcData.skillDataList[i].ID == _skillID)
			{
				DefSkill.SkillData castingData = Main.config.skill.GetSkillData(_skillID);
				if(castingData.skillID != 0)
				{
					PVEDef.PlayerSkillData item = npcData.skillDataList[i];
					item.cd = castingData.cd;
					npcData.skillDataList[i] = item;
				}
			}
		}
	}

	public int GetNpcSkillCd(int _skillID)
	{
		// Returns the first matching skill's cooldown, or 0 when the NPC has no skill with that
		// ID.
		for(int i = 0;i < npcData.skillDataList.Count;i++)
		{
			if(npcData.skillDataList[i].ID == _skillID)
			{
				return npcData.skillDataList[i].cd;
			}
		}
		return 0;
	}

	public void UpdateNpcSkillCd()
	{
		// Lowers every NPC cooldown by one, with a floor of 0. For example, 1 becomes 0 and 0
		// stays 0.
		for(int i = 0;i < npcData.skillDataList.Count;i++)
		{
			PVEDef.PlayerSkillData item = npcData.skillDataList[i];
			item.cd -= 1;
			if(item.cd <= 0)
			{
				item.cd = 0;
			}	
			npcData.skillDataList[i] = item;
		}
	}
	
	public void ClearNpcSkillCd()
	{
		for(int i = 0;i < npcData.skillDataList.Count;i++)
		{
			PVEDef.PlayerSkillData item = npcData.skillDataList[i];
			item.cd = 0;
			npcData.skillDataList[i] = item;
		}
	}
}
