/*
 * Drives gem movement by forwarding Move and StartMove to every gem in the gem list, skipping a
 * null list. IsMoveFinish polls each gem's isMoveFinish flag. Run does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class PVEMove
{
    public PVEMove()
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

    public void Move()
    {
        List<PVEGemItem> gemList = Main.scene.fightPVE.gem.GetGemList();
        if (gemList != null)
        {
            for (int i = 0; i < gemList.Count; i++)
            {
                gemList[i].Move();
            }
        }
    }

    public void StartMove()
    {
        List<PVEGemItem> gemList = Main.scene.fightPVE.gem.GetGemList();
        if (gemList != null)
        {
            for (int i = 0; i < gemList.Count; i++)
            {
                gemList[i].StartMove();
            }
        }
    }

    public bool IsMoveFinish()
    {
        List<PVEGemItem> gemList = Main.scene.fightPVE.gem.GetGemList();
        if (gemList != null)
        {
            for (int i = 0; i < gemList.Count; i++)
            {
                // This returns at the first unfinished gem, and a null or empty list counts as
                // finished.
                if (gemList[i].isMoveFinish == false)
                {
                    return false;
                }
            }
        }
        return true;
    }
}
