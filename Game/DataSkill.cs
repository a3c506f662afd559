/*
 * Keeps the player's owned skills as config rows fetched from Main.config.skill. SaveHaveSkillList
 * rebuilds the list from a server SC_MySkills message through AddHaveSkill. SkillUpgrade swaps an
 * entry for the row of its new level. The lookups scan the list in order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ProtocolClient;


public class DataSkill
{
	private List<DefSkill.SkillData> haveSkillList = new List<DefSkill.SkillData>();

	public DataSkill()
	{
		
	}

	public void SaveHaveSkillList(SC_MySkills data)
	{
		// Clearing first makes each message a full replacement of the owned skills rather than a
		// merge.
		haveSkillList.Clear();
		
		for (int i = 0; i < data.list.Length; i++) {
			AddHaveSkill(data.list[i].skillId, (int)data.list[i].skillLevel);
		}

		// Outside a loading scene the list is only stored; during loading it also requests
		// character data and counts one more finished step.
		if(Main.scene.loading != null)
		{
			Main.cmd.character.GetCharacterData();
			
			Main.scene.loading.CountCmd();
		}
	}



	public DefSkill.SkillData AddHaveSkill(int skillId, int skillLevel = 1)
	{
		DefSkill.SkillData skillData = Main.config.skill.GetSkillData(skillId, skillLevel);
		// Contains goes by the entries' equality, so adding an equal row twice keeps a single
		// entry.
		if(!haveSkillList.Contains(skillData))
		{			
			haveSkillList.Add(skillData);
		}

		return skillData;		
	}

	public List<DefSkill.SkillData> GetHaveSkillListByType(UiPageSkillList.qualityType qualityType)
	{
		List<DefSkill.SkillData> dataList = new List<DefSkill.SkillData>();
		for (int i = 0, max = haveSkillList.Count; i < max; i++)
		{
			if(haveSkillList[i].quality == (int)qualityType)
			{
				dataList.Add(haveSkillList[i]);
			}
		}

		dataList.Sort((x,y) =>{return x.orderIndex.CompareTo(y.orderIndex);});

		return dataList;
	}

	public int GetSkillCount()
	{
		return haveSkillList.Count;
	}

	public bool IsHaveSkill(int _ID)
	{
		for (int i = 0; i < haveSkillList.Count; i++)
		{
			if (haveSkillList[i].skillID == _ID)
			{
				return true;
			}
		}
		return false;
	}

	public DefSkill.SkillData GetSkillData(int skillId)
	{
		for (int i = 0, max = haveSkillList.Count; i < max; i++)
		{
			if(haveSkillList[i].skillID == skillId)
			{
				return haveSkillList[i];
			}
		}
		// When no entry has the id, the type's default value comes back, and callers must check
		// for it.
		return default(DefSkill.SkillData);
	}

	//技能升级
	public DefSkill.SkillData SkillUpgrade(int skillId, int level = 1)
	{
		for (int i = 0, max = haveSkillList.Count; i < max; i++)
		{
			if(haveSkillList[i].skillID == skillId)
			{
				DefSkill.SkillData skillData = haveSkillList[i];
				// The step is added to the stored level: at level 2 with the default step of 1,
				// the row for level 3 is fetched and written back at index i.
				skillData.level += level;
				skillData = Main.config.skill.GetSkillData(skillId, skillData.level);
				haveSkillList[i] = skillData;
				return skillData;
			}
		}
		return default(DefSkill.SkillData);
	}


}
