/*
 * Holds whether the again tip should show and for which reason. OpenAgainTip passes that reason to
 * the fight's again-tip panel only while the flag, which starts true, is set.
 */
using UnityEngine;
using VALBEZA;

public class PVEUiTip
{
	PVEDef.AgainReason againReason;
	bool isOpenAgainTip = true;


	public PVEUiTip() {
		Init();
	}

	void Init()
	{
	}

	public void Destroy()
	{
	}



	//初始化UI
	public void InitUi()
	{
	}



	//逻辑循环
	public void UpdateUi()
	{
	}

	public void SetIsOpenAgainTip(bool _isOpenAgainTip, PVEDef.AgainReason _againReason) {
		isOpenAgainTip = _isOpenAgainTip;
		againReason = _againReason;
	}

	public void OpenAgainTip() {
		if (isOpenAgainTip) {
			Main.scene.fightPVE.res.againTip.Open(againReason);
		} 
	}

}
