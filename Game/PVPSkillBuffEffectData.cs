/*
 * Collects skill and buff effect entries for a PVP fight. A caller opens an entry with CreateData,
 * adds unique columns, rows and gem cells with AddCol, AddRow and AddGem, then commits it with
 * SaveData; the Add methods and SaveData act on the entry CreateData last opened. Saved entries
 * sit in a list read through GetDataList and emptied by Clear or, for buffs only, ClearBuffData.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVPSkillBuffEffectData
{
    /// <summary>
    /// These are input codes for CreateData; stored entries use type 1 for skills and 2 for buffs.
    /// </summary>
    public const sbyte TYPE_MOVE = 0;                   //移动技能列表
    public const sbyte TYPE_SKILL = 2;                   //开关技能列表
    public const sbyte TYPE_BUFF = 3;                   //开关Buff列表

    private DefEffect.SkillBuffEffectData currentData;
    private List<DefEffect.SkillBuffEffectData> dataList = new List<DefEffect.SkillBuffEffectData>();

    public PVPSkillBuffEffectData()
    {
        Init();
    }

    private void Init()
    {
    }

    public void Destroy()
    {
    }

    public void CreateData(sbyte _type, int _ID, DefEffect.TARGET _player)
    {
        // An earlier saved entry with the same ID, type and player is reused; the skill constant
        // is matched against the stored skill type 1. It is taken out of the list, and SaveData
        // puts it back at the end with the new positions added.
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].ID == _ID)
            {
                if (dataList[i].type == (_type == TYPE_SKILL ? DefEffect.TYPE_SKILL : _type))
                {
                    if (dataList[i].player == _player)
                    {
                        currentData = dataList[i];
                        dataList.RemoveAt(i);
                        return;
                    }
                }
            }
        }
        if (_type == TYPE_SKILL)
        {
            CreateSkillData(_ID, _player);
        }
        else if (_type == TYPE_BUFF)
        {
            CreateBuffData(_ID, _player);
        }
        else
        {
            // Any other input type gets an entry with ID 0, which SaveData discards, while the Add
            // calls still have lists to write to.
            currentData = new DefEffect.SkillBuffEffectData();
            currentData.ID = 0;
            currentData.colList = new List<int>();
            currentData.rowList = new List<int>();
            currentData.gemList = new List<DefEffect.GemData>();
        }
    }

    /// <summary>
    /// Reuses a saved type 1 entry for the same skill and player, taking it out of the list until
    /// SaveData, or else starts an empty one.
    /// </summary>
    public void CreateSkillData(int _skillID, DefEffect.TARGET _player)
    {
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].ID == _skillID)
            {
                if (dataList[i].type == 1)
                {
                    if (dataList[i].player == _player)
                    {
                        currentData = dataList[i];
                        dataList.RemoveAt(i);
                        return;
                    }
                }
            }
        }

        currentData = new DefEffect.SkillBuffEffectData();
        currentData.ID = _skillID;
        currentData.type = 1;
        currentData.player = _player;
        currentData.colList = new List<int>();
        currentData.rowList = new List<int>();
        currentData.gemList = new List<DefEffect.GemData>();
    }

    public void CreateBuffData(int _buffID, DefEffect.TARGET _player)
    {
        // Buff entries always start empty, with stored type 2.
        currentData = new DefEffect.SkillBuffEffectData();
        currentData.ID = _buffID;
        currentData.type = 2;
        currentData.player = _player;
        currentData.colList = new List<int>();
        currentData.rowList = new List<int>();
        currentData.gemList = new List<DefEffect.GemData>();
    }

    public void SaveData()
    {
        // Entries with ID 0 are dropped here.
        if (currentData.ID == 0) { return; }
        // The target is set to the other side from player; any other player value leaves target
        // unchanged.
        if (currentData.player == DefEffect.TARGET.NPC)
        {
            currentData.target = DefEffect.TARGET.PLAYER;
        }
        else if (currentData.player == DefEffect.TARGET.PLAYER)
        {
            currentData.target = DefEffect.TARGET.NPC;
        }
        // An entry that CreateData took out of the list returns only here, so skipping SaveData
        // loses it.
        dataList.Add(currentData);
    }

    public void AddCol(int _col)
    {
        // The linear scan keeps each column once; AddCol(4) called twice stores a single 4.
        for (int i = 0; i < currentData.colList.Count; i++)
        {
            if (currentData.colList[i] == _col) { return; }
        }
        currentData.colList.Add(_col);
    }

    public void AddRow(int _row)
    {
        for (int i = 0; i < currentData.rowList.Count; i++)
        {
            if (currentData.rowList[i] == _row) { return; }
        }
        currentData.rowList.Add(_row);
    }

    public void AddGem(int _col, int _row)
    {
        // Cells are unique by the col and row pair: (2,3) then (2,4) are both kept, but a second
        // (2,3) is not.
        for (int i = 0; i < currentData.gemList.Count; i++)
        {
            if (currentData.gemList[i].col == _col)
            {
                if (currentData.gemList[i].row == _row)
                {
                    return;
                }
            }
        }
        DefEffect.GemData gem = new DefEffect.GemData();
        gem.col = _col;
        gem.row = _row;
        currentData.gemList.Add(gem);
    }

    public void Clear()
    {
        dataList.Clear();
    }

    public void ClearBuffData()
    {
        // Walks backward so RemoveAt does not skip the next entry.
        for (int i = dataList.Count - 1; i >= 0; i--)
        {
            if (dataList[i].type == 2)
            {
                dataList.RemoveAt(i);
            }
        }
    }

    public List<DefEffect.SkillBuffEffectData> GetDataList()
    {
        // Returns the live list, so callers see later saves and clears.
        return dataList;
    }
}
