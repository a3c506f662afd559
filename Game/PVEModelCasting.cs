/*
 * Holds no state, and its constructor, Init and Destroy do nothing.
 */
using UnityEngine;

public class PVEModelCasting
{
    public PVEModelCasting()
    {
        Init();
    }

    private void Init()
    {
    }

    public void Destroy()
    {
    }
}
