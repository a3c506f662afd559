/// <summary>
/// Forwards PVE fight skill UI calls: setup and refresh go to both the player and the NPC skill
/// bars, while cooldown start, update and clear reach only the player skill bar.
/// </summary>
public class PVEUiSkill
{
    public PVEUiSkill()
	{
		Init();
	}

	void Init()
	{
	}

	public void Destroy()
	{
	}

	public void InitUi()
	{
		Main.scene.fightPVE.res.skillBar.InitUi();
		Main.scene.fightPVE.res.npcSkillBar.InitUi();
	}
	
	public void UpdateUi()
	{
		Main.scene.fightPVE.res.skillBar.UpdateUi();
        Main.scene.fightPVE.res.npcSkillBar.UpdateUi();
	}

	public void StartPlayerCd(int _skillID)
	{
		Main.scene.fightPVE.res.skillBar.Cd(_skillID);
	}

	public void UpdatePlayerCd()
	{
        Main.scene.fightPVE.res.skillBar.UpdateCd();
	}

    public void ClearPlayerCd()
	{
        Main.scene.fightPVE.res.skillBar.ClearCd();
	}
}
