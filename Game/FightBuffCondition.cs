/*
 * Evaluates the conditions of a buff cast. Casting resets the met flag. It then takes each
 * condition entry, looks up a public method of this class by the entry's function name through
 * reflection, and calls it with the entry's integer parameter list. Condition methods only ever
 * set the flag to true, so the cast counts as met when any one entry passes, and IsCondition reads
 * the result afterwards. The checks read shared fight state through Main.scene.fight: round and
 * total player data, the current gem deletion list, the active controller and the skills cast.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;

/// <summary>
/// 触发条件(根据参数).
/// </summary>
public class FightBuffCondition
{
    private bool isCondition;                       // 是否满足条件
    private int round;                              // 持续回合

    private DefFight.Controller myController;          // 我
    private DefFight.Controller anotherController;    // 另外玩家

    /// <summary>
    /// Stores which controller counts as my side and which as the other side; condition methods use
    /// these two to choose whose fight data they inspect.
    /// </summary>
    public FightBuffCondition(DefFight.Controller _myController, DefFight.Controller _anotherController)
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
    /// 条件是否满足.
    /// </summary>
    /// <returns><c>true</c> if this instance is condition; otherwise, <c>false</c>.</returns>
    public bool IsCondition()
    {
        // Holds the outcome of the most recent Casting call until the next one resets it.
        return isCondition;
    }

    /// <summary>
    /// 施放触发条件.
    /// </summary>
    public void Casting(int _round,DefBuff.BuffCasting _castingData)
    {
        round = _round;
        // Resetting first keeps a result from an earlier cast from carrying over; because
        // condition methods only set true, an empty condition list leaves the result false.
        isCondition = false;
        for (int i = 0; i < _castingData.conditionList.Count; ++i)
        {
            // GetMethod with only a name finds public methods alone, so a function name that
            // matches no public method here is skipped and adds nothing to the result.
            MethodInfo m = GetType().GetMethod(_castingData.conditionList[i].function);
            if (m != null)
            {
                // The parameter list is wrapped as the single argument every condition method
                // takes; an exception inside a condition reaches the caller wrapped in
                // TargetInvocationException, and the remaining entries are not evaluated.
                object[] objs = new object[] { _castingData.conditionList[i].parList };
                m.Invoke(this, objs);
            }
        }
    }

    /// <summary>
    /// 直接执行.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void Direct(List<int> _praList)
    {
        // Ignores its parameters and always meets the condition, so any cast that lists this entry
        // passes whatever its other entries do.
        isCondition = true;
    }

    /// <summary>
    /// 在最近回合中, 我受到某个值伤害.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void BeDamageMy(List<int> _praList)
    {
        // The first parameter is a damage threshold compared inclusively: with [30], round damage
        // of exactly 30 meets it; a missing parameter leaves the flag untouched.
        if ((_praList == null) || (_praList.Count < 1))
        {
            return;
        }

        // Reads my own side's round data.
        DefFight.FightPlayerData fightData = Main.scene.fight.data.GetRoundData(myController);
        if (fightData.damage >= _praList[0])
        {
            isCondition = true;
        }
    }

    /// <summary>
    /// 在最近回合中, 我造成了某个值的伤害.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void DamageMy(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 1))
        {
            return;
        }

        // Reads the other side's round damage, the same data that BeDamageEnemy checks.
        DefFight.FightPlayerData fightData = Main.scene.fight.data.GetRoundData(anotherController);
        if (fightData.damage >= _praList[0])
        {
            isCondition = true;
        }
    }

    /// <summary>
    /// 在最近回合中, 我产生了某个数值的治疗.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void RecoveryMy(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 1))
        {
            return;
        }

        // Inclusive comparison against the recovery recorded in my side's round data.
        DefFight.FightPlayerData fightData = Main.scene.fight.data.GetRoundData(myController);
        if (fightData.recovery >= _praList[0])
        {
            isCondition = true;
        }
    }

    /// <summary>
    /// 在最近回合中, 我消除了某种类型个数的宝石.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void DelGemMy(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 2))
        {
            return;
        }

        // Parameters are [gem type, minimum count]; type codes 0, 1, 2, 3 and 9 select delRed,
        // delBlue, delYellow, delGreen and delPurple, and any other code never meets the
        // condition. Example: [1, 4] passes when delBlue is 4 or more.
        int type = _praList[0];
        int num = _praList[1];
        DefFight.FightPlayerData fightData = Main.scene.fight.data.GetRoundData(myController);

        if ((type == 0) && (fightData.delRed >= num))
        {
            isCondition = true;
        }
        else if ((type == 1) && (fightData.delBlue >= num))
        {
            isCondition = true;
        }
        else if ((type == 2) && (fightData.delYellow >= num))
        {
            isCondition = true;
        }
        else if ((type == 3) && (fightData.delGreen >= num))
        {
            isCondition = true;
        }
        else if ((type == 9) && (fightData.delPurple >= num))
        {
            isCondition = true;
        }
    }

    /// <summary>
    /// 由我执行时, 我共将n个宝石(m种颜色之一)消除触发. 第一个参数为100时为任意种类型.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void DelMyGem(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 2))
        {
            return;
        }

        // Counts only while my side is the active controller; on the other side's turn the
        // condition stays unmet.
        if (Main.scene.fight.controller.GetController() != myController)
        {
            return;
        }

        // Each deletion entry adds one to the count, whatever its own count field holds, and type
        // 100 counts every entry. Example: [2, 3] over entries of types 2, 2 and 5 gives gemCount
        // 2, which is below 3, so the condition is not met.
        List<DefFight.GemDeleteData> list = Main.scene.fight.deleteNew.GetDeleteData();

        int type = _praList[0];
        int num = _praList[1];
        int gemCount = 0;
        for (int i = 0; i < list.Count; ++i)
        {
            if (type != 100)
            {
                DefFight.GemDeleteData data = list[i];
                if (data.gemData.type == type)
                {
                    gemCount++;
                }
            }
            else if (type == 100)
            {
                gemCount++;
            }
        }
            
        if (gemCount >= num)
        {
            isCondition = true;
        }
    }

    /// <summary>
    /// 由我执行时, 我共将3个宝石(m种颜色之一)消除. 参数不填写为任意种类型.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void DelTypeGemThree(List<int> _praList)
    {
        // Looks for a deletion entry whose count is exactly 3, so an entry with a count of 4 or 5
        // does not qualify; no check is made on which side is active.
        List<DefFight.GemDeleteData> list = Main.scene.fight.deleteNew.GetDeleteData();

        if ((_praList != null) && (_praList.Count >= 1))
        {
            // With a type parameter, the entry's gem type must equal it; the first match ends the
            // search.
            int type = _praList[0];
            for (int i = 0; i < list.Count; ++i)
            {
                if (list[i].count == 3)
                {
                    if (list[i].gemData.type == type)
                    {
                        isCondition = true;
                        break;
                    }
                }
            }
        }
        else
        {
            // Without parameters, an entry qualifies when the gem manager's IsTypeGem accepts its
            // type.
            for (int i = 0; i < list.Count; ++i)
            {
                if (list[i].count == 3)
                {
                    if (Main.scene.fight.gem.IsTypeGem(list[i].gemData.type))
                    {
                        isCondition = true;
                        break;
                    }
                }

            }
        }
    }
    /// <summary>
    /// Same search as DelTypeGemThree, but it matches entries whose count is exactly 4.
    /// </summary>
    public void DelTypeGemFour(List<int> _praList)
    {
        List<DefFight.GemDeleteData> list = Main.scene.fight.deleteNew.GetDeleteData();
        
        if ((_praList != null) && (_praList.Count >= 1))
        {
            int type = _praList[0];
            for (int i = 0; i < list.Count; ++i)
            {
                if (list[i].count == 4)
                {
                    if (list[i].gemData.type == type)
                    {
                        isCondition = true;
                        break;
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < list.Count; ++i)
            {
                if (list[i].count == 4)
                {
                    if (Main.scene.fight.gem.IsTypeGem(list[i].gemData.type))
                    {
                        isCondition = true;
                        break;
                    }
                }
              
            }
        }
    }

    /// <summary>
    /// Same search again, but it matches entries whose count is exactly 5.
    /// </summary>
    public void DelTypeGemFive(List<int> _praList)
    {
        List<DefFight.GemDeleteData> list = Main.scene.fight.deleteNew.GetDeleteData();

        if ((_praList != null) && (_praList.Count >= 1))
        {
            int type = _praList[0];
            for (int i = 0; i < list.Count; ++i)
            {
                if (list[i].count == 5)
                {
                    if (list[i].gemData.type == type)
                    {
                        isCondition = true;
                        break;
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < list.Count; ++i)
            {
                if (list[i].count == 5)
                {
                    if (Main.scene.fight.gem.IsTypeGem(list[i].gemData.type))
                    {
                        isCondition = true;
                        break;
                    }
                }
          
            }
        }
    }

    /// <summary>
    /// 在最近回合中, 敌人受到了某个数值的伤害.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void BeDamageEnemy(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 1))
        {
            return;
        }

        // Inclusive threshold on the other side's round damage; this reads the same data as
        // DamageMy.
        DefFight.FightPlayerData fightData = Main.scene.fight.data.GetRoundData(anotherController);
        if (fightData.damage >= _praList[0])
        {
            isCondition = true;
        }
    }

    /// <summary>
    /// 在最近回合中, 敌人造成了某个值的伤害.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void DamageEnemy(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 1))
        {
            return;
        }

        // Reads my side's round damage, the same data that BeDamageMy checks.
        DefFight.FightPlayerData fightData = Main.scene.fight.data.GetRoundData(myController);
        if (fightData.damage >= _praList[0])
        {
            isCondition = true;
        }
    }

    /// <summary>
    /// 在最近回合中, 敌人产生了某个值的治疗.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void RecoveryEnemy(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 1))
        {
            return;
        }

        // Inclusive threshold on the recovery in the other side's round data.
        DefFight.FightPlayerData fightData = Main.scene.fight.data.GetRoundData(anotherController);
        if (fightData.recovery >= _praList[0])
        {
            isCondition = true;
        }
    }

    /// <summary>
    /// 在最近回合中, 敌人消除了某种类型个数的宝石.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void DelGemEnemy(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 2))
        {
            return;
        }

        // Uses the same type codes and inclusive count as DelGemMy, applied to the other side's
        // round deletion totals.
        int type = _praList[0];
        int num = _praList[1];
        DefFight.FightPlayerData fightData = Main.scene.fight.data.GetRoundData(anotherController);

        if ((type == 0) && (fightData.delRed >= num))
        {
            isCondition = true;
        }
        else if ((type == 1) && (fightData.delBlue >= num))
        {
            isCondition = true;
        }
        else if ((type == 2) && (fightData.delYellow >= num))
        {
            isCondition = true;
        }
        else if ((type == 3) && (fightData.delGreen >= num))
        {
            isCondition = true;
        }
        else if ((type == 9) && (fightData.delPurple >= num))
        {
            isCondition = true;
        }
    }

    /// <summary>
    /// 由敌执行时, 敌共将n个宝石(1种颜色之一)消除. 第一个参数为100时为任意种类型.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void DelEnemyGem(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 2))
        {
            return;
        }

        // Counts only while the other side is the active controller; the counting below matches
        // DelMyGem, including type 100 for all entries.
        if (Main.scene.fight.controller.GetController() != anotherController)
        {
            return;
        }

        List<DefFight.GemDeleteData> list = Main.scene.fight.deleteNew.GetDeleteData();

        int type = _praList[0];
        int num = _praList[1];
        int gemCount = 0;
        for (int i = 0; i < list.Count; ++i)
        {
            if (type != 100)
            {
                DefFight.GemDeleteData data = list[i];
                if (data.gemData.type == type)
                {
                    gemCount++;
                }
            }
            else if (type == 100)
            {
                gemCount++;
            }
        }

        if (gemCount >= num)
        {
            isCondition = true;
        }
    }

    /// <summary>
    /// 我的某魔法技能够少.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void MagicLess(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 2))
        {
            return;
        }

        // Uses current totals from GetPlayerData rather than round data, with a strict comparison:
        // [0, 5] passes with red energy 4 but not 5; unknown type codes never pass.
        int type = _praList[0];
        int less = _praList[1];
        DefFight.FightPlayerData fightData = Main.scene.fight.data.GetPlayerData(myController);

        if ((type == 0) && (fightData.redEnergy < less))
        {
            isCondition = true;
        }
        else if ((type == 1) && (fightData.blueEnergy < less))
        {
            isCondition = true;
        }
        else if ((type == 2) && (fightData.yellowEnergy < less))
        {
            isCondition = true;
        }
        else if ((type == 3) && (fightData.greenEnergy < less))
        {
            isCondition = true;
        }
        else if ((type == 9) && (fightData.purpleEnergy < less))
        {
            isCondition = true;
        }
    }

    /// <summary>
    /// 我的生命值为0.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void Death(List<int> _praList)
    {
        // Ignores its parameters and passes when my current hp is zero or below.
        DefFight.FightPlayerData fightData = Main.scene.fight.data.GetPlayerData(myController);
        if (fightData.hp <= 0)
        {
            isCondition = true;
        }
    }

    /// <summary>
    /// 我释放了编号为X的技能.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void CastingSkill(List<int> _praList)
    {
        // With an id parameter, this passes when that id is among the skills my side has cast;
        // without one, it passes when at least one skill was cast. A null list never passes.
        List<int> list = Main.scene.fight.skill.GetCastingSkill(myController);
        if ((_praList != null) && (_praList.Count >= 1))
        {
            int id = _praList[0];
            if (list != null)
            {
                for (int i = 0; i < list.Count; ++i)
                {
                    if (list[i] == id)
                    {
                        isCondition = true;
                        break;
                    }
                }
            }
        }
        else
        {
            if ((list != null) && (list.Count >= 1))
            {
                isCondition = true;
            }
        }
    }

    /// <summary>
    /// 我释放了N个技能.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void CastingSkillCount(List<int> _praList)
    {
        List<int> list = Main.scene.fight.skill.GetCastingSkill(myController);
        if ((_praList != null) && (_praList.Count >= 1))
        {
            int num = _praList[0];
            // Inclusive count: [2] passes with two or more cast skills; a null list or a missing
            // parameter leaves the condition unmet, even for [0].
            if ((list != null) && (list.Count >= num))
            {
                isCondition = true;
            }
        }
    }

    /// <summary>
    /// 当我的某种魔法能力大于N.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void EnergyEnough(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 2))
        {
            return;
        }

        // Strict greater-than on current energy totals: [3, 10] needs green energy of 11 or more;
        // the type codes are the same as in MagicLess.
        int type = _praList[0];
        int more = _praList[1];
        DefFight.FightPlayerData fightData = Main.scene.fight.data.GetPlayerData(myController);

        if ((type == 0) && (fightData.redEnergy > more))
        {
            isCondition = true;
        }
        else if ((type == 1) && (fightData.blueEnergy > more))
        {
            isCondition = true;
        }
        else if ((type == 2) && (fightData.yellowEnergy > more))
        {
            isCondition = true;
        }
        else if ((type == 3) && (fightData.greenEnergy > more))
        {
            isCondition = true;
        }
        else if ((type == 9) && (fightData.purpleEnergy > more))
        {
            isCondition = true;
        }
    }

    /// <summary>
    /// 当前满足X个指定状态的格子个数大于N.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void CountGemByState(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 2))
        {
            return;
        }

        // The first parameter is the threshold and each later one is a state to count; the gem
        // counts for the states are summed and must strictly exceed the threshold. Example: [5, 1,
        // 2] with 3 gems in state 1 and 4 in state 2 sums to 7, which is above 5, so the condition
        // is met; a state listed twice is counted twice.
        int value = _praList[0];
        List<int> typeList = new List<int>();
        for (int i = 1; i < _praList.Count; ++i)
        {
            typeList.Add(_praList[i]);
        }
        int gemCount = 0;
        for (int i = 0; i < typeList.Count; ++i)
        {
            gemCount += Main.scene.fight.gem.GetGemListDataState(typeList[i]).Count;
        }
        if (gemCount > value)
        {
            isCondition = true;
        }
    }
}
