/*
 * Builds the 8 × 8 board of cell objects from the "MapGrid" prefab and gives the rest of the fight
 * code access to them by column and row. InitGrid instantiates and positions each cell, records
 * its col and row, lets it load its own path data, and keeps it in itemList. The lookup and
 * display methods then scan that list linearly and forward each call either to the matching cell
 * or to every cell.
 */
using System.Collections.Generic;
using UnityEngine;


public class PVEGrid
{
    /// <summary>
    /// Local position of the cell at column 0, row 0 inside the grid layer; every other cell is
    /// offset from it.
    /// </summary>
    private const int ITEM_X = -235;
    private const int ITEM_Y = -194;
    /// <summary>
    /// Gap between neighbouring cells, in the same units as the cell size.
    /// </summary>
    private const int ITEM_SPACE = 7;

    private List<PVEGridItem> itemList;             // 格子道具列表

    public PVEGrid()
    {
        itemList = new List<PVEGridItem>();       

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

    public void InitGrid()
    {
        GameObject prefab = Main.netResource.GetPrefab("MapGrid");

        // If the prefab is not found, no cells are created, and every lookup later returns null.
        if (prefab != null)
        {
            int x = ITEM_X;
            int y = ITEM_Y;

            // Size is read once from the prefab, so all cells are laid out with one size;
            // PVEGridItem reports 60 × 60.
            int w = prefab.GetComponent<PVEGridItem>().GetWidth();
            int h = prefab.GetComponent<PVEGridItem>().GetHeight();

            // The outer loop i is the row and moves y up; the inner loop j is the column and moves
            // x right. With 60-unit cells and a gap of 7, each step is 67, so column 7 sits at x =
            // 234 and row 7 at y = 275.
            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    GameObject item = Main.monoTool.InstantiateObj(prefab);
                    item.transform.parent = Main.scene.fightPVE.res.gridLayer;
                    item.transform.localScale = new Vector3(1, 1, 1);

                    item.transform.localPosition = new Vector3(x, y, 0.0f);

                    Main.monoTool.ResetDepth(item, 0);

                    x += w + ITEM_SPACE;

                    // col and row must be set before FindData, because it searches the battle path
                    // data by them.
                    PVEGridItem itemScript = item.GetComponent<PVEGridItem>();
                    itemScript.col = j;
                    itemScript.row = i;
                    itemScript.FindData();

                    // Calling InitGrid again appends another 64 cells, and lookups return the
                    // first match in list order.
                    itemList.Add(itemScript);
                }

                x = ITEM_X;
                y += h + ITEM_SPACE;
            }
        }
    }

    public PVEGridItem GetGrid(int _col, int _row)
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            if(itemList[i].col == _col && itemList[i].row == _row)
            {
                return itemList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Compares against each cell's path data target coordinates rather than the cell's own column
    /// and row, and returns the first such cell or null.
    /// </summary>
    public PVEGridItem GetGridByTargetPos(int _col, int _row)
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            DefChapter.BattlePathData data = itemList[i].GetPathData();

            if(data.targetX == _col && data.targetY == _row)
            {
                return itemList[i];
            }
        }

        return null;
    }

    public int GetGridSpace()
    {
        return ITEM_SPACE;
    }

    public void ShowBg()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].ShowBg();
        }
    }

    public void ShowTypeBg()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].ShowTypeBg();
        }
    }

    /// <summary>
    /// Applies to every cell with that column and row; coordinates that match no cell change
    /// nothing.
    /// </summary>
    public void ShowTypeBg(int _col, int _row)
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i].col == _col && itemList[i].row == _row)
            {
                itemList[i].ShowTypeBg();
            }
        }
    }

    public void HideTypeBg()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].HideTypeBg();
        }
    }

    public void HideTypeBg(int _col, int _row)
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i].col == _col && itemList[i].row == _row)
            {
                itemList[i].HideTypeBg();
            }
        }
    }

    public void ChangeTypeBgColorRed(int _col, int _row)
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i].col == _col && itemList[i].row == _row)
            {
                itemList[i].ChangeTypeBgColorRed();
            }
        }
    }

    public void ChangeTypeBg(int _col, int _row, string _spriteName)
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i].col == _col && itemList[i].row == _row)
            {
                itemList[i].ChangeTypeBg(_spriteName);
            }
        }
    }
}
