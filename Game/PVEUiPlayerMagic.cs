/*
 * Shows the player's five energy values. A value that changed since the last refresh restarts its
 * bar animation after one second. Each color also shows a full-energy effect while it equals
 * MAX_ENERGY.
 */
using UnityEngine;
using static DefGoods;

public class PVEUiPlayerMagic : MonoBehaviour {
	
	/// <summary>
	/// An energy value exactly equal to this turns on that color's full-energy object.
	/// </summary>
	private const int MAX_ENERGY = 32;
	
	public UILabel redLabel;
	public UILabel blueLabel;
	public UILabel yellowLabel;
	public UILabel greenLabel;
	public UILabel purpleLabel;
	
	/// <summary>
	/// Both arrays, when not empty, are indexed 0 to 4 as red, blue, yellow, green, purple, so they
	/// need at least five entries.
	/// </summary>
	public GameObject[] energyBarAniDic;
	public GameObject[] energyMaxAniDic;
	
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
		PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.PLAYER);
		
		// A change is found by comparing the label's old text with the new value. These checks
		// must run before the labels are overwritten below. On the first refresh, they compare
		// against whatever text the prefab holds.
		if (energyBarAniDic.Length > 0)
		{
			if (redLabel.text != playerData.redEnergy.ToString() )
			{
				// Invoke finds the method by its name string, so renaming a PlayAnimation method
				// quietly stops its animation.
				Invoke ("PlayAnimationRed", 1f);
			}
			if (blueLabel.text != playerData.blueEnergy.ToString())
			{
				Invoke ("PlayAnimationBlue", 1f);
			}
			if (yellowLabel.text != playerData.yellowEnergy.ToString())
			{
				Invoke ("PlayAnimationYellow", 1f);
			}
			if (greenLabel.text != playerData.greenEnergy.ToString())
			{
				Invoke ("PlayAnimationGreen", 1f);
			}
			if (purpleLabel.text != playerData.purpleEnergy.ToString())
			{
				Invoke ("PlayAnimationExp", 1f);
			}
		}
		redLabel.text = playerData.redEnergy.ToString();
		blueLabel.text = playerData.blueEnergy.ToString();
		yellowLabel.text = playerData.yellowEnergy.ToString();
		greenLabel.text = playerData.greenEnergy.ToString();
		purpleLabel.text = playerData.purpleEnergy.ToString();
		
		// The on pass and then the off pass leave each effect active exactly when its value equals
		// MAX_ENERGY.
		if (energyMaxAniDic.Length > 0) 
		{
			if (playerData.redEnergy == MAX_ENERGY)
			{
				energyMaxAniDic[0].SetActive (true);
			}
			if (playerData.blueEnergy == MAX_ENERGY)
			{
				energyMaxAniDic[1].SetActive (true);
			}
			if (playerData.yellowEnergy == MAX_ENERGY)
			{
				energyMaxAniDic[2].SetActive (true);
			}
			if (playerData.greenEnergy == MAX_ENERGY)
			{
				energyMaxAniDic[3].SetActive (true);
			}
			if (playerData.purpleEnergy == MAX_ENERGY)
			{
				energyMaxAniDic[4].SetActive (true);
			}
			
			if (playerData.redEnergy != MAX_ENERGY)
			{
				energyMaxAniDic[0].SetActive (false);
			}
			if (playerData.blueEnergy != MAX_ENERGY)
			{
				energyMaxAniDic[1].SetActive (false);
			}
			if (playerData.yellowEnergy != MAX_ENERGY)
			{
				energyMaxAniDic[2].SetActive (false);
			}
			if (playerData.greenEnergy != MAX_ENERGY)
			{
				energyMaxAniDic[3].SetActive (false);
			}
			if (playerData.purpleEnergy != MAX_ENERGY)
			{
				energyMaxAniDic[4].SetActive (false);
			}
		}
	}
	
	/// <summary>
	/// Turning the object off and on again restarts whatever animation it plays on enable.
	/// </summary>
	public void PlayAnimationRed()
	{
		energyBarAniDic[0].SetActive (false);
		energyBarAniDic[0].SetActive (true);
	}
	public void PlayAnimationBlue()
	{
		energyBarAniDic[1].SetActive (false);
		energyBarAniDic[1].SetActive (true);
	}
	public void PlayAnimationYellow()
	{
		energyBarAniDic[2].SetActive (false);
		energyBarAniDic[2].SetActive (true);
	}
	public void PlayAnimationGreen()
	{
		energyBarAniDic[3].SetActive (false);
		energyBarAniDic[3].SetActive (true);
	}
	/// <summary>
	/// The purple value drives this animation at index 4.
	/// </summary>
	public void PlayAnimationExp()
	{
		energyBarAniDic[4].SetActive (false);
		energyBarAniDic[4].SetActive (true);
	}
}
