/*
 * Models one buff on one fighter. The constructor reads the buff's config row and its casting
 * records, pairs the owner with the opposing side, and builds four helpers that share those two
 * controllers. The round list runs once through FightBuffCheckRound to fix the duration, and then
 * Start fires trigger time 12. Trigger takes a time type and a controller, and passes each casting
 * record that the trigger accepts and whose condition holds on to FightBuffCasting. Skip advances
 * the elapsed count that IsDel compares with the duration, and Destroy applies the stored stat
 * data through End.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;

/// <summary>
/// Buff基类.
/// </summary>
public class FightBuffBase
{
    protected DefBuff.BuffData data;                            // 配置数据
    protected int round;                                        // 持续回合
    protected int currentRound;                                 // 当前回合
    /// <summary>
    /// 1 : 敌人出现等待用户操作时 自己的回合刚开始
    /// 2 : 自己回合刚开始
    /// 3 : 敌人的回合刚开始
    /// 4 : 敌人受到伤害时
    /// 5 : 自己受到伤害时
    /// 6 : 敌人即将受到伤害前
    /// 7 : 自己即将受到伤害前
    /// 8 : 自己恢复时
    /// 9 : 敌人恢复时
    /// 10 : 自己出手时
    /// 11 : 敌人出手时
    /// 12 : Buff施加时
    /// 13 : 自己获得能量时
    /// 14 : 自己失去能量时
    /// 15 : 敌人获得能量时
    /// 16 : 敌人失去能量时
    /// </summary>
    protected FightBuffTrigger trigger;                         // 触发器
    protected FightBuffCasting casting;                         // 施放器
    protected FightBuffCheckRound checkRound;                   // 持续回合判断器
    protected FightBuffCondition condition;                     // 触发条件
    /// <summary>
    /// Holds one casting record per id in the config row's castingIDList, in that order, and
    /// Trigger walks them in the same order.
    /// </summary>
    protected List<DefBuff.BuffCasting> castingList = new List<DefBuff.BuffCasting>();

    protected DefFight.Controller player = DefFight.Controller.NULL;                      // 拥有Buff主人
    /// <summary>
    /// Set only for PLAYER and NPC owners, each to the other. Any other owner leaves this NULL, and
    /// the four helpers get NULL as their opposing side.
    /// </summary>
    protected DefFight.Controller anotherPlayer = DefFight.Controller.NULL;               // 另外主人
    protected bool isDel;                                       // 是否删除
    protected int state;                                        // 状态

    /// <summary>
    /// Holds the stat data that End adds onto the owner's fight data. SetPlayerBuffData replaces it
    /// whole.
    /// </summary>
    protected DefFight.FightPlayerData playerBuffData = new DefFight.FightPlayerData();    // 玩家Buff数据
    protected bool isCreate = true;

    public FightBuffBase(int _buffID,DefFight.Controller _player)
    {
        Debug.Log("创建Buff : " + _buffID);
        
        if (Main.config != null)
        {
            data = Main.config.buff.GetBuffData(_buffID);
        }

        for (int i = 0; i < data.castingIDList.Count; ++i)
        {
            castingList.Add(Main.config.buff.GetBuffCastingData(data.castingIDList[i]));
        }

        player = _player;
        if (player == DefFight.Controller.NPC)
        {
            anotherPlayer = DefFight.Controller.PLAYER;
        }
        else if (player == DefFight.Controller.PLAYER)
        {
            anotherPlayer = DefFight.Controller.NPC;
        }

        trigger = new FightBuffTrigger(player, anotherPlayer);
        casting = new FightBuffCasting(this, player, anotherPlayer);
        checkRound = new FightBuffCheckRound(player, anotherPlayer);
        condition = new FightBuffCondition(player, anotherPlayer);
        
        // The round list is a sequence of reflected calls. Its SetRound or SetSelectRound entries
        // decide the duration read next, and a list with neither leaves it at 0.
        checkRound.Casting(data.round);
        round = checkRound.GetRound();
       
        // Start is virtual and is called from this constructor, so a derived override runs before
        // the derived constructor's body. It needs the helpers and castingList built above.
        Start();
    }

    /// <summary>
    /// 销毁Buff.
    /// </summary>
    public virtual void Destroy()
    {
        End();
    }

    /// <summary>
    /// 运行.
    /// </summary>
    /// <param name="_time">时间</param>
    public virtual void Run(float _time)
    {

    }

    /// <summary>
    /// 是否删除.
    /// </summary>
    public virtual bool IsDel()
    {
        // A duration of 99999 or more, or a buff flagged 0 for dispel, is never reported as
        // deleted, even after DelBuff has run.
        if ((round >= 99999) || (data.isCanDispel == 0))
        {
            return false;
        }
        if (!isDel)
        {
            if (round == 0)
            {
                isDel = false;
            }
            // With round 3, three Skip calls give currentRound 3, and the buff is reported deleted
            // from then on because isDel is never cleared.
            if (currentRound >= round)
            {
                isDel = true;
            }
        }
        return isDel;
    }

    /// <summary>
    /// 删除Buff.
    /// </summary>
    public virtual void DelBuff()
    {
        isDel = true;
    }

    /// <summary>
    /// 是否可以驱散.
    /// </summary>
    /// <returns><c>true</c>, if dispel was ised, <c>false</c> otherwise.</returns>
    public virtual bool IsDispel()
    {
        // Only the value 1 counts as dispellable. IsDel and Skip treat only 0 as permanent, so any
        // other value still expires but is not dispellable.
        if (data.isCanDispel == 1) {
            return true;
        }
        return false; 
    }

    /// <summary>
    /// 跳过.
    /// </summary>
    public virtual void Skip()
    {
        // Permanent buffs do not count rounds, so their remaining rounds stay at the full
        // duration.
        if ((round >= 99999) || (data.isCanDispel == 0))
        {
            return;
        }
        currentRound++;
    }

    /// <summary>
    /// 触发.
    /// </summary>
    /// <param name="_timeType">Time type.</param>
    /// <param name="_controller">Controller.</param>
    public void Trigger(int _timeType,DefFight.Controller _controller)
    {
        for(int i=0;i<castingList.Count;++i)
        {
            // Each record is checked on its own. The trigger matches the time type and controller,
            // and then the condition is loaded with this record and the round before IsCondition
            // is read.
            if (trigger.Trigger(_timeType,_controller,castingList[i]))
            {
                condition.Casting(checkRound.GetRound(), castingList[i]);
                if (condition.IsCondition())
                {
                    casting.Casting(checkRound.GetRound(),checkRound.GetSelectNum(), castingList[i], _timeType);
                }
            }
        }
        // The UI refresh runs only while a fight scene exists.
        if (Main.scene.fight != null)
        {
            Main.scene.fight.ui.Update();
        }
    }

    /// <summary>
    /// 开始时调用.
    /// </summary>
    protected virtual void Start()
    {
        Trigger(12, player);
    }

    /// <summary>
    /// 销毁时调用.
    /// </summary>
    protected virtual void End()
    {
        // Unlike Trigger, this reads Main.scene.fight without a check, so End needs an active
        // fight. It adds the buff's stored attack and doubleHit onto the owner's values and writes
        // the result back.
        DefFight.FightPlayerData myFightData = Main.scene.fight.data.GetPlayerData(player);
        myFightData.attack += playerBuffData.attack;
        myFightData.doubleHit += playerBuffData.doubleHit;
        Main.scene.fight.data.SetPlayerData(myFightData);
    }

    /// <summary>
    /// 获取数据.
    /// </summary>
    /// <returns>The data.</returns>
    public DefBuff.BuffData GetData()
    {
        return data;
    }

    /// <summary>
    /// 获取剩余回合.
    /// </summary>
    public int GetLeftRound()
    {
        // With a duration of 3, one Skip leaves 2.
        return round - currentRound;
    }

    /// <summary>
    /// 获取回合.
    /// </summary>
    public int GetRound()
    {
        return round;
    }

    /// <summary>
    /// 获取状态.
    /// </summary>
    public int GetState()
    {
        Debug.Log("round : " + round);
        return state;
    }

    /// <summary>
    /// 设置状态.
    /// </summary>
    public void SetState(int _state)
    {
        state = _state;
    }

    /// <summary>
    /// 获取玩家Buff数据.
    /// </summary>
    public DefFight.FightPlayerData GetPlayerBuffData()
    {
        return playerBuffData;
    }

    /// <summary>
    /// 设置玩家Buff数据.
    /// </summary>
    public void SetPlayerBuffData(DefFight.FightPlayerData _data)
    {
        playerBuffData = _data;
    }
}
