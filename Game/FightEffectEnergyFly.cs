/*
 * Flying gem-energy effect whose prefab is chosen by type; empty Awake, Start and Update overrides
 * keep the base versions from running.
 */
using UnityEngine;

public class FightEffectEnergyFly : EffectFly
{
    /// <summary>
    /// 类型
    /// </summary>
    public int type;

    /// <summary>
    /// 玩家类型
    /// </summary>
    public DefFight.Controller player = DefFight.Controller.NULL;    
	
    protected override void Awake()
    {
      
    }
	
    protected override void Start()
    {
		
    }
    
    protected override void Update()
    {
		
    }
	
    /// <summary>
    /// 结束
    /// </summary>
    protected override void Finish()
    {
        base.Finish();
        // Destroyed right after base cleanup.
        GameObject.Destroy(gameObject);
    }
}
