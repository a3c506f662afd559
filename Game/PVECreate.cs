/*
 * Builds the gem board for a PVE fight and manages the single cell-selection marker. The prefabs
 * are fetched once, at construction. Create either lays gems from fixed start data or spawns them
 * through the birth points until none remain; DeleteCreate and DeleteCreateOfAllType refill the
 * board after deletions. Every spawned gem is parented under the grid layer, registered with the
 * gem manager and given casting data. Random casting data comes from the group's drop percentages
 * and is re-rolled while it would match a direct neighbour. Create and DeleteCreate notify the
 * controller even when gemPrefab is null.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVECreate 
{
	private GameObject gemPrefab;
	private GameObject gemMySelectEffectPrefab;
	private GameObject gemEnemySelectEffectPrefab;
	
	/// <summary>
	/// Holds the one selection marker currently shown. AddGemSelectEffect replaces it, and
	/// DelGemSelectEffect destroys it and sets it to null.
	/// </summary>
	private GameObject gemSelectEffect;

	public PVECreate()
	{
		Init();
	}
	
	private void Init()
	{	
		gemPrefab = Main.netResource.GetPrefab("Gem");
		gemMySelectEffectPrefab = Main.netResource.GetPrefab("fight_selcetMy_effect1");
		gemEnemySelectEffectPrefab = Main.netResource.GetPrefab("fight_selectEnemy_effect1");
	}

	public void Destroy()
	{
		
	}

	public void Run(float _time)
	{

	}
	
	public void DeleteCreate()
	{
		if(gemPrefab != null)
		{
			CreateNormal();
		}
		
		// Runs whether or not any gem was spawned, so the controller hears that the refill is done
		// even without a prefab.
		Main.scene.fightPVE.controller.DeleteCreateFinish();
	}

	public void DeleteCreateOfAllType()
	{
		if(gemPrefab != null)
		{
			List<PVEDef.DeleteGemData> dataList = Main.scene.fightPVE.delete.GetCreateAllDataList();
			if(dataList != null)
			{		
				for(int i = 0;i < dataList.Count;i++)
				{
					PVEGridItem grid = Main.scene.fightPVE.grid.GetGrid(dataList[i].col, dataList[i].row);
					if(grid != null)
					{
						GameObject obj = Main.monoTool.InstantiateObj(gemPrefab);
						obj.transform.parent = Main.scene.fightPVE.res.gridLayer;
						obj.transform.localScale = Vector3.one;
						obj.transform.localPosition = grid.transform.localPosition;
						Main.monoTool.ResetDepth(obj, 1);
						
						PVEGemItem gem = obj.GetComponent<PVEGemItem>();
						Main.scene.fightPVE.gem.AddGem(gem);
						gem.col = dataList[i].col;
						gem.row = dataList[i].row;
						// Every refilled cell gets the group's type-8 entry whose state is 0.
						// GetGemCastingDataNormal returns ID 0 when the group has no such entry.
						gem.SetGemInfo(Main.scene.fightPVE.data.GetGemCastingDataNormal(8));
					}
				}
			}
		}
	}
	
	public void Create()
	{
		if(gemPrefab != null)
		{
			// A nonzero gemStart selects the fixed layout from the ready-fight start data. Zero
			// selects the random birth fill.
			if(Main.data.readyFight.GetBattleData().gemStart != 0)
			{
				CreateByStartData();
			}
			else
			{
				CreateNormal();
			}
		}
		
		Main.scene.fightPVE.controller.CreateFinish();
	}

	private void CreateByStartData()
	{
		List<DefGem.GemStartData> dataList = Main.data.readyFight.GetGemStartData();
		if(dataList != null)
		{			
			for(int i = 0;i < dataList.Count;i++)
			{
				PVEGridItem grid = Main.scene.fightPVE.grid.GetGrid(dataList[i].col, dataList[i].row);
				if(grid != null)
				{
					GameObject obj = Main.monoTool.InstantiateObj(gemPrefab);
					obj.transform.parent = Main.scene.fightPVE.res.gridLayer;
					obj.transform.localScale = Vector3.one;
					obj.transform.localPosition = grid.transform.localPosition;
					Main.monoTool.ResetDepth(obj, 1);
					
					PVEGemItem gem = obj.GetComponent<PVEGemItem>();
					Main.scene.fightPVE.gem.AddGem(gem);
					gem.col = dataList[i].col;
					gem.row = dataList[i].row;
					gem.SetGemInfo(Main.scene.fightPVE.data.GetGemCastingData(dataList[i].type, dataList[i].id));
				}
			}
		}
	}

	private void CreateNormal()
	{
		// Start must run before Birth. Birth is then polled until it returns null, and each point
		// it returns spawns one gem.
		Main.scene.fightPVE.birth.Start();
		while(true)
		{
			PVEBirthItem item = Main.scene.fightPVE.birth.Birth();
			if(item == null)
			{
				break;
			}
			else
			{
				GameObject obj = Main.monoTool.InstantiateObj(gemPrefab);
				obj.transform.parent = Main.scene.fightPVE.res.gridLayer;
				obj.transform.localScale = Vector3.one;
				obj.transform.localPosition = item.GetBirthPos();
				Main.monoTool.ResetDepth(obj, 1);

				PVEGemItem gem = obj.GetComponent<PVEGemItem>();
				Main.scene.fightPVE.gem.AddGem(gem);
				PVEDef.MovePath path = new PVEDef.MovePath();
				path.col = item.GetData().x;
				path.row = item.GetData().y;
				path.pos = item.GetFirstPathPos();
				gem.SetBirthInfo(path);
				gem.FindPath();
				// Reads col and row only after SetBirthInfo and FindPath have run, so the
				// neighbour check uses the cell those calls leave on the gem.
				gem.SetGemInfo(GetGemCastingData(gem.col, gem.row));
				item.Offset();
			}
		}
	}

	private DefGem.GemCastingData GetGemCastingData(int _col,int _row)
	{
		List<PVEGemItem> gemList = Main.scene.fightPVE.gem.GetGemList();
		
		DefGem.GemCastingData castingData = new DefGem.GemCastingData();
		castingData.type = -1;
		
		//随机出落子数据，以及是否三连横竖判定的简单计算
		while(true)
		{
			// Range with int bounds excludes the top, so the roll is 0 to 99. The roll is rejected
			// if any gem directly left, right, above or below already has the same type, and the
			// loop repeats until a roll passes.
			int i = UnityEngine.Random.Range(0, 100);
			castingData = CreateGemCastingData(i);
			
			int finishIndex = -1;
			for(int j = 0;j < gemList.Count;j++)
			{
				if(gemList[j].row == _row && gemList[j].col == (_col - 1) && gemList[j].type == castingData.type)
				{
					finishIndex = j;
					break;
				}
				
				if(gemList[j].row == _row && gemList[j].col == (_col + 1) && gemList[j].type == castingData.type)
				{
					finishIndex = j;
					break;
				}
				
				if(gemList[j].row == (_row - 1) && gemList[j].col == _col && gemList[j].type == castingData.type)
				{
					finishIndex = j;
					break;
				}
				
				if(gemList[j].row == (_row + 1) && gemList[j].col == _col && gemList[j].type == castingData.type)
				{
					finishIndex = j;
					break;
				}
			}
			
			if(finishIndex != -1)
			{
				continue;
			}
			else
			{
				return castingData;
			}
		}
	}

	private DefGem.GemCastingData CreateGemCastingData(int _percent, List<float> _percentList = null)
	{
		DefGem.GemGroupData groupData = Main.scene.fightPVE.data.GetGemGroupData();

		DefGem.GemCastingData castData = new DefGem.GemCastingData();
		castData.type = -1;
		
		// An explicit list is used only when it is non-empty. A null or empty list falls back to
		// the group's own drop percentages.
		List<float> dropPercentList = _percentList;
		if(dropPercentList == null)
		{
			dropPercentList = groupData.dropPercentList;
		}
		else if(dropPercentList != null)
		{
			if(dropPercentList.Count == 0)
			{
				dropPercentList = groupData.dropPercentList;
			}
		}

		
		float totalPercent = 0;
		for(int i = 0;i < dropPercentList.Count;i++)
		{
			// The percentages form consecutive ranges scaled to 0..100. With [0.3, 0.5, 0.2], a
			// roll of 45 misses [0,30), lands in [30,80) and returns the group's second gem. A
			// roll past the summed ranges falls through to the type -1 result.
			if(_percent >= totalPercent && _percent < ((dropPercentList[i] * 100) + totalPercent))
			{
				return Main.config.gem.GetGemCastingData(groupData.gemList[i]);
			}
			totalPercent += (dropPercentList[i] * 100);
		}
		
		return castData;
	}
	
	public void AddGemSelectEffect(int _col, int _row, PVEDef.Controller _player)
	{
		// Only one marker exists at a time, so the old one is removed first. This happens even
		// when no new marker is created, as with a controller other than PLAYER or NPC.
		DelGemSelectEffect();
		
		GameObject prefab = null;
		if(_player == PVEDef.Controller.PLAYER)
		{
			prefab = gemMySelectEffectPrefab;
		}
		else if(_player == PVEDef.Controller.NPC)
		{
			prefab = gemEnemySelectEffectPrefab;
		}
		
		PVEGridItem grid = Main.scene.fightPVE.grid.GetGrid(_col, _row);
		if(prefab != null && grid != null)
		{
			gemSelectEffect = Main.monoTool.InstantiateObj(prefab);
			gemSelectEffect.transform.parent = Main.scene.fightPVE.res.gridLayer;
			gemSelectEffect.transform.localScale = Vector3.one;
			gemSelectEffect.transform.localPosition = grid.transform.localPosition;
			Main.monoTool.ResetDepth(gemSelectEffect, 1);
		}
	}
	
	public void DelGemSelectEffect()
	{
		if(gemSelectEffect != null)
		{
			if(gemSelectEffect.gameObject != null)
			{
				UnityEngine.Object.Destroy(gemSelectEffect.gameObject);
			}
		}
		gemSelectEffect = null;
	}
}
