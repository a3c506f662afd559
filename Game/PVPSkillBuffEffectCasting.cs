/*
 * Spawns visual effects for skills and buffs in PVP fights by reading an effect config and calling
 * methods of this class by name. Casting and SkillStartCasting walk a list of config entries,
 * resolve each entry's function string to a public method through reflection, and invoke it with
 * the arguments they build; names that match no method are skipped. Each handler instantiates a
 * prefab under the EffectLayer object, sets its EffectSelfDestory lifetime from the first
 * parameter, and differs only in placement: board columns, rows, single gems, the board origin, or
 * the two portraits.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using static DefEffect;

public class PVPSkillBuffEffectCasting
{
	#region field
	/// <summary>
	/// A column effect takes its x from a gem and this fixed local y; a row effect takes this fixed
	/// x and a gem's y.
	/// </summary>
	private const float DEL_COL_Y = 38f;
	private const float DEL_ROW_X = 0f;
	
	private GameObject effectLayer;
	#endregion

	public PVPSkillBuffEffectCasting()
	{
		Init();
	}

	private void Init()
	{
		// Looked up once at construction; if it is missing, every handler spawns nothing because
		// each one checks effectLayer.
		effectLayer = GameObject.Find("EffectLayer");
	}

	public void Destroy()
	{
	}

	public void Casting(DefEffect.SkillBuffEffectData _effectData)
	{
		DefEffect.EffectData effctData = Main.config.effect.GetEffectData(_effectData.ID, _effectData.type);

		// An ID of 0 in the returned config is treated as no config, and nothing is cast.
		if ( effctData.ID != 0)
		{
			for(int i = 0; i < effctData.castingList.Count; i++)
			{
				// GetMethod by name finds public methods only, and entries here must name handlers
				// taking (SkillBuffEffectData, string, List<float>), because Invoke throws when
				// the argument types do not match.
				MethodInfo methodinfo = GetType().GetMethod( effctData.castingList[i].function );
				
				if (methodinfo != null)
				{
					object[] argsParameter = {_effectData, effctData.castingList[i].effectName, effctData.castingList[i].parList};
					
					methodinfo.Invoke(this, argsParameter);
				}
			}
		}
	}
	
	public void SkillStartCasting(DefEffect.SkillBuffEffectData _effectData)
	{
		// The config type is fixed at 1 here, whatever _effectData.type holds.
		DefEffect.EffectData effctData = Main.config.effect.GetEffectData(_effectData.ID, 1);
		
		if ( effctData.ID != 0)
		{
			for(int i = 0; i < effctData.startCastingList.Count; i++)
			{
				MethodInfo methodinfo = GetType().GetMethod( effctData.startCastingList[i].function );
				
				if (methodinfo != null)
				{
					// Start handlers receive the config itself instead of an effect name, so they
					// must take (EffectData, SkillBuffEffectData, List<float>), as the three
					// SkillStart methods do.
					object[] argsParameter = {effctData, _effectData, effctData.startCastingList[i].parList};
					
					methodinfo.Invoke(this, argsParameter);
				}
			}
		}
	}
	
	public void SkillStartNormal(DefEffect.EffectData _config, DefEffect.SkillBuffEffectData _effectData, List<float> _praList)
	{
		// Uses myStartEffect whichever side cast, and centers the effect at the layer origin.
		string effectName = _config.myStartEffect;
		GameObject prefab = Main.netResource.GetPrefab(effectName);
		
		// The first parameter becomes the effect lifetime; an empty parameter list spawns nothing.
		if(prefab != null && effectLayer != null && _praList.Count >= 1)
		{
			float time = _praList[0];
			
			GameObject effect = Main.monoTool.InstantiateObj(prefab);
			effect.transform.parent = effectLayer.transform;
			effect.transform.localPosition = Vector3.zero;
			effect.transform.localScale = Vector3.one;
			effect.layer = 9;
			
			EffectSelfDestory tmp = effect.GetComponent<EffectSelfDestory>();
			if (tmp != null)
			{
				tmp.LifeTime = time;
			}
		}
	}
	
	public void SkillStartMyIco(DefEffect.EffectData _config, DefEffect.SkillBuffEffectData _effectData, List<float> _praList)
	{
		string effectName = string.Empty;
		
		// Names are chosen from the caster's side: PLAYER gets myStartEffect, NPC gets
		// enemyStartEffect, and any other target keeps the empty name.
		if(_effectData.player == TARGET.PLAYER)
		{
			effectName = _config.myStartEffect;
		}
		else if(_effectData.player == TARGET.NPC)
		{
			effectName = _config.enemyStartEffect;
		}
		
		GameObject prefab = Main.netResource.GetPrefab(effectName);
		
		if(prefab != null && effectLayer != null && _praList.Count >= 1)
		{
			float time = _praList[0];
			
			GameObject effect = Main.monoTool.InstantiateObj(prefab);
			effect.transform.parent = effectLayer.transform;
			effect.transform.localPosition = Vector3.zero;
			effect.transform.localScale = Vector3.one;
			effect.layer = 9;
			
			EffectSelfDestory tmp = effect.GetComponent<EffectSelfDestory>();
			if (tmp != null)
			{
				tmp.LifeTime = time;
			}
		}
	}
	
	public void SkillStartEnemyIco(DefEffect.EffectData _config, DefEffect.SkillBuffEffectData _effectData, List<float> _praList)
	{
		string effectName = string.Empty;
		
		// Mirror of SkillStartMyIco, with the two names swapped so the opposite side's effect is
		// used.
		if(_effectData.player == TARGET.PLAYER)
		{
			effectName = _config.enemyStartEffect;
		}
		else if(_effectData.player == TARGET.NPC)
		{
			effectName = _config.myStartEffect;
		}
		
		GameObject prefab = Main.netResource.GetPrefab(effectName);
		
		if(prefab != null && effectLayer != null && _praList.Count >= 1)
		{
			float time = _praList[0];
			
			GameObject effect = Main.monoTool.InstantiateObj(prefab);
			effect.transform.parent = effectLayer.transform;
			effect.transform.localPosition = Vector3.zero;
			effect.transform.localScale = Vector3.one;
			effect.layer = 9;
			
			EffectSelfDestory tmp = effect.GetComponent<EffectSelfDestory>();
			if (tmp != null)
			{
				tmp.LifeTime = time;
			}
		}
	}

	public void DelCol(DefEffect.SkillBuffEffectData _effectData, string _effectName, List<float> _praList)
	{
		GameObject prefab = Main.netResource.GetPrefab(_effectName);

		if(prefab != null && effectLayer != null && _praList.Count >= 1)
		{
			float time = _praList[0];

			for(int i = 0; i < _effectData.colList.Count; i++)
			{
				// Row 0 of each listed column only supplies the horizontal position; e.g. colList
				// {1,4} spawns two effects at the x of gems (1,0) and (4,0), both at DEL_COL_Y.
				FightGemObj gem = Main.scene.fight.gem.GetGem(_effectData.colList[i], 0);
				
				GameObject effect = Main.monoTool.InstantiateObj(prefab);
				effect.transform.parent = effectLayer.transform;
				effect.transform.localPosition = new Vector3(gem.transform.localPosition.x, DEL_COL_Y, 0f);
				effect.transform.localScale = Vector3.one;
				effect.layer = 9;
				
				EffectSelfDestory tmp = effect.GetComponent<EffectSelfDestory>();
				if (tmp != null)
				{
					tmp.LifeTime = time;
				}
			}
		}
	}
	
	public void DelRow(DefEffect.SkillBuffEffectData _effectData, string _effectName, List<float> _praList)
	{
		GameObject prefab = Main.netResource.GetPrefab(_effectName);
		
		if(prefab != null && effectLayer != null && _praList.Count >= 1)
		{
			float time = _praList[0];
			
			for(int i = 0; i < _effectData.rowList.Count; i++)
			{
				// Column 0 of each listed row only supplies the vertical position, and x stays at
				// DEL_ROW_X.
				FightGemObj gem = Main.scene.fight.gem.GetGem(0, _effectData.rowList[i]);
				
				GameObject effect = Main.monoTool.InstantiateObj(prefab);
				effect.transform.parent = effectLayer.transform;
				effect.transform.localPosition = new Vector3(DEL_ROW_X, gem.transform.localPosition.y, 0f);
				effect.transform.localScale = Vector3.one;
				effect.layer = 9;
				
				EffectSelfDestory tmp = effect.GetComponent<EffectSelfDestory>();
				if (tmp != null)
				{
					tmp.LifeTime = time;
				}
			}
		}
	}
	
	public void DelGem(DefEffect.SkillBuffEffectData _effectData, string _effectName, List<float> _praList)
	{
		GameObject prefab = Main.netResource.GetPrefab(_effectName);
		
		if(prefab != null && effectLayer != null && _praList.Count >= 1)
		{
			float time = _praList[0];
			
			for(int i = 0; i < _effectData.gemList.Count; i++)
			{
				// One effect per listed gem, at that gem's local x and y with z forced to 0.
				FightGemObj gem = Main.scene.fight.gem.GetGem(_effectData.gemList[i].col, _effectData.gemList[i].row);
				
				GameObject effect = Main.monoTool.InstantiateObj(prefab);
				effect.transform.parent = effectLayer.transform;
				effect.transform.localPosition = new Vector3(gem.transform.localPosition.x, gem.transform.localPosition.y, 0f);
				effect.transform.localScale = Vector3.one;
				effect.layer = 9;
				
				EffectSelfDestory tmp = effect.GetComponent<EffectSelfDestory>();
				if (tmp != null)
				{
					tmp.LifeTime = time;
				}
			}
		}
	}
	
	public void ChangeGem(DefEffect.SkillBuffEffectData _effectData, string _effectName, List<float> _praList)
	{
		GameObject prefab = Main.netResource.GetPrefab(_effectName);
		
		if(prefab != null && effectLayer != null && _praList.Count >= 1)
		{
			float time = _praList[0];
			
			for(int i = 0; i < _effectData.gemList.Count; i++)
			{
				// Placement matches DelGem; only the prefab named by the config entry differs.
				FightGemObj gem = Main.scene.fight.gem.GetGem(_effectData.gemList[i].col, _effectData.gemList[i].row);
				
				GameObject effect = Main.monoTool.InstantiateObj(prefab);
				effect.transform.parent = effectLayer.transform;
				effect.transform.localPosition = new Vector3(gem.transform.localPosition.x, gem.transform.localPosition.y, 0f);
				effect.transform.localScale = Vector3.one;
				effect.layer = 9;
				
				EffectSelfDestory tmp = effect.GetComponent<EffectSelfDestory>();
				if (tmp != null)
				{
					tmp.LifeTime = time;
				}
			}
		}
	}
	
	public void MyIco(DefEffect.SkillBuffEffectData _effectData, string _effectName, List<float> _praList)
	{
		GameObject prefab = Main.netResource.GetPrefab(_effectName);
		
		if(prefab != null && effectLayer != null && _praList.Count >= 1)
		{
			float time = _praList[0];
			
			GameObject effect = Main.monoTool.InstantiateObj(prefab);
			effect.transform.parent = effectLayer.transform;
			// The portrait's world position is converted to a local point relative to the fight UI
			// root using the UI and main cameras, and is then used as the position under
			// effectLayer.
			effect.transform.localPosition = NGUIMath.WorldToLocalPoint(GetMyIcoPos(_effectData.player), UICamera.mainCamera, Camera.main, Main.scene.fight.uiObj.uiRoot.transform);
			effect.transform.localScale = Vector3.one;
			effect.layer = 9;
			
			EffectSelfDestory tmp = effect.GetComponent<EffectSelfDestory>();
			if (tmp != null)
			{
				tmp.LifeTime = time;
			}
		}
	}
	
	public void EnemyIco(DefEffect.SkillBuffEffectData _effectData, string _effectName, List<float> _praList)
	{
		GameObject prefab = Main.netResource.GetPrefab(_effectName);
		
		if(prefab != null && effectLayer != null && _praList.Count >= 1)
		{
			float time = _praList[0];
			
			GameObject effect = Main.monoTool.InstantiateObj(prefab);
			effect.transform.parent = effectLayer.transform;
			// Same conversion as MyIco, but for the opposite side's portrait.
			effect.transform.localPosition = NGUIMath.WorldToLocalPoint(GetEnemyIcoPos(_effectData.player), UICamera.mainCamera, Camera.main, Main.scene.fight.uiObj.uiRoot.transform);
			effect.transform.localScale = Vector3.one;
			effect.layer = 9;
			
			EffectSelfDestory tmp = effect.GetComponent<EffectSelfDestory>();
			if (tmp != null)
			{
				tmp.LifeTime = time;
			}
		}
	}
	
	public void SelectGem(DefEffect.SkillBuffEffectData _effectData, string _effectName, List<float> _praList)
	{
		GameObject prefab = Main.netResource.GetPrefab(_effectName);
		
		if(prefab != null && effectLayer != null && _praList.Count >= 1)
		{
			float time = _praList[0];

			// The skill's selected cell arrives as a Vector2 whose components are truncated to
			// ints; -1 in either one means no selection, and no effect spawns.
			Vector2 gemPos = Main.scene.fight.skill.GetSelectGemPos();

			int col = (int)gemPos.x;
			int row = (int)gemPos.y;

			if(col != -1 && row != -1)
			{
				FightGemObj gem = Main.scene.fight.gem.GetGem(col, row);

				GameObject effect = Main.monoTool.InstantiateObj(prefab);
				effect.transform.parent = effectLayer.transform;
				effect.transform.localPosition = new Vector3(gem.transform.localPosition.x, gem.transform.localPosition.y, 0f);
				effect.transform.localScale = Vector3.one;
				effect.layer = 9;
				
				EffectSelfDestory tmp = effect.GetComponent<EffectSelfDestory>();
				if (tmp != null)
				{
					tmp.LifeTime = time;
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the caster's own portrait: playerIco for PLAYER, npcIco for NPC, and Vector3.zero
	/// for any other target.
	/// </summary>
	private Vector3 GetMyIcoPos(TARGET _target)
	{
		if(_target == TARGET.PLAYER)
		{
			return Main.scene.fight.ui.head.playerIco.transform.position;
		}
		else if(_target == TARGET.NPC)
		{
			return Main.scene.fight.ui.head.npcIco.transform.position;
		}
		
		return Vector3.zero;
	}
	
	/// <summary>
	/// Returns the opposing portrait, the inverse of GetMyIcoPos, with the same Vector3.zero
	/// fallback.
	/// </summary>
	private Vector3 GetEnemyIcoPos(TARGET _target)
	{
		if(_target == TARGET.PLAYER)
		{
			return Main.scene.fight.ui.head.npcIco.transform.position;
		}
		else if(_target == TARGET.NPC)
		{
			return Main.scene.fight.ui.head.playerIco.transform.position;
		}
		
		return Vector3.zero;
	}
}
