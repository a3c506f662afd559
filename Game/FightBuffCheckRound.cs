/*
 * Works out a buff's duration from config. Casting runs a list of entries in order, and each entry
 * names a public method of this class that is called by reflection with its integer parameter
 * list. The SelectNum methods compute a selection count from fight state into selectRound: energy,
 * gem count, hit points, recent round totals, buff counts or a random value. SetRound and
 * SetSelectRound write the duration. Because the entries share these two fields, a SelectNum entry
 * must come before the SetSelectRound that uses it, and FightBuffBase reads both values after the
 * list has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;

/// <summary>
/// 持续回合判断.
/// </summary>
public class FightBuffCheckRound
{
    /// <summary>
    /// Stays 0 unless SetRound or SetSelectRound runs.
    /// </summary>
    private int round;      // 持续回合
    /// <summary>
    /// Holds the last value written by a SelectNum method. It is kept across entries and is reset
    /// only by ClearSelectNum.
    /// </summary>
    private int selectRound;       // 选择持续回合

    private DefFight.Controller myController;          // 我
    private DefFight.Controller anotherController;    // 另外玩家

    /// <summary>
    /// Both controllers are fixed here. The "My" methods read the owner and the "Enemy" methods
    /// read the other side.
    /// </summary>
    public FightBuffCheckRound(DefFight.Controller _myController, DefFight.Controller _anotherController)
    {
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
    /// 获取回合数.
    /// </summary>
    public int GetRound()
    {
        return round;
    }

    /// <summary>
    /// 获取选择数.
    /// </summary>
    public int GetSelectNum()
    {
        return selectRound;
    }

    /// <summary>
    /// 施放.
    /// </summary>
    /// <param name="_round">Casting data.</param>
    public void Casting(List<DefBuff.BuffCastingData> _round)
    {
        for (int i = 0; i < _round.Count; ++i)
        {
            // Type.GetMethod with only a name finds public methods. A name with no match is
            // skipped without error, so a misspelt config entry changes nothing.
            MethodInfo m = GetType().GetMethod(_round[i].function);
            if (m != null)
            {
                // The parameter list is passed as the single argument, so each method reached here
                // takes one List<int>.
                object[] objs = new object[] { _round[i].parList };
                m.Invoke(this, objs);
            }
        }
    }

    /// <summary>
    /// 根据我的第N种魔法计算.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void SelectNumByMyMagic(List<int> _praList)
    {
        // The parameters are the energy type and the divisor. With fewer than two, selectRound
        // keeps its earlier value.
        if ((_praList == null) || (_praList.Count < 2))
        {
            return;
        }
        int type = _praList[0];
        int per = _praList[1];

        DefFight.FightPlayerData fightData = Main.scene.fight.data.GetPlayerData(myController);
        // Types 0, 1, 2, 3 and 9 select red, blue, yellow, green and purple energy, and any other
        // type leaves selectRound unchanged. Integer division truncates, so red energy 10 with a
        // divisor of 3 gives 3. The divisor must not be 0.
        if (type == 0)
        {
            selectRound = fightData.redEnergy / per;
        }
        else if (type == 1)
        {
            selectRound = fightData.blueEnergy / per;
        }
        else if (type == 2)
        {
            selectRound = fightData.yellowEnergy / per;
        }
        else if (type == 3)
        {
            selectRound = fightData.greenEnergy / per;
        }
        else if (type == 9)
        {
            selectRound = fightData.purpleEnergy / per;
        }
    }

    /// <summary>
    /// 根据敌人的第N种魔法计算.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void SelectNumByEnemyMagic(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 2))
        {
            return;
        }
        int type = _praList[0];
        int per = _praList[1];

        // Uses the same type codes and division as SelectNumByMyMagic, but reads the opposing
        // side's energy.
        DefFight.FightPlayerData fightData = Main.scene.fight.data.GetPlayerData(anotherController);
        if (type == 0)
        {
            selectRound = fightData.redEnergy / per;
        }
        else if (type == 1)
        {
            selectRound = fightData.blueEnergy / per;
        }
        else if (type == 2)
        {
            selectRound = fightData.yellowEnergy / per;
        }
        else if (type == 3)
        {
            selectRound = fightData.greenEnergy / per;
        }
        else if (type == 9)
        {
            selectRound = fightData.purpleEnergy / per;
        }
    }

    /// <summary>
    /// 根据宝石个数.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void SelectNumByGem(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 2))
        {
            return;
        }
        int type = _praList[0];
        int per = _praList[1];
        // The gem type goes straight to the board's count, so 14 gems of that type with a divisor
        // of 5 give 2.
        int gemCount = Main.scene.fight.gem.GetGemCount(type);
        selectRound = gemCount / per;
    }

    /// <summary>
    /// 根据我当前血百分比.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void SelectNumByMyCurrentHp(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 1))
        {
            return;
        }
        // The percent becomes a fraction and the product is truncated, so hp 250 with 40 gives
        // 100.
        float per = _praList[0] / 100.0f;

        DefFight.FightPlayerData fightData = Main.scene.fight.data.GetPlayerData(myController);
        selectRound = (int)(fightData.hp * per);
    }

    /// <summary>
    /// 根据敌人当前血比例.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void SelectNumByEnemyCurrentHp(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 1))
        {
            return;
        }
        float per = _praList[0] / 100.0f;

        // Works like the own-side version, but on the opposing side's current hp.
        DefFight.FightPlayerData fightData = Main.scene.fight.data.GetPlayerData(anotherController);
        selectRound = (int)(fightData.hp * per);
    }

    /// <summary>
    /// 根据我总血比例.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void SelectNumByMyTotalHp(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 1))
        {
            return;
        }
        float per = _praList[0] / 100.0f;

        DefFight.FightPlayerData fightData = Main.scene.fight.data.GetPlayerData(myController);
        // Uses the maximum rather than the current hp, so totalHp 300 with 25 gives 75.
        selectRound = (int)(fightData.totalHp * per);
    }

    /// <summary>
    /// 根据敌人总血比例.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void SelectNumByEnemyTotalHp(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 1))
        {
            return;
        }
        float per = _praList[0] / 100.0f;

        DefFight.FightPlayerData fightData = Main.scene.fight.data.GetPlayerData(anotherController);
        // Works like the own-side version, but on the opposing side's maximum hp.
        selectRound = (int)(fightData.totalHp * per);
    }

    /// <summary>
    /// 清除选择的回合数目.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void ClearSelectNum(List<int> _praList)
    {
        // Ignores its parameters. After this, a later SetSelectRound in the same list adds its
        // offset to 0.
        selectRound = 0;
    }

    /// <summary>
    /// 根据我的近N回合总伤害.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void SelectNumByMyDamage(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 1))
        {
            return;
        }
        float per = _praList[0] / 100.0f;

        // Reads the recent round totals from GetRoundData, not the full fight data, and divides
        // the damage by the fraction: damage 60 with 50 gives (int)(60 / 0.5) = 120.
        DefFight.FightPlayerData fightData = Main.scene.fight.data.GetRoundData(myController);
        selectRound = (int)(fightData.damage / per);
    }

    /// <summary>
    /// 根据敌人的近N回合总伤害.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void SelectNumByEnemyDamage(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 1))
        {
            return;
        }
        float per = _praList[0] / 100.0f;

        DefFight.FightPlayerData fightData = Main.scene.fight.data.GetRoundData(anotherController);
        selectRound = (int)(fightData.damage / per);
    }

    /// <summary>
    /// 根据我的近N回合总回复.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void SelectNumByMyRecovery(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 1))
        {
            return;
        }
        float per = _praList[0] / 100.0f;

        // Has the same shape as the damage version, but uses the recovery total.
        DefFight.FightPlayerData fightData = Main.scene.fight.data.GetRoundData(myController);
        selectRound = (int)(fightData.recovery / per);
    }

    /// <summary>
    /// 根据敌人的近N回合总回复.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void SelectNumByEnemyRecovery(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 1))
        {
            return;
        }
        float per = _praList[0] / 100.0f;

        // Uses the opposing side's recent recovery total in the same way.
        DefFight.FightPlayerData fightData = Main.scene.fight.data.GetRoundData(anotherController);
        selectRound = (int)(fightData.recovery / per);
    }

    /// <summary>
    /// 根据我的近N回合总承伤.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void SelectNumByMyBeDamage(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 1))
        {
            return;
        }
        // This reads the owner's recent round data. The condition BeDamageMy reads the
        // owner's own data for the same field.
        float per = _praList[0] / 100.0f;

        DefFight.FightPlayerData fightData = Main.scene.fight.data.GetRoundData(myController);
        selectRound = (int)(fightData.damage / per);
    }

    /// <summary>
    /// 根据敌人的近N回合总承伤.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void SelectNumByEnemyBeDamage(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 1))
        {
            return;
        }
        float per = _praList[0] / 100.0f;

        // This reads the other side's recent round data.
        DefFight.FightPlayerData fightData = Main.scene.fight.data.GetRoundData(anotherController);
        selectRound = (int)(fightData.damage / per);
    }

    /// <summary>
    /// 根据某技能的指定魔石锁的施放个数.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void SelectNumBySkillMagic(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 2))
        {
            return;
        }
    }

    /// <summary>
    /// 根据我的第N种BUFF(每一种BUFF包含多个).
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void SelectNumByMyGoodBuff(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 1))
        {
            return;
        }
        // Divides the owner's good buff count by the first parameter and truncates, so 5 buffs
        // with 2 give 2. The divisor must not be 0.
        int num = Main.scene.fight.data.GetGoodBuffCount(myController);
        selectRound = num / _praList[0];
    }

    /// <summary>
    /// 根据敌人的第N种BUFF(每一种BUFF包含多个).
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void SelectNumByEnemyGoodBuff(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 1))
        {
            return;
        }
        // Works the same way on the opposing side's good buff count.
        int num = Main.scene.fight.data.GetGoodBuffCount(anotherController);
        selectRound = num / _praList[0];
    }

    /// <summary>
    /// 根据我的第N种DEBUFF(每一种BUFF包含多个).
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void SelectNumByMyDeBuff(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 1))
        {
            return;
        }
        // Divides the owner's debuff count by the first parameter and truncates.
        int num = Main.scene.fight.data.GetDeBuffCount(myController);
        selectRound = num / _praList[0];
    }

    /// <summary>
    /// 根据敌人的第N种DEBUFF(每一种BUFF包含多个).
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void SelectNumByEnemyDeBuff(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 1))
        {
            return;
        }
        // Works the same way on the opposing side's debuff count.
        int num = Main.scene.fight.data.GetDeBuffCount(anotherController);
        selectRound = num / _praList[0];
    }

    /// <summary>
    /// 根据我的BUFF的个数.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void SelectNumByMyAllBuff(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 1))
        {
            return;
        }
        // Counts every buff on the owner, of any kind.
        int num = Main.scene.fight.data.GetBuffCount(myController);
        selectRound = num / _praList[0];
    }

    /// <summary>
    /// 根据敌人BUFF的个数.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void SelectNumByEnemyAllBuff(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 1))
        {
            return;
        }
        // Counts every buff on the opposing side, of any kind.
        int num = Main.scene.fight.data.GetBuffCount(anotherController);
        selectRound = num / _praList[0];
    }

    /// <summary>
    /// 根据敌人眩晕BUFF的个数.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void SelectNumByDizzy(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 1))
        {
            return;
        }
        // Always reads the opposing side, whichever controller owns the buff.
        int num = Main.scene.fight.data.GetDizzyBuffCount(anotherController);
        selectRound = num / _praList[0];
    }

    /// <summary>
    /// 随机范围内取得一定数值后增加.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void SelectNumRandom(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 2))
        {
            return;
        }
        int min = _praList[0];
        int max = _praList[1];
        // The integer overload of UnityEngine.Random.Range excludes max, so (1, 4) yields 1, 2 or
        // 3, and equal bounds yield min.
        selectRound = UnityEngine.Random.Range(min, max);
    }

    /// <summary>
    /// 设置回合.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void SetRound(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 1))
        {
            return;
        }
        // Sets a fixed duration from config, independent of selectRound. A later SetRound or
        // SetSelectRound in the list overwrites it.
        round = _praList[0];
    }

    /// <summary>
    /// 设置选中回合偏移数.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void SetSelectRound(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 1))
        {
            return;
        }
        // The duration is the selection count plus an offset, so selectRound 3 with offset 1 gives
        // 4 rounds. The SelectNum entry therefore has to run earlier in the same list.
        round = selectRound + _praList[0];
    }
}
