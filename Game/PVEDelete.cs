/*
 * Finds matching runs of 3 to 5 gems in every column and row of the board, records the cells to
 * delete, and reports the result to the fight controller. Delete gathers the gems per column
 * (sorted by row) and per row (sorted by col). CheckDel tries the longest run first at each
 * position and asks the gem config whether the run's types match. SaveDeleteInfo then appends one
 * DeleteGemData per gem and tracks the longest run in delMax. The delete and create lists keep
 * growing across calls until ClearDeleteData or Clear empties them, and Clear also resets delMax
 * and the serial delete count.
 */
using System.Collections.Generic;
using UnityEngine;

public class PVEDelete
{
    /// <summary>
    /// Longest run length saved since the last Clear; ClearDeleteData leaves it untouched.
    /// </summary>
    private int delMax;
    /// <summary>
    /// Counted up by SerialDelete and reset only by Clear.
    /// </summary>
    private int serialDelCount;

    private List<PVEDef.DeleteGemData> delDataList = new List<PVEDef.DeleteGemData>();
    /// <summary>
    /// Cells at the middle of five-gem runs, one entry per cell, holding only col and row.
    /// </summary>
    private List<PVEDef.DeleteGemData> createAllDataList = new List<PVEDef.DeleteGemData>();

    public PVEDelete()
    {
        Init();
    }

    private void Init()
    {

    }

    public void Destroy()
    {

    }

    public void Run(float _time)
    {

    }

    /// <summary>
    /// Scans the whole board and tells the controller whether any deletion is pending.
    /// SaveDeleteInfo does not check IsInDeleteDataList, so a gem where a row run crosses a column
    /// run is saved once for each run.
    /// </summary>
    public void Delete()
    {
        List<PVEDef.GemSimpleData> list = Main.scene.fightPVE.gem.GetGemSimpleDataList();
        List<PVEDef.GemSimpleData> tmpList = new List<PVEDef.GemSimpleData>();

        if (list != null)
        {
            // Each column is filtered out of the full list into the reused tmpList, so CheckCol
            // must finish with it before the next Clear.
            for (int i = 0; i < PVEDef.COL; i++)
            {
                tmpList.Clear();
                for (int j = 0; j < list.Count; j++)
                {
                    if (list[j].col == i)
                    {
                        tmpList.Add(list[j]);
                    }
                }
                CheckCol(tmpList);
            }

            for (int i = 0; i < PVEDef.ROW; i++)
            {
                tmpList.Clear();
                for (int j = 0; j < list.Count; j++)
                {
                    if (list[j].row == i)
                    {
                        tmpList.Add(list[j]);
                    }
                }
                CheckRow(tmpList);
            }
        }

        // The test covers the whole list, so entries left from an earlier call or added by
        // SaveDeleteOneInfo also make this report true.
        if (delDataList.Count > 0)
        {
            Main.scene.fightPVE.controller.CheckDeleteFinish(true);
        }
        else
        {
            Main.scene.fightPVE.controller.CheckDeleteFinish(false);
        }
    }

    private void CheckCol(List<PVEDef.GemSimpleData> _dataList)
    {
        if (_dataList != null)
        {
            _dataList.Sort((PVEDef.GemSimpleData _gem0, PVEDef.GemSimpleData _gem1) =>
            {
                return _gem0.row.CompareTo(_gem1.row);
            });

            CheckDel(_dataList);
        }
    }

    private void CheckRow(List<PVEDef.GemSimpleData> _dataList)
    {
        if (_dataList != null)
        {
            _dataList.Sort((PVEDef.GemSimpleData _gem0, PVEDef.GemSimpleData _gem1) =>
            {
                return _gem0.col.CompareTo(_gem1.col);
            });

            CheckDel(_dataList);
        }
    }

    /// <summary>
    /// Walks one sorted line and, at each index, tries a run of 5, then 4, then 3, so the longest
    /// match wins; num is the current gem group's destroy value, passed on to the config check.
    /// After a match the index jumps past the run: a run of 4 found at index 2 saves indices 2 to
    /// 5, and scanning resumes at 6, so runs never overlap within one line.
    /// </summary>
    private void CheckDel(List<PVEDef.GemSimpleData> _dataList)
    {
        int num = Main.scene.fightPVE.data.GetGemGroupData().destroy;
        for (int i = 0; i < _dataList.Count; i++)
        {
            List<int> tmpList = new List<int>();
            tmpList = GetTypeList(_dataList, i, 5);
            if (tmpList.Count == 5 && Main.config.gem.CheckDeleteData(num, tmpList))
            {
                SaveDeleteInfo(_dataList, i, 5);
                i += 4;
            }
            else
            {
                tmpList = GetTypeList(_dataList, i, 4);
                if (tmpList.Count == 4 && Main.config.gem.CheckDeleteData(num, tmpList))
                {
                    SaveDeleteInfo(_dataList, i, 4);
                    i += 3;
                }
                else
                {
                    tmpList = GetTypeList(_dataList, i, 3);
                    if (tmpList.Count == 3 && Main.config.gem.CheckDeleteData(num, tmpList))
                    {
                        SaveDeleteInfo(_dataList, i, 3);
                        i += 2;
                    }
                    else
                    {
                        
                    }
                }
            }
        }
    }

