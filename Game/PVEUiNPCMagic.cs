/*
 * Shows the NPC's five energy values in their labels. It reads fresh data on every UpdateUi, and
 * InitUi just runs the same refresh.
 */
using UnityEngine;

public class PVEUiNPCMagic : MonoBehaviour {
	
	public UILabel redLabel;
	public UILabel blueLabel;
	public UILabel yellowLabel;
	public UILabel greenLabel;
	public UILabel purpleLabel;
	
	void Awake()
	{
	}
	
	void Start()
	{
	}
	
	public void InitUi()
	{
		UpdateUi();
	}
	
	public void UpdateUi()
	{
		PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.NPC);
		redLabel.text = playerData.redEnergy.ToString();
		blueLabel.text = playerData.blueEnergy.ToString();
		yellowLabel.text = playerData.yellowEnergy.ToString();
		greenLabel.text = playerData.greenEnergy.ToString();
		purpleLabel.text = playerData.purpleEnergy.ToString();
	}
}
