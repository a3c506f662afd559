using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using static DefEffect;

/// <summary>
/// Plays the visual effects of PVE skills and buffs (the PVE port of PVPSkillBuffEffectCasting).
/// Each effect is put under the scene's effect layer on layer 9 and, when it has an
/// EffectSelfDestory component, lives as long as the config's first parameter says.
/// </summary>
public class PVESkillBuffEffectCasting
{
	private const float DEL_COL_Y = 38f;
	private const float DEL_ROW_X = 0f;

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
		DefEffect.EffectData config = Main.config.effect.GetEffectData(_effectData.ID, 1);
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
	/// "My" is the caster's side: an NPC cast shows the enemy start effect.
	/// </summary>
	public void SkillStartMyIco(DefEffect.EffectData _config, DefEffect.SkillBuffEffectData _effectData, List<float> _praList)
	{
		if (_effectData.player == TARGET.PLAYER)
		{
			Spawn(_config.myStartEffect, Vector3.zero, _praList);
		}
		else if (_effectData.player == TARGET.NPC)
		{
			Spawn(_config.enemyStartEffect, Vector3.zero, _praList);
		}
	}

	public void SkillStartEnemyIco(DefEffect.EffectData _config, DefEffect.SkillBuffEffectData _effectData, List<float> _praList)
	{
		if (_effectData.player == TARGET.PLAYER)
		{
			Spawn(_config.enemyStartEffect, Vector3.zero, _praList);
		}
		else if (_effectData.player == TARGET.NPC)
		{
			Spawn(_config.myStartEffect, Vector3.zero, _praList);
		}
	}

	/// <summary>
	/// One effect per listed column, at the column's x and a fixed height.
	/// </summary>
	public void DelCol(DefEffect.SkillBuffEffectData _effectData, string _effectName, List<float> _praList)
	{
		if (_effectData.colList == null)
		{
			return;
		}
		for (int i = 0; i < _effectData.colList.Count; i++)
		{
			PVEGridItem grid = Main.scene.fightPVE.grid.GetGrid(_effectData.colList[i], 0);
			if (grid != null)
			{
				Spawn(_effectName, new Vector3(grid.transform.localPosition.x, DEL_COL_Y, 0f), _praList);
			}
		}
	}

	/// <summary>
	/// One effect per listed row, at the row's y and a fixed x.
	/// </summary>
	public void DelRow(DefEffect.SkillBuffEffectData _effectData, string _effectName, List<float> _praList)
	{
		if (_effectData.rowList == null)
		{
			return;
		}
		for (int i = 0; i < _effectData.rowList.Count; i++)
		{
			PVEGridItem grid = Main.scene.fightPVE.grid.GetGrid(0, _effectData.rowList[i]);
			if (grid != null)
			{
				Spawn(_effectName, new Vector3(DEL_ROW_X, grid.transform.localPosition.y, 0f), _praList);
			}
		}
	}

	public void DelGem(DefEffect.SkillBuffEffectData _effectData, string _effectName, List<float> _praList)
	{
		SpawnOnGems(_effectData, _effectName, _praList);
	}

	public void ChangeGem(DefEffect.SkillBuffEffectData _effectData, string _effectName, List<float> _praList)
	{
		SpawnOnGems(_effectData, _effectName, _praList);
	}

	public void MyIco(DefEffect.SkillBuffEffectData _effectData, string _effectName, List<float> _praList)
	{
		Spawn(_effectName, IcoLocalPos(GetIco(_effectData.player, true)), _praList);
	}

	public void EnemyIco(DefEffect.SkillBuffEffectData _effectData, string _effectName, List<float> _praList)
	{
		Spawn(_effectName, IcoLocalPos(GetIco(_effectData.player, false)), _praList);
	}

	/// <summary>
	/// On the gem the skill was aimed at; (-1, -1) means none was chosen and nothing shows.
	/// </summary>
	public void SelectGem(DefEffect.SkillBuffEffectData _effectData, string _effectName, List<float> _praList)
	{
		Vector2 gemPos = Main.scene.fightPVE.skill.GetSelectGemPos();
		int col = (int)gemPos.x;
		int row = (int)gemPos.y;
		if (col != -1 && row != -1)
		{
			PVEGridItem grid = Main.scene.fightPVE.grid.GetGrid(col, row);
			if (grid != null)
			{
				Spawn(_effectName, new Vector3(grid.transform.localPosition.x, grid.transform.localPosition.y, 0f), _praList);
			}
		}
	}

	private void SpawnOnGems(DefEffect.SkillBuffEffectData _effectData, string _effectName, List<float> _praList)
	{
		if (_effectData.gemList == null)
		{
			return;
		}
		for (int i = 0; i < _effectData.gemList.Count; i++)
		{
			PVEGridItem grid = Main.scene.fightPVE.grid.GetGrid(_effectData.gemList[i].col, _effectData.gemList[i].row);
			if (grid != null)
			{
				Spawn(_effectName, new Vector3(grid.transform.localPosition.x, grid.transform.localPosition.y, 0f), _praList);
			}
		}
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

	/// <summary>
	/// The caster's own head (_isMy) or the other side's; null for a side that is neither.
	/// </summary>
	private Transform GetIco(TARGET _target, bool _isMy)
	{
		PVEUiHead head = Main.scene.fightPVE.res.head;
		if (_target == TARGET.PLAYER)
		{
			return _isMy ? head.playerHead.transform : head.npcHead.transform;
		}
		else if (_target == TARGET.NPC)
		{
			return _isMy ? head.npcHead.transform : head.playerHead.transform;
		}
		return null;
	}

	/// <summary>
	/// A head's world position brought into the UI root's local space.
	/// </summary>
	private Vector3 IcoLocalPos(Transform _ico)
	{
		if (_ico == null)
		{
			return Vector3.zero;
		}
		return NGUIMath.WorldToLocalPoint(_ico.position, UICamera.mainCamera, Camera.main, Main.scene.fightPVE.res.uiRoot);
	}
}