    /// <summary>
    /// Collects the types of _len consecutive entries starting at _startIdx. It returns an empty
    /// list if any entry has a non-zero delType or if two neighbours differ by more than 1 in col
    /// or row; for example, rows 2, 3 and 5 in one column give nothing. Near the end of the list it
    /// returns fewer than _len types, and callers reject that by checking Count.
    /// </summary>
    private List<int> GetTypeList(List<PVEDef.GemSimpleData> _dataList, int _startIdx, int _len)
    {
        List<int> tmpList = new List<int>();
        bool blnFirst = true;
        int temp_col = -1;
        int temp_row = -1;
        for (int i = 0; i < _len; i++)
        {
            if (_startIdx + i < _dataList.Count)
            {
                if (_dataList[_startIdx + i].delType == 0)
                {
                    if (blnFirst)
                    {
                        blnFirst = false;
                        temp_col = _dataList[_startIdx + i].col;
                        temp_row = _dataList[_startIdx + i].row;
                    }
                    else
                    {
                        // In a sorted column only the row changes, and in a sorted row only the
                        // col, so this test finds holes left by gems that are absent from the
                        // list.
                        if (Mathf.Abs(_dataList[_startIdx + i].col - temp_col) > 1 || Mathf.Abs(_dataList[_startIdx + i].row - temp_row) > 1)
                        {
                            tmpList.Clear();
                            return tmpList;
                        }
                        else
                        {
                            temp_col = _dataList[_startIdx + i].col;
                            temp_row = _dataList[_startIdx + i].row;
                        }
                    }

                    tmpList.Add(_dataList[_startIdx + i].type);
                }
                else
                {
                    tmpList.Clear();
                    return tmpList;
                }
            }
        }

        return tmpList;
    }

