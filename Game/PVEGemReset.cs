/*
 * Shuffles the PVE board by dealing the gems' current grid slots back out to them at random. It
 * reshuffles while the delete component still reports something to delete, then tells the
 * controller the reset is finished. It also keeps a reset count that callers add to, read and
 * clear.
 */
using System.Collections.Generic;
using UnityEngine;

public class PVEGemReset
{
    private int resetCount;

    public PVEGemReset()
    {
        Init();
    }

    private void Init()
    {
    }

    public void Destroy()
    {
    }

    //洗牌
    public void Reset()
    {
        List<PVEGemItem> gemList = Main.scene.fightPVE.gem.GetGemList();
        if (gemList != null)
        {
            // Record every slot first, with its position taken from the grid cell, so that moving
            // gems in the next loop cannot lose a slot.
            List<PosInfo> posInfoList = new List<PosInfo>();
            for (int i = 0; i < gemList.Count; i++)
            {
                PVEGridItem grid = Main.scene.fightPVE.grid.GetGrid(gemList[i].col, gemList[i].row);
                PosInfo posInfo;
                posInfo.x = grid.transform.localPosition.x;
                posInfo.y = grid.transform.localPosition.y;
                posInfo.col = gemList[i].col;
                posInfo.row = gemList[i].row;
                posInfoList.Add(posInfo);
            }
            for (int i = 0; i < gemList.Count; i++)
            {
                // The int Random.Range excludes its maximum, so with 3 slots left the index is 0,
                // 1 or 2. Removing the pick afterwards gives each gem a distinct slot.
                int length = Random.Range(0, posInfoList.Count);
                gemList[i].col = posInfoList[length].col;
                gemList[i].row = posInfoList[length].row;
                // Only x and y come from the cell, so the gem keeps its own z.
                Vector3 neoVector = gemList[i].transform.localPosition;
                neoVector.x = posInfoList[length].x;
                neoVector.y = posInfoList[length].y;
                gemList[i].transform.localPosition = neoVector;
                posInfoList.RemoveAt(length);
            }

            bool isHaveDel = Main.scene.fightPVE.delete.IsHaveDel();

            // The result is read before clearing, so the next pass starts from empty delete state.
            Main.scene.fightPVE.delete.Clear();

            if (isHaveDel == true)
            {
                // This repeats until a shuffle leaves nothing to delete, and only then is the
                // controller told.
                Reset();
            }
            else
            {
                Main.scene.fightPVE.controller.ResetFinish();
            }
        }
        else
        {
            Main.scene.fightPVE.controller.ResetFinish();
        }
    }

    public void AddResetCount()
    {
        resetCount++;
    }

    public int GetResetCount()
    {
        return resetCount;
    }

    public void Clear()
    {
        resetCount = 0;
    }

    private struct PosInfo
    {
        public float x;
        public float y;
        public int col;
        public int row;
    }
}
