/*
 * Constructor runs an empty Init; Destroy and Run(float) have empty bodies, so instances hold no
 * state.
 */
using UnityEngine;

public class FightBirthPoint
{
    // 构造函数
    public FightBirthPoint()
    {
        Init();
    }
    //初始化
    void Init()
    {

    }

    //销毁
    public void Destroy()
    {

    }

    public void Run(float _time)
    {
    }
}
