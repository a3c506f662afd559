/// <summary>
/// Tells the NPC AI whether one of the NPC's skills can be cast now: the NPC carries it, it has
/// config, its cooldown is over and the NPC's energy covers every colour it costs.
/// </summary>
public class PVESkillEnableAi
{
	/// <summary>
	/// _isCheckState also refuses every skill while the NPC is silenced; callers that checked the
	/// silence already pass false.
	/// </summary>
	public bool IsSkillEnable(int _skillID, bool _isCheckState)
	{
		if (_skillID == 0)
		{
			return false;
		}
		SceneFightPVE fightPVE = Main.scene.fightPVE;
		if (_isCheckState && fightPVE.buff.IsStateSilence(PVEDef.Controller.NPC))
		{
			return false;
		}
		PVEDef.PlayerData npcData = fightPVE.data.GetPlayerData(PVEDef.Controller.NPC);
		bool isHave = false;
		if (npcData.skillDataList != null)
		{
			for (int i = 0; i < npcData.skillDataList.Count; i++)
			{
				if (npcData.skillDataList[i].ID == _skillID)
				{
					isHave = true;
					break;
				}
			}
		}
		if (!isHave || fightPVE.data.GetNpcSkillCd(_skillID) > 0)
		{
			return false;
		}
		DefSkill.SkillData skillData = Main.config.skill.GetSkillData(_skillID);
		if (skillData.skillID == 0)
		{
			return false;
		}
		return npcData.redEnergy >= skillData.red
			&& npcData.blueEnergy >= skillData.blue
			&& npcData.yellowEnergy >= skillData.yellow
			&& npcData.greenEnergy >= skillData.green
			&& npcData.purpleEnergy >= skillData.purple;
	}
}
