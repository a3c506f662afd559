using System.Collections.Generic;

/// <summary>
/// The skills the NPC AI has chosen to cast from. PVETargetMagicAi hands over a list
/// (SetSkillAllIdList); the next GetUsableSkillId takes the best castable skill from it and the
/// list is used up, so a choice never carries into a later turn.
/// </summary>
public class PVESkillListAi
{
	private List<int> skillAllIdList = new List<int>();
	private Dictionary<int, int> releaseCountDic = new Dictionary<int, int>();

	public void SetSkillAllIdList(List<int> _skillIdList)
	{
		skillAllIdList.Clear();
		if (_skillIdList != null)
		{
			skillAllIdList.AddRange(_skillIdList);
		}
	}

	/// <summary>
	/// The castable skill of the list with the highest AI score (the skill config's point); on a
	/// tie the one released fewer times, then the first listed. 0 when none can be cast or no list
	/// was handed over.
	/// </summary>
	public int GetUsableSkillId()
	{
		PVESkillEnableAi skillAi = Main.scene.fightPVE.ai.skillAi;
		int bestID = 0;
		int bestScore = 0;
		int bestRelease = 0;
		for (int i = 0; i < skillAllIdList.Count; i++)
		{
			int id = skillAllIdList[i];
			if (!skillAi.IsSkillEnable(id, true))
			{
				continue;
			}
			int score = Main.config.skill.GetSkillData(id).aiScore;
			int release = GetReleaseCount(id);
			if (bestID == 0 || score > bestScore || (score == bestScore && release < bestRelease))
			{
				bestID = id;
				bestScore = score;
				bestRelease = release;
			}
		}
		skillAllIdList.Clear();
		return bestID;
	}

	/// <summary>
	/// Counts a skill the AI decided to cast.
	/// </summary>
	public void AddSkillRelease(int _skillID)
	{
		releaseCountDic[_skillID] = GetReleaseCount(_skillID) + 1;
	}

	private int GetReleaseCount(int _skillID)
	{
		int count;
		releaseCountDic.TryGetValue(_skillID, out count);
		return count;
	}
}
