/*
 * Evaluates a list of configured fight conditions by name. Condition clears isCondition, records
 * the acting controller and its opponent, then looks up each entry's functionName as a public
 * method through reflection and invokes it with that entry's integer parameters. Each check method
 * only ever sets isCondition to true and never back to false, so the entries are combined as OR:
 * the result is true when any one of them passes. Callers read the outcome through IsCondition
 * after Condition returns. The checks read shared fight state through Main.scene.fight, namely
 * player deletion counters and hp, the round, newly created gems, the last deletion groups and gem
 * states on the board.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

public class FightModelCondition
{
    /// <summary>
    /// Accumulated result of the checks; only Condition resets it to false.
    /// </summary>
    private bool isCondition;
    private DefFight.Controller player = DefFight.Controller.NULL;
    /// <summary>
    /// Opponent of player; read by Hp.
    /// </summary>
    private DefFight.Controller anotherPlayer = DefFight.Controller.NULL;

    public FightModelCondition()
    {
        Init();
    }

    void Init()
    {

    }

    public void Destroy()
    {

    }

    /// <summary>
    /// Returns the outcome of the most recent Condition call, or false before any call.
    /// </summary>
    public bool IsCondition()
    {
        return isCondition;
    }

    /// <summary>
    /// functionName：函数名是否正确
    /// </summary>
    public void Condition(List<DefFightModel.FightModeCastingData> _dataList, DefFight.Controller _controller)
    {
        isCondition = false;
        player = _controller;
        // Only NPC and PLAYER map to an opponent; any other controller leaves anotherPlayer as it
        // was after the previous call.
        if (player == DefFight.Controller.NPC)
        {
            anotherPlayer = DefFight.Controller.PLAYER;
        }
        else if (player == DefFight.Controller.PLAYER)
        {
            anotherPlayer = DefFight.Controller.NPC;
        }

        for (int i = 0; i < _dataList.Count; i++)
        {
            // Names are matched exactly and case-sensitively against public methods, so an unknown
            // name is skipped and adds nothing to the result.
            MethodInfo mf = GetType().GetMethod(_dataList[i].functionName);
            if (mf != null)
            {
                System.Object[] parameters = new System.Object[] { _dataList[i].praList };
                mf.Invoke(this, parameters);
            }
        }

    }

    //消除宝石
    public void DelGem(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 2)
        {
            // Element 0 picks the counter of the acting side: 0 red, 1 blue, 2 yellow, 3 green, 9
            // purple; any other value never passes. With [1,5] the check passes when delBlue is 5
            // or more.
            int gemForm = _praList[0];
            int gemCount = _praList[1];
             DefFight.FightPlayerData data =  Main.scene.fight.data.GetPlayerData(player);

             if (gemForm == 0 && data.delRed >= gemCount)
             {
                 isCondition = true;
             }
             else if (gemForm == 1 && data.delBlue >= gemCount)
             {
                 isCondition = true;
             }
             else if (gemForm == 2 && data.delYellow >= gemCount)
             {
                 isCondition = true;
             }
             else if (gemForm == 3 && data.delGreen >= gemCount)
             {
                 isCondition = true;
             }
             else if (gemForm == 9 && data.delPurple >= gemCount)
             {
                 isCondition = true;
             }
        }
    }

    //第几回合
    public void Round(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 1)
        {
            int round = Main.scene.fight.controller.GetRound();
            // Passes once the current round reaches the given value, so [3] is true from round 3
            // onward.
            if (round >= _praList[0])
            {
                isCondition = true;
            }
        }
    }

    //血量百分比
    public void Hp(List<int> _praList)
    {
        // Only evaluated when the acting controller is PLAYER, and it reads the opponent's hp, not
        // the acting side's.
        if (_praList != null && _praList.Count >= 1 && player == DefFight.Controller.PLAYER)
        {
            DefFight.FightPlayerData data = Main.scene.fight.data.GetPlayerData(anotherPlayer);
            // The casts make this float division so the ratio is not truncated to 0; hp 300 of
            // totalHp 1000 gives 0.3, which passes for a parameter of 30 or more.
            float per = ((float)data.hp / (float)data.totalHp);
            if (per <= ((float)_praList[0] / 100f))
            {
                isCondition = true;
            }
        }
    }

    //是否出现XX宝石(可以同时多个，只要其中有满足的，则满足条件)
    public void AddGem(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 1)
        {
            // Only element 0 is compared with the type of each newly created gem, and the scan
            // stops at the first match.
            int gemForm = _praList[0];
            List<FightGemObj> newGemList = Main.scene.fight.gem.GetNewGemList();
            for (int i = 0; i < newGemList.Count; i++)
            {
                if (newGemList[i].type == gemForm)
                {
                    isCondition = true;
                    break;
                }
            }
        }
    }

    //判断是否消除三个宝石XX
    public void DelThree(List<int> _praList)
    {
        // With a type parameter, only a deletion group of exactly 3 gems of that type passes; with
        // a null or empty list any group of exactly 3 passes. Groups of 4 or 5 do not count here.
        List<DefFight.GemDeleteData> delList =  Main.scene.fight.deleteNew.GetDeleteData();
        if (_praList != null && _praList.Count >= 1)
        {
            int gemForm = _praList[0];
            for (int i = 0; i < delList.Count; i++)
            {
                if (delList[i].count == 3)
                {
                    DefFight.GemDeleteData del = delList[i];
                    if (del.gemData.type == gemForm)
                    {
                        isCondition = true;
                        break;
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < delList.Count; i++)
            {
                if (delList[i].count == 3)
                {
                    isCondition = true;
                    break;
                }
            }
        }
    }

    //判断是否消除四个宝石XX
    public void DelFore(List<int> _praList)
    {
        // Same rule as DelThree, but for groups of exactly 4 gems.
        List<DefFight.GemDeleteData> delList = Main.scene.fight.deleteNew.GetDeleteData();
        if (_praList != null && _praList.Count >= 1)
        {
            int gemForm = _praList[0];
            for (int i = 0; i < delList.Count; i++)
            {
                if (delList[i].count == 4)
                {
                    DefFight.GemDeleteData del = delList[i];
                    if (del.gemData.type == gemForm)
                    {
                        isCondition = true;
                        break;
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < delList.Count; i++)
            {
                if (delList[i].count == 4)
                {
                    isCondition = true;
                    break;
                }
            }
        }
    }

    //判断是否消除五个宝石XX
    public void DelFive(List<int> _praList)
    {
        // Same rule as DelThree, but for groups of exactly 5 gems.
        List<DefFight.GemDeleteData> delList = Main.scene.fight.deleteNew.GetDeleteData();
        if (_praList != null && _praList.Count >= 1)
        {
            int gemForm = _praList[0];
            for (int i = 0; i < delList.Count; i++)
            {
                if (delList[i].count == 5)
                {
                    DefFight.GemDeleteData del = delList[i];
                    if (del.gemData.type == gemForm)
                    {
                        isCondition = true;
                        break;
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < delList.Count; i++)
            {
                if (delList[i].count == 5)
                {
                    isCondition = true;
                    break;
                }
            }
        }
    }

    //场上同时满足某些宝石状态的值分别大于指定的值
    public void GemStatesCountAll(List<int> _praList)
    {
        // Element 0 is the threshold and every later element is a state; it passes only when each
        // listed state has more gems than the threshold. With [2,1,3], 3 gems in state 1 and 4 in
        // state 3 pass, but exactly 2 in state 1 fails. With no states listed, isOk stays true and
        // the check passes.
        int count = _praList[0];
        List<int> _stateList = new List<int>();

        for (int i = 1; i < _praList.Count; i++)
        {
            _stateList.Add(_praList[i]);
        }

        List<int> _countByState = new List<int>();
        List<FightGemObj> gemList = Main.scene.fight.gem.GetGemList();
        for (int i = 0; i < _stateList.Count; i++)
        {
            int stateCount = 0;
            for (int j = 0; j < gemList.Count; j++)
            {
                if (gemList[j].state == _stateList[i])
                {
                    stateCount++;
                }
            }
            _countByState.Add(stateCount);
        }

        bool isOk = true;
        for (int i = 0; i < _countByState.Count; i++)
        {
            // Equal to the threshold is not enough; each count must be strictly greater.
            if (_countByState[i] <= count)
            {
                isOk = false;
            }
        }
        if (isOk)
        {
            isCondition = true;
        }
    }

    //场上所有满足某些宝石状态的值的总和大于指定的值
    public void GemStatesCountSum(List<int> _praList)
    {
        // Element 0 is the threshold and later elements are states whose gem counts are added; a
        // state listed twice is counted twice. With [5,1,2], 3 gems in state 1 plus 3 in state 2
        // give 6, which passes.
        int count = _praList[0];
        List<int> _stateList = new List<int>();

        for (int i = 1; i < _praList.Count; i++)
        {
            _stateList.Add(_praList[i]);
        }

        int allCountByState = 0;
        List<FightGemObj> gemList = Main.scene.fight.gem.GetGemList();
        for (int i = 0; i < _stateList.Count; i++)
        {
            for (int j = 0; j < gemList.Count; j++)
            {
                if (gemList[j].state == _stateList[i])
                {
                    allCountByState++;
                }
            }
        }
        if(allCountByState > count)
        {
            isCondition = true;
        }
    }
}
