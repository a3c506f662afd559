/*
 * Applies a list of configured fight effects by name. Casting looks up each entry's functionName
 * as a public method of this class through reflection and invokes it with that entry's integer
 * parameter list. Each effect method reads its arguments by position from that list and acts on
 * shared fight state reached through Main.scene.fight, such as the gem board, the gem creator, the
 * round controller and the delete tracker. Casting stores the acting controller and its opponent
 * in fields before the loop, so effects that depend on the acting side, such as CheckHit, rely on
 * being invoked through Casting.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class FightModelCasting
{
    bool isCondition;
    /// <summary>
    /// Side whose effects are being applied; set by Casting and read by CheckHit, and it stays NULL
    /// until the first Casting call.
    /// </summary>
    DefFight.Controller player = DefFight.Controller.NULL;
    /// <summary>
    /// Opponent of player, derived in Casting from the acting controller.
    /// </summary>
    DefFight.Controller anotherPlayer = DefFight.Controller.NULL;
    /// <summary>
    /// Holds the gem list from the most recent DelAllGemByType lookup and is replaced on each call.
    /// </summary>
    List<DefGem.SimpleGemData> delDataList = new List<DefGem.SimpleGemData>();

    public FightModelCasting()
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
    /// functionName：函数名是否正确
    /// </summary>
    public void Casting(List<DefFightModel.FightModeCastingData> _dataList, DefFight.Controller _controller)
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
            // Type.GetMethod(string) matches public methods by exact, case-sensitive name, so a
            // misspelled functionName returns null and that entry is skipped without any message.
            MethodInfo mf = GetType().GetMethod(_dataList[i].functionName);
            if (mf != null)
            {
                // Every effect method takes a single List<int>, and the whole praList is passed as
                // that one argument; entries run in list order, so later effects see the board
                // changes made by earlier ones.
                System.Object[] parameters = new System.Object[] { _dataList[i].praList };
                mf.Invoke(this, parameters);
            }
        }
    }

    //增加BUFF
    public void AddBuff(List<int> _praList)
    {
        // Element 0 selects the target and element 1 is the buff ID; a null list or one with fewer
        // than two values does nothing.
        if (_praList != null && _praList.Count >= 2)
        {
            int targetID = _praList[0];
            int buffID = _praList[1];

            if (targetID == 0)
            {//NULL

            }
            else if (targetID == 1)
            {//宝石全体
                if (player == DefFight.Controller.NPC)
                {

                }
                else if (player == DefFight.Controller.PLAYER)
                {

                }
            }
            else if (targetID == 2)
            {//下落区域全体
                if (player == DefFight.Controller.NPC)
                {

                }
                else if (player == DefFight.Controller.PLAYER)
                {

                }
            }
            else if (targetID == 3)
            {//_player 自己

            }
            else if (targetID == 4)
            {//_player 对手

            }
        }
    }

    //删除指定类型的所有的宝石
    public void DelAllGemByType(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 1)
        {
            // Element 0 is the gem type; the matching gems are stored in delDataList and passed to
            // DeleteAndCreate with true only when the lookup returns a list.
            delDataList = Main.scene.fight.gem.GetGemListDataType(_praList[0]);
            if (delDataList != null)
            {
                Main.scene.fight.gem.DeleteAndCreate(delDataList, true);
            }
        }
    }

    //重置回初始状态
    public void Reset(List<int> _praList)
    {
        // Ignores its parameters and restarts through the controller.
        Main.scene.fight.controller.ReStart();
    }

    //生成时，根据不同的概率分布，出现不同的宝石
    public void ChangeGemDrop(List<int> _praList)
    {
    }

    //减少回合数
    public void MinusRound(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 1)
        {
            int round = _praList[0];
            // The round count is passed unchanged to the controller, and the UI is refreshed
            // afterwards so the shown round matches.
            Main.scene.fight.controller.MinusRound(round);
            Main.scene.fight.ui.Update();
        }
    }

    //移动之后统计消除结果
    public void Goon(List<int> _praList)
    {
        // Ignores its parameters and calls SetDelMax on the delete tracker.
        Main.scene.fight.deleteNew.SetDelMax();
    }

    //判断是否连击
    public void CheckHit(List<int> _praList)
    {
        DefFight.FightPlayerData fightData = Main.scene.fight.data.GetPlayerData(player);
        // Uses the data of the side stored by Casting; doubleHit is multiplied by 100 before being
        // passed with 100, so a doubleHit of 0.25 is passed as 25.
        if (Main.monoTool.IsProbability(fightData.doubleHit*100f, 100))
        {
            Debug.Log(fightData.playerName + "   " + fightData.doubleHit);
            Main.scene.fight.deleteNew.SetDelMax();
        }
    }

    //生产特定的宝石,参数1=宝石ID  参数2=宝石数量
    public void CreateGem(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 2)
        {
            int gemID = _praList[0];
            int count = _praList[1];
            // Queues gemID once per gem, so a count of 3 makes three AddCreateID calls and a count
            // of 0 or less queues nothing.
            for (int i = 0; i < count; i++)
            {
                Main.scene.fight.create.AddCreateID(gemID);
            }
        }
    }

    //将场上随机<参数1>个宝石的类型更改为<参数2>
    public void ChangeGem(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 2)
        {
            int gemCount = _praList[0];
            int gemType = _praList[1];

            List<DefGem.SimpleGemData> gemList = Main.scene.fight.gem.GetGemDateList();
            List<DefGem.SimpleGemData> changeList = new List<DefGem.SimpleGemData>();
            if (gemList != null)
            {
                for (int i = 0; i < gemCount; i++)
                {
                    // Integer Random.Range excludes its upper bound, and removing each pick from
                    // gemList keeps the picks distinct; with 10 gems and gemCount 3 the draws come
                    // from 0 to 9, then 0 to 8, then 0 to 7.
                    int index = UnityEngine.Random.Range(0, gemList.Count);
                    changeList.Add(gemList[index]);
                    gemList.RemoveAt(index);
                }
                Main.scene.fight.gem.ChangeType(changeList, gemType);
            }
        }
    }

    //将场上随机<参数1>个宝石的状态更改为<参数2>
    public void ChangeStateOfTheSameType(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 2)
        {
            int gemCount = _praList[0];
            int gemState = _praList[1];

            List<DefGem.SimpleGemData> gemList = Main.scene.fight.gem.GetGemDateList();
            List<DefGem.SimpleGemData> changeList = new List<DefGem.SimpleGemData>();
            if (gemList != null)
            {
                for (int i = 0; i < gemCount; i++)
                {
                    // Uses the same distinct random picking as ChangeGem, but sets the state of
                    // the chosen gems instead of their type.
                    int index = UnityEngine.Random.Range(0, gemList.Count);
                    changeList.Add(gemList[index]);
                    gemList.RemoveAt(index);
                }
                Main.scene.fight.gem.ChangeState(changeList, gemState);
            }
        }
    }

    //将场上所有状态为<参数1>的宝石,更改为<参数2>
    public void ChangeStateAToStateBOfTheSameType(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 2)
        {
            int gemState_A = _praList[0];
            int gemState_B = _praList[1];

            List<DefGem.SimpleGemData> gemList = Main.scene.fight.gem.GetGemDateList();
            List<DefGem.SimpleGemData> changeList = new List<DefGem.SimpleGemData>();
            if (gemList != null)
            {
                // The loop runs backward so that RemoveAt does not shift the indices still to be
                // visited; every gem whose state equals A is collected and then set to state B in
                // one ChangeState call.
                for (int i = gemList.Count-1; i >= 0; i--)
                {
                    if (gemList[i].state == gemState_A)
                    {
                        changeList.Add(gemList[i]);
                        gemList.RemoveAt(i);
                    }
                }
                Main.scene.fight.gem.ChangeState(changeList, gemState_B);
            }
        }
    }

    //替换游戏状态为END
    public void ChangeGameStateToEnd(List<int> _praList)
    {
    }
}
