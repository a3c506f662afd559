using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Plays the visual effects of PVE skills and buffs (the PVE port of PVPSkillBuffEffectCasting).
/// Each effect is put under the scene's effect layer on layer 9 and, when it has an
/// EffectSelfDestory component, lives as long as the config's first parameter says.
/// </summary>
public class PVESkillBuffEffectCasting
{
	private List<GameObject> effectList = new List<GameObject>();

	/// <summary>
	/// Effects still showing when the fight scene goes are removed with it.
	/// </summary>
	public void Destroy()
	{
		for (int i = 0; i < effectList.Count; i++)
		{
			if (effectList[i] != null)
			{
				Object.Destroy(effectList[i]);
			}
		}
		effectList.Clear();
	}

	/// <summary>
	/// Runs each configured casting step by the name of a public method of this class taking
	/// (SkillBuffEffectData, string, List&lt;float&gt;); unknown names are skipped.
	/// </summary>
	public void Casting(DefEffect.SkillBuffEffectData _effectData)
	{
		DefEffect.EffectData config = Main.config.effect.GetEffectData(_effectData.ID, _effectData.type);
		// ID 0 means no effect config was found.
		if (config.ID != 0 && config.castingList != null)
		{
			for (int i = 0; i < config.castingList.Count; i++)
			{
				MethodInfo method = GetType().GetMethod(config.castingList[i].function);
				if (method != null)
				{
					object[] args = { _effectData, config.castingList[i].effectName, config.castingList[i].parList };
					method.Invoke(this, args);
				}
			}
		}
	}

	/// <summary>
	/// The skill's start steps (always the type 1 config), for methods taking (EffectData,
	/// SkillBuffEffectData, List&lt;float&gt;): only the SkillStart* methods fit.
	/// </summary>
	public void SkillStartCasting(DefEffect.SkillBuffEffectData _effectData)
	{
		DefEffect.EffectData config = Main.config.effect.GetEffectData(_effectData.ID, DefEffect.TYPE_SKILL);
		if (config.ID != 0 && config.startCastingList != null)
		{
			for (int i = 0; i < config.startCastingList.Count; i++)
			{
				MethodInfo method = GetType().GetMethod(config.startCastingList[i].function);
				if (method != null)
				{
					object[] args = { config, _effectData, config.startCastingList[i].parList };
					method.Invoke(this, args);
				}
			}
		}
	}

	public void SkillStartNormal(DefEffect.EffectData _config, DefEffect.SkillBuffEffectData _effectData, List<float> _praList)
	{
		Spawn(_config.myStartEffect, Vector3.zero, _praList);
	}

	/// <summary>
	/// The first parameter is the lifetime, so an empty parameter list shows nothing.
	/// </summary>
	private void Spawn(string _effectName, Vector3 _localPos, List<float> _praList)
	{
		Transform effectLayer = Main.scene.fightPVE.res.effectLayer;
		GameObject prefab = Main.netResource.GetPrefab(_effectName);
		if (prefab != null && effectLayer != null && _praList != null && _praList.Count >= 1)
		{
			GameObject effect = Main.monoTool.InstantiateObj(prefab);
			effect.transform.parent = effectLayer;
			effect.transform.localPosition = _localPos;
			effect.transform.localScale = Vector3.one;
			effect.layer = 9;
			// Ones that already destroyed themselves read as null here and are dropped.
			effectList.RemoveAll(_obj => _obj == null);
			effectList.Add(effect);
			EffectSelfDestory selfDestory = effect.GetComponent<EffectSelfDestory>();
			if (selfDestory != null)
			{
				selfDestory.LifeTime = _praList[0];
			}
		}
	}
}
