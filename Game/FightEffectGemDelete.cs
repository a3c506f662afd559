using UnityEngine;

/// <summary>
/// 战斗宝石消除特效
/// </summary>
public class FightEffectGemDelete : EffectBase
{
    /// <summary>
    /// 类型
    /// </summary>
    public int type;
}
