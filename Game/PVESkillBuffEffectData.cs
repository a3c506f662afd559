/*
 * Keeps a list of skill and buff effect records and helps fill in each record's columns, rows and
 * gem cells. AddCol, AddRow and AddGem each append a value only when the record does not already
 * hold it, then return the same record so calls can be chained. SaveData stores a record until
 * Clear empties the list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DWORD = System.UInt32;

public class PVESkillBuffEffectData
{
	// Property declarations //
	private List<DefEffect.SkillBuffEffectData> dataList = new List<DefEffect.SkillBuffEffectData>();
	// Property declarations //

	public PVESkillBuffEffectData()
	{
		Init();
	}

	private void Init()
	{
	}

	public void Destroy()
	{
	}

	public void SaveData(DefEffect.SkillBuffEffectData _data)
	{
		dataList.Add(_data);
	}

	public DefEffect.SkillBuffEffectData AddCol(int _col, DefEffect.SkillBuffEffectData _data)
	{
		for (int i = 0; i < _data.colList.Count; ++i) {
			// A column already present leaves the record unchanged, so repeated calls never
			// duplicate entries.
			if (_data.colList[i] == _col) {
				return _data;
			}
		}
		_data.colList.Add(_col);
		return _data;
	}

	public DefEffect.SkillBuffEffectData AddRow(int _row, DefEffect.SkillBuffEffectData _data)
	{
		for (int i = 0; i < _data.rowList.Count; ++i) {
			if (_data.rowList[i] == _row) {
				return _data;
			}
		}
		_data.rowList.Add(_row);
		return _data;
	}

	public DefEffect.SkillBuffEffectData AddGem(int _col, int _row, DefEffect.SkillBuffEffectData _data)
	{
		for (int i = 0; i < _data.gemList.Count; ++i) {
			// A cell counts as present only when both its column and its row match an existing
			// entry.
			if (_data.gemList[i].col == _col && _data.gemList[i].row == _row) {
				return _data;
			}
		}
		DefEffect.GemData gemData = new DefEffect.GemData();
		gemData.col = _col;
		gemData.row = _row;
		_data.gemList.Add(gemData);
		return _data;
	}

	public void Clear()
	{
		dataList.Clear();
	}

	public List<DefEffect.SkillBuffEffectData> GetDataList()
	{
		// The live list is returned, so a later Clear empties what callers hold.
		return dataList;
	}
}
