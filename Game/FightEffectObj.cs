using UnityEngine;

/// <summary>
/// Holds the prefabs for energy-gain and knife effects. An unset prefab skips that effect.
/// </summary>
public class FightEffectObj : MonoBehaviour {

    /// <summary>
    /// 能量增加特效
    /// </summary>
    public GameObject energyAdd;

    /// <summary>
    /// 小刀特效
    /// </summary>
    public GameObject knifeAttack;

	void Start () 
	{
		
	}
	
}
