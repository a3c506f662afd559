using System.Collections.Generic;
using VALBEZA;

/// <summary>
/// Picks the skill the NPC saves energy for and how much of each colour it still lacks. The
/// monster's AI factors name the skills to aim at: hpHigher while its hp is above the factor's
/// threshold, hpLower at or below it (skill IDs split by ','). Without usable names
/// the NPC's own skills are the targets, best AI score first.
/// </summary>
public class PVETargetMagicAi
{
	/// <summary>
	/// A target skill (0 for none) with its AI score and the energy of each colour the NPC still
	/// lacks for it.
	/// </summary>
	public struct TargetMagicValue
	{
		public int skillID;
		public int score;
		public int redCount;
		public int yellowCount;
		public int blueCount;
		public int greenCount;
		public int purpleCount;
	}

	private TargetMagicValue currentTarget;

	/// <summary>
	/// The _index-th of the high-hp targets, wrapping round the list, so a caller can step on to the
	/// next one turn after turn.
	/// </summary>
	public TargetMagicValue GetTargetMagicValue(int _index)
	{
		List<int> idList = GetTargetIdList(true);
		currentTarget = new TargetMagicValue();
		if (idList.Count > 0)
		{
			currentTarget = GetValue(idList[_index % idList.Count]);
		}
		return currentTarget;
	}

	/// <summary>
	/// The low-hp target with the highest AI score; on a tie the one lacking the least energy.
	/// </summary>
	public TargetMagicValue GetTargetMagicByHighScore()
	{
		List<int> idList = GetTargetIdList(false);
		currentTarget = new TargetMagicValue();
		for (int i = 0; i < idList.Count; i++)
		{
			TargetMagicValue value = GetValue(idList[i]);
			if (currentTarget.skillID == 0 || value.score > currentTarget.score
				|| (value.score == currentTarget.score && GetLackCount(value) < GetLackCount(currentTarget)))
			{
				currentTarget = value;
			}
		}
		return currentTarget;
	}

	/// <summary>
	/// True when the target is at its high point: a skill whose energy the NPC has fully gathered.
	/// </summary>
	public bool IsHighTarget(TargetMagicValue _value)
	{
		return _value.skillID != 0 && GetLackCount(_value) == 0;
	}

	/// <summary>
	/// The NPC skills that can be cast now, best AI score first. With _isOnlyTarget just the last
	/// target taken, when it can be cast. An empty list means nothing to cast.
	/// </summary>
	public List<int> GetUsableSkillArray(bool _isOnlyTarget = false)
	{
		List<int> list = new List<int>();
		PVESkillEnableAi skillAi = Main.scene.fightPVE.ai.skillAi;
		if (_isOnlyTarget)
		{
			if (skillAi.IsSkillEnable(currentTarget.skillID, true))
			{
				list.Add(currentTarget.skillID);
			}
			return list;
		}
		List<int> idList = GetNpcSkillIdList();
		for (int i = 0; i < idList.Count; i++)
		{
			if (skillAi.IsSkillEnable(idList[i], true))
			{
				list.Add(idList[i]);
			}
		}
		return list;
	}

	private TargetMagicValue GetValue(int _skillID)
	{
		PVEDef.PlayerData npcData = Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.NPC);
		DefSkill.SkillData skillData = Main.config.skill.GetSkillData(_skillID);
		TargetMagicValue value = new TargetMagicValue();
		value.skillID = _skillID;
		value.score = skillData.aiScore;
		value.redCount = Lack(skillData.red, npcData.redEnergy);
		value.yellowCount = Lack(skillData.yellow, npcData.yellowEnergy);
		value.blueCount = Lack(skillData.blue, npcData.blueEnergy);
		value.greenCount = Lack(skillData.green, npcData.greenEnergy);
		value.purpleCount = Lack(skillData.purple, npcData.purpleEnergy);
		return value;
	}

	private int Lack(int _cost, int _energy)
	{
		return _cost > _energy ? _cost - _energy : 0;
	}

	private int GetLackCount(TargetMagicValue _value)
	{
		return _value.redCount + _value.yellowCount + _value.blueCount + _value.greenCount + _value.purpleCount;
	}

	/// <summary>
	/// The factor's skills the NPC carries, in the factor's order; otherwise all the NPC's skills.
	/// </summary>
	private List<int> GetTargetIdList(bool _isHpHigher)
	{
		List<int> npcList = GetNpcSkillIdList();
		List<int> list = new List<int>();
		AIFactorInfo aiInfo = Main.data.readyFight.GetAI();
		if (aiInfo != null)
		{
			string names = _isHpHigher ? aiInfo.hpHigher : aiInfo.hpLower;
			if (!string.IsNullOrEmpty(names))
			{
				string[] parts = names.Split(',');
				for (int i = 0; i < parts.Length; i++)
				{
					int id = int.Parse(parts[i]);
					if (npcList.Contains(id) && !list.Contains(id))
					{
						list.Add(id);
					}
				}
			}
		}
		return list.Count > 0 ? list : npcList;
	}

	/// <summary>
	/// The NPC's configured skills, best AI score first, slot order on ties.
	/// </summary>
	private List<int> GetNpcSkillIdList()
	{
		PVEDef.PlayerData npcData = Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.NPC);
		List<int> list = new List<int>();
		List<int> scoreList = new List<int>();
		if (npcData.skillDataList == null)
		{
			return list;
		}
		for (int i = 0; i < npcData.skillDataList.Count; i++)
		{
			int id = npcData.skillDataList[i].ID;
			DefSkill.SkillData skillData = Main.config.skill.GetSkillData(id);
			if (id == 0 || skillData.skillID == 0 || list.Contains(id))
			{
				continue;
			}
			int index = list.Count;
			while (index > 0 && scoreList[index - 1] < skillData.aiScore)
			{
				index--;
			}
			list.Insert(index, id);
			scoreList.Insert(index, skillData.aiScore);
		}
		return list;
	}
}
