/// <summary>
/// The PVE fight's UI parts: the heads and buffs (playerInfo), both magic panels, both skill bars
/// (skill), the tips and the game over panel. They are set up together once the fight data exists
/// and refreshed together whenever the controller updates the UI.
/// </summary>
public class PVEUi
{
	public PVEUiGameOver gameOver;
	public PVEUiSkill skill;
	public PVEUiTip tip;
	public PVEUiPlayerInfo playerInfo;

	public PVEUi()
	{
		Init();
	}

	private void Init()
	{
		gameOver = new PVEUiGameOver();
		skill = new PVEUiSkill();
		tip = new PVEUiTip();
		playerInfo = new PVEUiPlayerInfo();
	}

	/// <summary>
	/// An open game over panel is closed with the scene.
	/// </summary>
	public void Destroy()
	{
		gameOver.Close();
		gameOver.Destroy();
		gameOver = null;

		skill.Destroy();
		skill = null;

		tip.Destroy();
		tip = null;

		playerInfo.Destroy();
		playerInfo = null;
	}

	/// <summary>
	/// Runs after PVEData.InitData, since every panel reads both sides' data.
	/// </summary>
	public void InitUi()
	{
		playerInfo.InitUi();
		Main.scene.fightPVE.res.playerMagic.InitUi();
		Main.scene.fightPVE.res.npcMagic.InitUi();
		skill.InitUi();
		tip.InitUi();
		gameOver.InitUi();
	}

	public void UpdateUi()
	{
		playerInfo.UpdateUi();
		Main.scene.fightPVE.res.playerMagic.UpdateUi();
		Main.scene.fightPVE.res.npcMagic.UpdateUi();
		skill.UpdateUi();
		tip.UpdateUi();
		gameOver.UpdateUi();
	}
}
