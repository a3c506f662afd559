/*
 * Static helpers for an AI that inspects an 8 by 8 gem board, held as a flat list of gem records
 * located by their col and row fields. GetGemIndexByPos and GetGemByPos find a gem at a cell,
 * GetMapGem steps one cell in a direction and keeps only enabled gems, and GetMapGemList and
 * IsNeiborGemTypeSame build on that stepping to read lines of neighbours. The type checks treat
 * type 8 as matching any type. Most list getters read the live board from Main.scene.fightPVE.gem
 * on each call rather than taking a list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using VALBEZA;

public static class PVEAiTools
{
    /// <summary>
    /// True when both horizontal neighbours, or else both vertical neighbours, are enabled, share a
    /// type under the type-8 rule and are all in the IsGemColor set; the centre gem's own type is
    /// never compared. For example, left type 2 and right type 8 pass, while a missing left
    /// neighbour skips straight to the vertical pair.
    /// </summary>
    public static bool IsNeiborGemTypeSame(List<PVEDef.GemSimpleData> gemList, PVEDef.GemSimpleData gem)
    {
        int indexLeft = GetMapGem(gemList, gem, PVEMoveGemAi.MoveDirection.LEFT);
        if (indexLeft != -1)
        {
            int indexRight = GetMapGem(gemList, gem, PVEMoveGemAi.MoveDirection.RIGHT);
            if (indexRight != -1)
            {
                List<PVEDef.GemSimpleData> lstData = new List<PVEDef.GemSimpleData>();
                lstData.Add(gemList[indexLeft]);
                lstData.Add(gemList[indexRight]);
                if (IsGemTypeSame(lstData) && IsAllColorGem(lstData))
                    return true;
            }
        }

        int indexUp = GetMapGem(gemList, gem, PVEMoveGemAi.MoveDirection.UP);
        if (indexUp != -1)
        {
            int indexDown = GetMapGem(gemList, gem, PVEMoveGemAi.MoveDirection.DOWN);
            if (indexDown != -1)
            {
                List<PVEDef.GemSimpleData> lstData = new List<PVEDef.GemSimpleData>();
                lstData.Add(gemList[indexUp]);
                lstData.Add(gemList[indexDown]);
                if (IsGemTypeSame(lstData) && IsAllColorGem(lstData))
                    return true;
            }
        }

        return false;
    }

    //牌类型标识
    public static bool IsGemColor(int gemType)
    {
        // Only these six type values count as colour gems; every other value returns false.
        if (gemType == 1 ||
            gemType == 9 ||
            gemType == 0 ||
            gemType == 2 ||
            gemType == 3 ||
            gemType == 8)
        {
            return true;
        }
        return false;
    }

    
    /// <summary>
    /// Picks the first type that is not 8 as the reference, then accepts each gem that either
    /// matches it or is 8. Trace: [8, 3, 8] gives reference 3 and returns true, [8, 8] keeps
    /// reference 8 and returns true early, [3, 8, 4] fails on 4, and an empty list returns false.
    /// </summary>
    public static bool IsGemTypeSame(List<PVEDef.GemSimpleData> gemList)
    {
        if (gemList.Count == 0)
            return false;

        int type = gemList[0].type;
        for (int i = 0; i < gemList.Count; i++)
        {
            if (gemList[i].type != 8)
            {
                type = gemList[i].type;
                break;
            }
        }

        if (type == 8)
            return true;
        
        for(int i = 0; i < gemList.Count; i++)
        {
            if (gemList[i].type != type)
            {
                if (gemList[i].type != 8)
                    return false;
            }
        } 
        return true;
    }

    /// <summary>
    /// Linear scan that stops at the first gem whose type equals gemtype; an empty list gives
    /// false.
    /// </summary>
    public static bool IsContainGem(List<PVEDef.GemSimpleData> gemList, int gemtype)
    {
        for (int i = 0; i < gemList.Count; i++)
        {
            if (gemList[i].type == gemtype)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// An empty list returns true, because no element can fail the IsGemColor test.
    /// </summary>
    public static bool IsAllColorGem(List<PVEDef.GemSimpleData> gemList)
    {
        for (int i = 0; i < gemList.Count; i++)
        {
            if (IsGemColor(gemList[i].type) == false)
                return false;
        }
        return true;
    }

    /// <summary>
    /// A gem is usable only when its ID is not -1 and its state is exactly PVEEnum.Gem.Move.
    /// </summary>
    public static bool IsGemEnable(PVEDef.GemSimpleData gemData)
    {
        if (gemData.ID == -1 || gemData.state != PVEEnum.Gem.Move)
            return false;
        
        return true;
    }

    /// <summary>
    /// Walks up to getCount steps from gem in dir, each step starting from the last gem found, and
    /// collects what it finds in order. If a step fails, the start gem stays the same, so later
    /// steps repeat the same failing lookup and the list comes back shorter. Example: a gem at col
    /// 6 going RIGHT with getCount 2 yields only the col 7 gem, since col 8 is off the board.
    /// </summary>
    public static List<PVEDef.GemSimpleData> GetMapGemList(List<PVEDef.GemSimpleData> gemList, PVEDef.GemSimpleData gem,
        PVEMoveGemAi.MoveDirection dir, int getCount = 2)
    {
        List<PVEDef.GemSimpleData> lstRet = new List<PVEDef.GemSimpleData>();
        PVEDef.GemSimpleData gemData = gem;
        
        for (int i = 0; i < getCount; i++)
        {

            int index = GetMapGem(gemList, gemData, dir);
           
            if (index != -1)
            {
                lstRet.Add(gemList[index]);
                gemData = gemList[index];
            }
        }

        return lstRet;
    }


    /// <summary>
    /// Up adds 1 to row and down subtracts 1, so row 0 is the bottom. NONE maps to (-1, -1), which
    /// the bounds check rejects, so it always yields -1. Any other value leaves the gem's own cell
    /// as the target.
    /// </summary>
    public static int GetMapGem(List<PVEDef.GemSimpleData> gemList, PVEDef.GemSimpleData gem, PVEMoveGemAi.MoveDirection dir)
    {
        Vector2 vec2Pos = new Vector2(gem.col, gem.row);
        switch (dir)
        {
            case PVEMoveGemAi.MoveDirection.UP:
                {
                    vec2Pos = new Vector2(vec2Pos.x, vec2Pos.y + 1);
                    break;
                }
            case PVEMoveGemAi.MoveDirection.DOWN:
                {
                    vec2Pos = new Vector2(vec2Pos.x, vec2Pos.y - 1);
                    break;
                }
            case PVEMoveGemAi.MoveDirection.LEFT:
                {
                    vec2Pos = new Vector2(vec2Pos.x-1, vec2Pos.y);
                    break;
                }
            case PVEMoveGemAi.MoveDirection.RIGHT:
                {
                    vec2Pos = new Vector2(vec2Pos.x + 1, vec2Pos.y);
                    break;
                }
            case PVEMoveGemAi.MoveDirection.NONE:
                {
                    vec2Pos = -Vector2.one;
                    break;
                }
            default:
                break;
        }
        int index = GetGemIndexByPos(gemList, (int)vec2Pos.x, (int)vec2Pos.y);
        // A cell that is occupied but holds a gem that is not enabled is reported as -1, the same
        // as an empty or off-board cell.
        if (index != -1 && IsGemEnable(gemList[index]))
            return index;
        return -1;
    }

    /// <summary>
    /// Rejects coordinates outside 0 to 7 before scanning, then returns the first index at that
    /// cell whose ID is not -1. State is not checked here; GetMapGem adds that filter.
    /// </summary>
    public static int GetGemIndexByPos(List<PVEDef.GemSimpleData> gemList, int col, int row)
    {
        int index = -1;
        if (col < 0 || col >= 8)
            return index;

        if (row < 0 || row >= 8)
            return index;

        for (int i = 0, max = gemList.Count; i < max; i++)
        {
            if (gemList[i].col.Equals(col))
            {
                if (gemList[i].row.Equals(row))
                {
                    if (gemList[i].ID != -1)
                    {
                        index = i;
                        break;
                    }
                }
            }
        }
        return index;
    }

    /// <summary>
    /// The fallback result is a new record with ID -1, which callers such as GetOrderGemList test
    /// to detect an empty cell. Unlike GetGemIndexByPos, the scan does not stop or check ID, so the
    /// last record found at the cell wins.
    /// </summary>
    public static PVEDef.GemSimpleData GetGemByPos(List<PVEDef.GemSimpleData> gemList, int col, int row)
    {
        PVEDef.GemSimpleData gem = new PVEDef.GemSimpleData();
        gem.ID = -1;

        if (col < 0 || col >= 8)
            return gem;

        if (row < 0 || row >= 8)
            return gem;


        for (int i = 0, max = gemList.Count; i < max; i++)
        {
            if (gemList[i].col.Equals(col))
            {
                if (gemList[i].row.Equals(row))
                {
                    gem = gemList[i];
                }
            }
        }
        return gem;
    }

    /// <summary>
    /// Rebuilds the live board in row-major order: row 0 first, and left to right within each row.
    /// Cells whose lookup returns ID -1 are left out, so the result can hold fewer than 64 gems.
    /// </summary>
    public static List<PVEDef.GemSimpleData> GetOrderGemList()
    {
        List<PVEDef.GemSimpleData> lstSrc = Main.scene.fightPVE.gem.GetGemSimpleDataList();
        List<PVEDef.GemSimpleData> lstOrder = new List<PVEDef.GemSimpleData>();

        for (int row = 0;row < 8; row++)
        {
            for (int col = 0; col < 8; col++)
            {
                PVEDef.GemSimpleData gem = GetGemByPos(lstSrc, col,row);

                if (gem.ID != -1)
                    lstOrder.Add(gem);
            }
        }
        return lstOrder;
    }

    /// <summary>
    /// Logs one line per row from row 7 down to row 0, so the output reads top to bottom as the
    /// board is laid out. Each cell shows the gem type, or "*" when the lookup has ID -1.
    /// </summary>
    public static void DebugBorder(List<PVEDef.GemSimpleData> dataList)
    {
        Debug.Log("=============================================");
        PVEDef.GemSimpleData gem = new PVEDef.GemSimpleData();

        string tmp = string.Empty;
        for (int row = 7; row >= 0; row--)
        {
            for (int col = 0; col < 8; col++)
            {
                gem = GetGemByPos(dataList,col,row);
                if(gem.ID == -1)
                {
                    tmp += "*" + "   ";
                }
                else
                    tmp = tmp + gem.type.ToString() + "   ";
            }
            if (tmp != string.Empty)
            {
                Debug.Log(tmp);
                tmp = string.Empty;
            }
        }
        Debug.Log("=============================================");
    }

    /// <summary>
    /// Filters the live board by exact type. Unlike IsGemTypeSame, type 8 gets no special treatment
    /// here.
    /// </summary>
    public static List<PVEDef.GemSimpleData> GetGemSimpleDataListByType(int type)
    {
        List<PVEDef.GemSimpleData> lst = new List<PVEDef.GemSimpleData>();
        List<PVEDef.GemSimpleData> lstSimple = Main.scene.fightPVE.gem.GetGemSimpleDataList();

        for (int i = 0, max = lstSimple.Count; i < max; i++)
        {
            PVEDef.GemSimpleData gem = lstSimple[i];
            if (gem.type.Equals(type))
            {
                lst.Add(lstSimple[i]);
            }
        }
        return lst;
    }

    /// <summary>
    /// A null type list returns an empty list. The inner break keeps a gem from being added twice
    /// when its type appears more than once in _typeList.
    /// </summary>
    public static List<PVEDef.GemSimpleData> GetGemSimpleDataListByTypeList(List<int>_typeList)
    {
        List<PVEDef.GemSimpleData> lst = new List<PVEDef.GemSimpleData>();
        List<PVEDef.GemSimpleData> lstSimple = Main.scene.fightPVE.gem.GetGemSimpleDataList();
        if(_typeList != null)
        {
            for (int i = 0; i < lstSimple.Count; i++)
            {
                for(int j = 0;j < _typeList.Count; j++)
                {
                    if(lstSimple[i].type == _typeList[j])
                    {
                        lst.Add(lstSimple[i]);
                        break;
                    }
                }
            }
        }

        return lst;
    }

    /// <summary>
    /// Returns every gem within one row and one column, which is a 3 by 3 block that includes the
    /// gem at the centre cell itself. Neither bounds nor ID or state are checked.
    /// </summary>
    public static List<PVEDef.GemSimpleData> GetGemSimpleDataListNear(int _col,int _row)
    {
        List<PVEDef.GemSimpleData> lst = new List<PVEDef.GemSimpleData>();
        List<PVEDef.GemSimpleData> lstSimple = Main.scene.fightPVE.gem.GetGemSimpleDataList();

        for (int i = 0, max = lstSimple.Count; i < max; i++)
        {
            if (Mathf.Abs(lstSimple[i].row - _row) <= 1)
            {
                if (Mathf.Abs(lstSimple[i].col - _col) <= 1)
                {
                    lst.Add(lstSimple[i]);
                }
            }
        }
        return lst;
    }

    /// <summary>
    /// The results are sorted by col so callers get the row from left to right.
    /// </summary>
    public static List<PVEDef.GemSimpleData> GetGemSimpleDataListByRow(int _row)
    {
        List<PVEDef.GemSimpleData> lst = new List<PVEDef.GemSimpleData>();
        List<PVEDef.GemSimpleData> lstSimple = Main.scene.fightPVE.gem.GetGemSimpleDataList();

        for (int i = 0, max = lstSimple.Count; i < max; i++)
        {
            if (lstSimple[i].row == _row)
            {
                lst.Add(lstSimple[i]);
            }
        }

        lst.Sort((PVEDef.GemSimpleData _gem0, PVEDef.GemSimpleData _gem1)=> {
            int _tmp0 = (int)_gem0.col;
            int _tmp1 = (int)_gem1.col;
            return _tmp0.CompareTo(_tmp1);
        });
        return lst;
    }

    /// <summary>
    /// The results are sorted by row, so index 0 is the lowest gem in the column.
    /// </summary>
    public static List<PVEDef.GemSimpleData> GetGemSimpleDataListByCol(int _col)
    {
        List<PVEDef.GemSimpleData> lst = new List<PVEDef.GemSimpleData>();
        List<PVEDef.GemSimpleData> lstSimple = Main.scene.fightPVE.gem.GetGemSimpleDataList();

        for (int i = 0, max = lstSimple.Count; i < max; i++)
        {
            if (lstSimple[i].col == _col)
            {
                lst.Add(lstSimple[i]);
            }
        }

        lst.Sort((PVEDef.GemSimpleData _gem0, PVEDef.GemSimpleData _gem1) => {
            int _tmp0 = (int)_gem0.row;
            int _tmp1 = (int)_gem1.row;
            return _tmp0.CompareTo(_tmp1);
        });

        return lst;
    }

    /// <summary>
    /// The integer overload of Random.Range excludes its maximum, so every cached gem has an equal
    /// chance of being picked.
    /// </summary>
    public static PVEDef.GemSimpleData GetRandomGemByType(int _type)
    {
        List<PVEDef.GemSimpleData> lstCache = new List<PVEDef.GemSimpleData>();
        List<PVEDef.GemSimpleData> lst = Main.scene.fightPVE.gem.GetGemSimpleDataList();
        for (int i = 0; i < lst.Count; i++)
        {
            if(lst[i].type == _type)
            {
                lstCache.Add(lst[i]);
            }
        }

        if(lstCache.Count > 0)
        {
            return lstCache[UnityEngine.Random.Range(0, lstCache.Count)];
        }
        
        // With no match, the caller gets the type's default value, not the ID -1 record that
        // GetGemByPos builds.
        return default(PVEDef.GemSimpleData);
    }
}
