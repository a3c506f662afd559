/*
 * Holds the player's equipment bag as a list of EquipData records built from config and patched
 * with bag position, pID and level from the server. SaveEquipData refills the list from scratch,
 * the getters search or filter it, and EquipUpgrade replaces one entry with the config record for
 * its new level.
 */
using System.Collections.Generic;
using VALBEZA;

public class DataEquipBag
{
	private List<DefEquip.EquipData> equipDataList = new List<DefEquip.EquipData>();

	//用于展示界面
	public DataEquipBag ()
	{
	}

	public void Destroy ()
	{
	}
	
	//储存道具栏数据，需要分类复制，离开时直接存储即可
	public void SaveEquipData (EquipBagItem[] _data)
	{
		// The bag is rebuilt wholesale; items with id 0 are skipped and produce no entry.
		equipDataList.Clear();
		if (_data != null)
		{
			for (int i = 0; i < _data.Length; i++) {
				if (_data[i].itemId != 0)
				{
					DefEquip.EquipData equip = new DefEquip.EquipData();
					// The config record for the item's level becomes the base, overwritten with
					// the server's bag index, pID and level.
					equip = Main.config.equip.GetEquipData(_data[i].itemId, _data[i].itemLevel);
					equip.bagIndex = _data[i].bagIndex;
					equip.pID = _data[i].pId;
					equip.level = _data[i].itemLevel;
					equipDataList.Add(equip);
				}
			}
		}
    if(Main.scene.loading != null)
    {
      Main.scene.loading.CountCmd();
    }
	}

	//获取道具栏所有数据列表
	public List<DefEquip.EquipData> GetEquipDataList ()
	{
		List<DefEquip.EquipData> newEquipDataList = new List<DefEquip.EquipData>();
		for (int i = 0; i < equipDataList.Count; i++) {
			if (equipDataList[i].ID != 0)
			{
				newEquipDataList.Add(equipDataList[i]);
			}
		}
		// Sorts by quality, highest first. The comparer never returns 0, so items of equal quality
		// have no fixed order.
		newEquipDataList.Sort(delegate (DefEquip.EquipData x, DefEquip.EquipData y) {
			return x.quality > y.quality ? -1 : 1;
		});
		return newEquipDataList;
	}

	//展示界面筛选列表
	public List<DefEquip.EquipData> GetHaveEquipListByType (UiPageSkillList.qualityType quality)
	{
		List<DefEquip.EquipData> listTmp = new List<DefEquip.EquipData>();
		for (int i = 0, j = equipDataList.Count; i < j; i++) {
			if (equipDataList[i].quality == (int)quality)
			{
				listTmp.Add(equipDataList[i]);
			}
		}
		// Sorts ascending by orderIndex within the chosen quality.
		listTmp.Sort(delegate(DefEquip.EquipData x, DefEquip.EquipData y) {
			return x.orderIndex.CompareTo(y.orderIndex);
		});
		return listTmp;
	}
	
	public void SetEquipDataList (List<DefEquip.EquipData> equipList)
	{
		// Stores the caller's list itself, so later changes to that list show up here.
		equipDataList = equipList;
	}

	//判断是否持有该id装备
	public bool IsHaveEquip (int equipId)
	{
		if (equipDataList != null)
		{
			for (int i = 0; i < equipDataList.Count; i++) {
				if (equipDataList[i].ID == equipId) 
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the first entry with this pID, or the default value when none matches.
	/// </summary>
	public DefEquip.EquipData GetEquipData (string pID)
	{
		for (int i = 0; i < equipDataList.Count; i++) {
			if (equipDataList[i].pID == pID)
			{
				return equipDataList[i];
			}
		}
		return default(DefEquip.EquipData);
	}

	/// <summary>
	/// Matches by config id, so when several owned items share an id the first one is returned.
	/// </summary>
	public DefEquip.EquipData GetEquipData (int id)
	{
		for (int i = 0; i < equipDataList.Count; i++) {
			if (equipDataList[i].ID == id)
			{
				return equipDataList[i];
			}
		}
		return default(DefEquip.EquipData);
	}

	//装备升级 本地缓存的装备数据在强化前更新，与服务器同步
	public DefEquip.EquipData EquipUpgrade (int equipId, int level=1)
	{
		for (int i = 0, j = equipDataList.Count; i < j; i++) {
			if (equipDataList[i].ID == equipId) 
			{
				DefEquip.EquipData equipData = equipDataList[i];
				// Level is raised first, then the record is reloaded from config for that
				// level, keeping bagIndex, pID and level from the bag record; default struct
				// if the id is not owned.
				equipData.level+= level;
				DefEquip.EquipData upgraded = Main.config.equip.GetEquipData(equipId,equipData.level);
				upgraded.bagIndex = equipData.bagIndex;
				upgraded.pID = equipData.pID;
				upgraded.level = equipData.level;
				equipDataList[i] = upgraded;
				return upgraded;
			}
		}
		return default(DefEquip.EquipData);
	}
}