    /// <summary>
    /// Records one run: it adds the run length to the data controller's delete count, raises
    /// delMax, works out one shared percent, then saves each gem and counts it toward the current
    /// player's buffs.
    /// </summary>
    private void SaveDeleteInfo(List<PVEDef.GemSimpleData> _dataList, int _startIndex, int _len)
    {
        if (_dataList != null)
        {
            Main.scene.fightPVE.dataController.AddDelectCount(_len);

            if (_len > delMax)
            {
                delMax = _len;
            }

            // Each type-8 gem in the run adds its bonus for the run length; for example, a run of
            // 4 holding one type-8 gem whose fourPar is 20 gives every gem of the run a percent of
            // 120.
            int per = 100;
            for (int i = 0; i < _len; i++)
            {
                if (_startIndex + i < _dataList.Count)
                {
                    if (_dataList[_startIndex + i].type == 8)
                    {
                        DefGem.GemCastingData tmpData = Main.scene.fightPVE.data.GetGemCastingData(_dataList[_startIndex + i].type, _dataList[_startIndex + i].ID);
                        if (_len == 5)
                        {
                            per += tmpData.fivePar;
                        }
                        else if (_len == 4)
                        {
                            per += tmpData.fourPar;
                        }
                        else if (_len == 3)
                        {
                            per += tmpData.threePar;
                        }
                        else if (_len == 1)
                        {
                            per += tmpData.onePar;
                        }
                    }
                }
            }

            for (int i = 0; i < _len; i++)
            {
                if (_startIndex + i < _dataList.Count)
                {
                    PVEDef.DeleteGemData newData = new PVEDef.DeleteGemData();
                    newData.col = _dataList[_startIndex + i].col;
                    newData.row = _dataList[_startIndex + i].row;
                    newData.ID = _dataList[_startIndex + i].ID;
                    newData.type = _dataList[_startIndex + i].type;
                    newData.deleteCount = _len;
                    newData.percent = per;
                    delDataList.Add(newData);

                    Main.scene.fightPVE.buff.AddDelGemCount(newData.type, 1, Main.scene.fightPVE.player.GetCurrentPlayer());

                    // Only five-gem runs pass positions on, and SaveDeleteFiveInfo keeps only
                    // index 2.
                    if (_len == 5)
                    {
                        SaveDeleteFiveInfo(_dataList[_startIndex + i].col, _dataList[_startIndex + i].row, i);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Keeps the middle cell of a five-gem run; for example, cols 1 to 5 in row 3 store col 3, row
    /// 3. A cell already in the list is not added twice.
    /// </summary>
    private void SaveDeleteFiveInfo(int _col, int _row, int _index)
    {
        if (_index == 2)
        {
            for (int i = 0; i < createAllDataList.Count; i++)
            {
                if (createAllDataList[i].col == _col)
                {
                    if (createAllDataList[i].row == _row)
                    {
                        return;
                    }
                }
            }

            PVEDef.DeleteGemData data = new PVEDef.DeleteGemData();
            data.col = _col;
            data.row = _row;
            createAllDataList.Add(data);
        }
    }

    /// <summary>
    /// Adds a single-gem deletion with count 1 and percent 100 unless its cell is already listed.
    /// Unlike SaveDeleteInfo, it changes neither delMax nor the data controller's delete count.
    /// </summary>
    public void SaveDeleteOneInfo(PVEDef.GemSimpleData _data)
    {
        if (!IsInDeleteDataList(_data.col, _data.row))
        {
            PVEDef.DeleteGemData tmpData = new PVEDef.DeleteGemData();
            tmpData.col = _data.col;
            tmpData.row = _data.row;
            tmpData.ID = _data.ID;
            tmpData.type = _data.type;
            tmpData.deleteCount = 1;
            tmpData.percent = 100;
            delDataList.Add(tmpData);

            Main.scene.fightPVE.buff.AddDelGemCount(tmpData.type, 1, Main.scene.fightPVE.player.GetCurrentPlayer());
        }
    }

    /// <summary>
    /// Runs the same board scan as Delete but returns the result instead of calling the controller.
    /// The scan still saves runs, so it also fills delDataList, raises delMax and updates the
    /// delete and buff counts.
    /// </summary>
    public bool IsHaveDel()
    {
        List<PVEDef.GemSimpleData> list = Main.scene.fightPVE.gem.GetGemSimpleDataList();
        List<PVEDef.GemSimpleData> tmpList = new List<PVEDef.GemSimpleData>();

        if (list != null)
        {
            for (int i = 0; i < PVEDef.COL; i++)
            {
                tmpList.Clear();
                for (int j = 0; j < list.Count; j++)
                {
                    if (list[j].col == i)
                    {
                        tmpList.Add(list[j]);
                    }
                }
                CheckCol(tmpList);
            }

            for (int i = 0; i < PVEDef.ROW; i++)
            {
                tmpList.Clear();
                for (int j = 0; j < list.Count; j++)
                {
                    if (list[j].row == i)
                    {
                        tmpList.Add(list[j]);
                    }
                }
                CheckRow(tmpList);
            }
        }

        if (delDataList.Count > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Checks one line for any run without recording anything. The list must already be ordered
    /// along the line, since only consecutive entries are compared.
    /// </summary>
    public bool IsHaveDel(List<PVEDef.GemSimpleData> _dataList)
    {
        int num = Main.scene.fightPVE.data.GetGemGroupData().destroy;
        for (int i = 0; i < _dataList.Count; i++)
        {
            List<int> tmpList = new List<int>();
            tmpList = GetTypeList(_dataList, i, 5);
            if (tmpList.Count == 5 && Main.config.gem.CheckDeleteData(num, tmpList))
            {
                return true;
            }
            tmpList = GetTypeList(_dataList, i, 4);
            if (tmpList.Count == 4 && Main.config.gem.CheckDeleteData(num, tmpList))
            {
                return true;
            }
            tmpList = GetTypeList(_dataList, i, 3);
            if (tmpList.Count == 3 && Main.config.gem.CheckDeleteData(num, tmpList))
            {
                return true;
            }
        }

        return false;
    }

    public int GetSerialDelCount()
    {
        return serialDelCount;
    }

    public void SerialDelete()
    {
        serialDelCount++;
    }

    public void Clear()
    {
        ClearDeleteData();
        delMax = 0;
        serialDelCount = 0;
    }

    public void ClearDeleteData()
    {
        delDataList.Clear();
        createAllDataList.Clear();
    }

    /// <summary>
    /// Returns the live list, so the caller sees later saves and clears.
    /// </summary>
    public List<PVEDef.DeleteGemData> GetDeleteDataList()
    {
        return delDataList;
    }

    public List<PVEDef.DeleteGemData> GetCreateAllDataList()
    {
        return createAllDataList;
    }

    /// <summary>
    /// True once a run of at least PVEDef.AGAIN gems has been saved since the last Clear.
    /// </summary>
    public bool IsAgainAction()
    {
        if (delMax >= PVEDef.AGAIN)
        {
            return true;
        }

        return false;
    }

    public int GetDeleteMax()
    {
        return delMax;
    }

    /// <summary>
    /// Linear search by cell only; ID and type are ignored.
    /// </summary>
    public bool IsInDeleteDataList(int _col, int _row)
    {
        for (int i = 0; i < delDataList.Count; i++)
        {
            if (delDataList[i].col == _col)
            {
                if (delDataList[i].row == _row)
                {
                    return true;
                }
            }
        }

        return false;
    }
}
