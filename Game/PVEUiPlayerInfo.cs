/// <summary>
/// Forwards PVE fight UI setup and refresh calls to the buff and head widgets, buff first each
/// time.
/// </summary>
public class PVEUiPlayerInfo
{
	public PVEUiPlayerInfo()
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
		Main.scene.fightPVE.res.buff.InitUi();
		Main.scene.fightPVE.res.head.InitUi();
	}

	public void UpdateUi()
	{
		Main.scene.fightPVE.res.buff.UpdateUi();
		Main.scene.fightPVE.res.head.UpdateUi();
	}
}
