/*
 * Applies a buff's effects. Casting receives one casting record, and for each of its entries it
 * looks up a public method of this class by the entry's function name and invokes it with the
 * entry's integer parameters. Names with no matching method are skipped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;

/// <summary>
/// 施放器 根据Buff给出效果.
/// </summary>
public class FightBuffCasting
{
    private FightBuffBase buff;
    private int round;                 // 施放时回合数
    private int selectNum;                 // 选择数
    private int time;

    private DefFight.Controller myController;          // 我
    private DefFight.Controller anotherController;    // 另外玩家

    public FightBuffCasting(FightBuffBase _buff, DefFight.Controller _myController, DefFight.Controller _anotherController)
    {
        buff = _buff;
        myController = _myController;
        anotherController = _anotherController;
        Init();
    }

    /// <summary>
    /// 初始化.
    /// </summary>
    private void Init()
    {
    }

    /// <summary>
    /// 销毁.
    /// </summary>
    public void Destroy()
    {
    }

    /// <summary>
    /// 施放.
    /// </summary>
    /// <param name="_castingData">Casting data.</param>
    public void Casting(int _round,int _selectNum, DefBuff.BuffCasting _castingData,int _item)
    {
        // The time type, round and selection count are stored before the loop, so every reflected
        // call for this record reads the same values in list order.
        time = _item;
        round = _round;
        selectNum = _selectNum;
        for (int i = 0;i < _castingData.castingList.Count;++i)
        {
            MethodInfo m = GetType().GetMethod(_castingData.castingList[i].function);
            if (m != null)
            {
                object[] objs = new object[] { _castingData.castingList[i].parList };
                m.Invoke(this, objs);
            }
        }
    }
}
