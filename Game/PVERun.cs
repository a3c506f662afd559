/*
 * Holds one flag for whether the fight is running. It starts true, Pause clears it, Continue sets
 * it again and IsRun reports it; Run does nothing.
 */
using UnityEngine;

public class PVERun {

    //战斗流程
    //======================================================
    private bool isRun;
    //======================================================

    //对外接口******************************************************

    //构造&析构
    public PVERun() {
        Init();
    }
    private void Init() {
        isRun = true;
    }
    public void Destroy() {
    }
    public void Run(float _time) {}

    //对外## 暂停 继续 战斗
    public void Pause() {
        isRun = false;
    }
    public void Continue() {
        isRun = true;
    }
    public bool IsRun() {
        return isRun;
    }

    //对外接口******************************************************
}
