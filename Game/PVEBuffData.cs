/*
 * Keeps per-buff counters of skill uses and gem deletions, each keyed by side. The Add methods
 * find the entry matching the key and increment it, or append a new one, so each key occurs at
 * most once. The Clear methods zero counts in place without removing entries. The Get methods
 * return one count, or a sum over one side or one type, and return 0 when nothing matches.
 * PVEBuffCondition reads these counters through the owning item.
 */
using UnityEngine;
using System.Collections.Generic;

//使用技能次数/ 消除特定类型宝石数量
public class PVEBuffData
{
	/// <summary>
	/// Deletion counter keyed by gem type and side.
	/// </summary>
	private struct DelGemData
	{
		public int type;
		public int count;
		public PVEDef.Controller player;
	}
	
	private struct UseSkillData
	{
		public int ID;
		public int count;
		public PVEDef.Controller player;
	}
	
	/// <summary>
	/// Entries are structs, so every update copies an element, changes it and writes it back into
	/// the list.
	/// </summary>
	private List<UseSkillData> useSkillDataList = new List<UseSkillData>();  // 使用技能的数据链表
	private List<DelGemData> delGemDataList = new List<DelGemData>();   // 消除宝石数据的链表

	public PVEBuffData()
	{
		Init();
	}
	
	private void Init()
	{
		
	}
	
	public void Destroy()
	{
		
	}

	///技能的使用
	public void AddSkillUseCount(int _skillID,PVEDef.Controller _player)
	{
		for(int i = 0; i < useSkillDataList.Count; i++)
		{
			//查找特定的技能 并且是 在特定的玩家上 并且 叠加情况
			if(useSkillDataList[i].ID == _skillID && useSkillDataList[i].player == _player)
			{
				// The copy and reassignment are needed because assigning to
				// useSkillDataList[i].count directly does not compile for a struct held in a List.
				UseSkillData data = useSkillDataList[i];
				data.count ++;
				useSkillDataList[i] = data;
				return;
			}
		}
		
		//否则 增加一条新的数据 初始为 1
		UseSkillData newData = new UseSkillData();
		// The first use of this skill by this side starts the counter at 1.
		newData.ID = _skillID;
		newData.count = 1;
		newData.player = _player;
		useSkillDataList.Add(newData);
	}
	
	/// <summary>
	/// Zeroes the matching counter but keeps the entry; does nothing if the key was never added.
	/// </summary>
	public void ClearSkillUseCount(int _skillID,PVEDef.Controller _player)
	{
		//查找特定的技能 并且是 在特定的玩家上 
		for(int i = 0; i < useSkillDataList.Count; i++)
		{
			if(useSkillDataList[i].ID == _skillID && useSkillDataList[i].player == _player)
			{
				UseSkillData data = useSkillDataList[i];
				data.count = 0;
				useSkillDataList[i] = data;
				return;
			}
		}
	}
	
	public int GetSkillUseCount(int _skillID,PVEDef.Controller _player)
	{
		//查找特定的技能 并且是 在特定的玩家上 
		for(int i = 0; i < useSkillDataList.Count; i++)
		{
			if(useSkillDataList[i].ID == _skillID && useSkillDataList[i].player == _player)
			{
				return useSkillDataList[i].count;
			}
		}
		return 0;
	}
	
	//获得技能的整个棋盘的使用情况
	public int GetAllSkillUseCount(int _skillID)
	{
		// Sums the skill's counters over every side, e.g. 2 uses by PLAYER and 3 by NPC give 5.
		int count = 0;
		//查找所有玩家的技能
		for(int i = 0; i < useSkillDataList.Count; i++)
		{
			if(useSkillDataList[i].ID == _skillID)
			{
				count = count + useSkillDataList[i].count;
			}
		}
		return count;	
	}
	
	///消除宝石的个数的叠加
	public void AddDelGemCount(int _type, PVEDef.Controller _player, int _count = 1)
	{
		//查找特定的宝石 并且是 在特定的玩家上 并且 叠加情况
		for(int i = 0; i < delGemDataList.Count; i++)
		{
			
			// Adds _count, which defaults to 1, to the entry matching type and side; otherwise a
			// new entry starting at _count is appended.
			if(delGemDataList[i].type == _type &&delGemDataList[i].player == _player)
			{
				DelGemData data = delGemDataList[i];
				data.count += _count;
				delGemDataList[i] = data;
				return;
			}
		}
		
		//否则 增加一条新的数据 初始为 _count
		DelGemData newData = new DelGemData();
		newData.type = _type;
		newData.count = _count;
		newData.player = _player;
		delGemDataList.Add(newData);
	}
	
	//清理特定类型的特定玩家的宝石的个数
	public void ClearDelGemCount(List<int> _typeList, PVEDef.Controller _player)
	{
		// Zeroes every entry whose type appears in _typeList and whose side matches; an empty type
		// list changes nothing.
		for(int i = 0; i < delGemDataList.Count; i++)
		{
			for(int j = 0; j < _typeList.Count; j ++)
			{
				if(delGemDataList[i].type == _typeList[j] && delGemDataList[i].player == _player)
				{
					DelGemData data = delGemDataList[i];
					data.count = 0;
					delGemDataList[i] = data;
				}
			}
		}
	}
	
	//清理特定的玩家的宝石的个数
	public void ClearAllDelGemCount(PVEDef.Controller _player)
	{
		// Zeroes all of this side's deletion counters, whatever their type.
		for(int i = 0; i < delGemDataList.Count; i++)
		{
			if(delGemDataList[i].player == _player)
			{
				DelGemData data = delGemDataList[i];
				data.count = 0;
				delGemDataList[i] = data;
			}
		}
	}
	
	//获得指定宝石的特定玩家的宝石数量
	public int GetDelGemCount(int _type, PVEDef.Controller _player)
	{
		// Count for one type on one side, or 0 if absent.
		for(int i = 0; i < delGemDataList.Count; i++)
		{
			if(delGemDataList[i].type == _type && delGemDataList[i].player == _player)
			{
				return delGemDataList[i].count;
			}
		}
		return 0;
	}
	
	//获得指定特定玩家宝石的数量
	public int GetDelGemCount(PVEDef.Controller _player)
	{
		// Sum of this side's counters over all types, e.g. 4 of type 0 and 2 of type 1 give 6.
		int count = 0;
		for(int i = 0; i < delGemDataList.Count; i++)
		{
			if(delGemDataList[i].player == _player)
			{
				count = count + delGemDataList[i].count;
			}
		}
		return count;
	}
	
	//获得指定宝石不管哪个玩家的宝石数量
	public int GetDelGemCount(int _type)
	{
		// Sum for one type over every side.
		int count = 0;
		for(int i = 0; i < delGemDataList.Count; i++)
		{
			if(delGemDataList[i].type == _type)
			{
				count = count + delGemDataList[i].count;
			}
		}
		return count;
	}
	
}
