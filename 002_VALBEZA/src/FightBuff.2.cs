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
    protected List<DefBuff.BuffCasting> castingList = new List<DefBuff.BuffCasting>();

    protected DefFight.Controller player = DefFight.Controller.NULL;                      // 拥有Buff主人
    protected DefFight.Controller anotherPlayer = DefFight.Controller.NULL;               // 另外主人
    protected bool isDel;                                       // 是否删除
    protected int state;                                        // 状态

    protected DefFight.FightPlayerData playerBuffData = new DefFight.FightPlayerData();    // 玩家Buff数据
    protected bool isCreate = true;

    public FightBuffBase(int _buffID,DefFight.Controller _player)
    {
        Debug.Log("创建Buff : " + _buffID);
        
        if (Main.config != null)
        {
            data = Main.config.buff.GetBuffData(_buffID);
        }

        // Each casting ID is resolved once when the buff is created. The list order is the order
        // in which Trigger later evaluates the castings.
        for (int i = 0; i < data.castingIDList.Count; ++i)
        {
            castingList.Add(Main.config.buff.GetBuffCastingData(data.castingIDList[i]));
        }

        player = _player;
        // For an owner other than NPC or PLAYER, anotherPlayer stays NULL, so every trigger or
        // condition tied to the other side never matches.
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
        
        // The duration functions must run before round is read, because round only holds what
        // SetRound or SetSelectRound wrote during this call.
        checkRound.Casting(data.round);
        round = checkRound.GetRound();
       
        // Start fires time type 12 from inside the constructor. All helper objects must already
        // exist at this point. Because Start is virtual, an override runs before a derived class's
        // constructor body does.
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
        // A round of 99999 or more, or a buff that cannot be dispelled, is never reported as
        // deleted here, even after DelBuff has set isDel. A normal buff is deleted once
        // currentRound reaches round. Since currentRound starts at 0, a round of 0 is deleted on
        // the first check even though the branch above sets isDel to false.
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
        // The same rule as IsDel applies: permanent or undispellable buffs never advance
        // currentRound, so their remaining rounds never change.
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
        // Each casting is checked on its own: its time type must match, then its conditions are
        // recomputed, and only then are its effects applied. Condition state is reset per casting,
        // so one casting's result never carries into the next.
        for(int i=0;i<castingList.Count;++i)
        {
            if (trigger.Trigger(_timeType,_controller,castingList[i]))
            {
                // The round passed here is the duration from checkRound, not the buff's
                // currentRound.
                condition.Casting(checkRound.GetRound(), castingList[i]);
                if (condition.IsCondition())
                {
                    casting.Casting(checkRound.GetRound(),checkRound.GetSelectNum(), castingList[i], _timeType);
                }
            }
        }
        // The fight UI is refreshed after every trigger call, whether or not any casting fired.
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
        // When the buff ends, the attack and doubleHit stored in playerBuffData are added back
        // onto the owner's fight data. Any effect that changed those stats must record the
        // matching amount here.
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
        // This can go negative if Skip or the round check advances currentRound past round.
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
        time = _item;
        round = _round;
        selectNum = _selectNum;
        // Effect functions are looked up by name on this class through reflection, and must be
        // public instance methods taking one List<int>. A name that does not match is silently
        // skipped. Effects run in config order.
        for (int i = 0;i < _castingData.castingList.Count;++i)
        {
            MethodInfo m = GetType().GetMethod(_castingData.castingList[i].function);
            if (m != null)
            {
                // The whole parameter list is wrapped as a single argument, because Invoke expects
                // one object per method parameter.
                object[] objs = new object[] { _castingData.castingList[i].parList };
                m.Invoke(this, objs);
            }
        }
    }
}

/// <summary>
/// 持续回合判断.
/// </summary>
public class FightBuffCheckRound
{
    private int round;      // 持续回合
    private int selectRound;       // 选择持续回合

    private DefFight.Controller myController;          // 我
    private DefFight.Controller anotherController;    // 另外玩家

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
        // Duration functions are resolved by name the same way as effects. They run in config
        // order, so a later entry can overwrite selectRound or round set by an earlier one.
        for (int i = 0; i < _round.Count; ++i)
        {
            MethodInfo m = GetType().GetMethod(_round[i].function);
            if (m != null)
            {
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
        if ((_praList == null) || (_praList.Count < 2))
        {
            return;
        }
        // The type picks an energy colour: 0 red, 1 blue, 2 yellow, 3 green, 9 purple. Any other
        // type leaves selectRound unchanged. The result uses integer division, so 7 red energy
        // with a divisor of 2 gives 3.
        int type = _praList[0];
        int per = _praList[1];

        DefFight.FightPlayerData fightData = Main.scene.fight.data.GetPlayerData(myController);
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
        // This is the same mapping as SelectNumByMyMagic, but it reads the other side's energy.
        int type = _praList[0];
        int per = _praList[1];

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
        // The count is of gems of the given type on the board, divided by the second value. For
        // example, 10 gems with a divisor of 3 gives 3.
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
        // The parameter is a percentage. For example, 50 gives 0.5, and hp 301 then gives a
        // selectRound of 150 after truncation.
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
        selectRound = (int)(fightData.totalHp * per);
    }

    /// <summary>
    /// 清除选择的回合数目.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void ClearSelectNum(List<int> _praList)
    {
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
        // This divides by the percentage rather than multiplying. A value of 50 turns a recent
        // damage of 30 into 60.
        float per = _praList[0] / 100.0f;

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
        // This only checks the parameter count and never changes selectRound.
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
        // The count is of all good buffs on the owner, divided by the parameter, using integer
        // division.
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
        // This counts dizzy buffs on the other side, not on the owner.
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
        // Unity's integer Random.Range excludes max, so (1, 4) yields 1, 2 or 3.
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
        // This sets the duration directly and ignores any selectRound computed before it.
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
        // The duration becomes the selected number plus an offset. For example, a selectRound of 3
        // and an offset of 1 gives 4 rounds. This entry must come after the SelectNum function
        // whose result it uses.
        round = selectRound + _praList[0];
    }
}
    
/// <summary>
/// 触发条件(根据参数).
/// </summary>
public class FightBuffCondition
{
    private bool isCondition;                       // 是否满足条件
    private int round;                              // 持续回合

    private DefFight.Controller myController;          // 我
    private DefFight.Controller anotherController;    // 另外玩家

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
        return isCondition;
    }

    /// <summary>
    /// 施放触发条件.
    /// </summary>
    public void Casting(int _round,DefBuff.BuffCasting _castingData)
    {
        // isCondition starts false, and condition functions only ever set it to true. Several
        // listed conditions therefore act as an OR, and an empty condition list never lets the
        // effects run.
        round = _round;
        isCondition = false;
        for (int i = 0; i < _castingData.conditionList.Count; ++i)
        {
            // Condition functions are found by name through reflection, and unknown names are
            // skipped without error.
            MethodInfo m = GetType().GetMethod(_castingData.conditionList[i].function);
            if (m != null)
            {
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
        isCondition = true;
    }

    /// <summary>
    /// 在最近回合中, 我受到某个值伤害.
    /// </summary>
    /// <param name="_praList">Pra list.</param>
    public void BeDamageMy(List<int> _praList)
    {
        if ((_praList == null) || (_praList.Count < 1))
        {
            return;
        }

        // This reads the owner's recent round data and passes when damage is at least the
        // threshold.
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

        // "My damage dealt" is read from the other side's round data.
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

        int type = _praList[0];
        int num = _praList[1];
        DefFight.FightPlayerData fightData = Main.scene.fight.data.GetRoundData(myController);

        // Gem types follow the same mapping as the energy checks: 0, 1, 2, 3 and 9. Any other type
        // never passes.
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

        // This counts only while the owner is the side currently acting. Each entry in the delete
        // list adds one to the count.
        if (Main.scene.fight.controller.GetController() != myController)
        {
            return;
        }

        List<DefFight.GemDeleteData> list = Main.scene.fight.deleteNew.GetDeleteData();

        int type = _praList[0];
        int num = _praList[1];
        int gemCount = 0;
        for (int i = 0; i < list.Count; ++i)
        {
            // A type of 100 counts every deleted entry, whatever its gem type.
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
        // This passes when any deleted group of exactly three matches the given type. Without a
        // parameter, it passes for any group whose type the gem module accepts as a type gem.
        List<DefFight.GemDeleteData> list = Main.scene.fight.deleteNew.GetDeleteData();

        if ((_praList != null) && (_praList.Count >= 1))
        {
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
    /// This is the same as DelTypeGemThree, but for groups of exactly four.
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
    /// This is the same as DelTypeGemThree, but for groups of exactly five.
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

        // "Enemy damage dealt" is read from the owner's round data, which mirrors DamageMy.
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

        // This counts only while the other side is acting. Otherwise it mirrors DelMyGem.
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

        int type = _praList[0];
        int less = _praList[1];
        DefFight.FightPlayerData fightData = Main.scene.fight.data.GetPlayerData(myController);

        // This passes when the chosen colour's energy is strictly below the threshold.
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
        DefFight.FightPlayerData fightData = Main.scene.fight.data.GetPlayerData(myController);
        // This takes no parameters and passes at zero or negative hp.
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
        List<int> list = Main.scene.fight.skill.GetCastingSkill(myController);
        // With an ID, this passes only if that skill is in the owner's casting list. Without one,
        // it passes if any skill was cast.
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
        // Without a parameter, this never passes.
        if ((_praList != null) && (_praList.Count >= 1))
        {
            int num = _praList[0];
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

        int type = _praList[0];
        int more = _praList[1];
        DefFight.FightPlayerData fightData = Main.scene.fight.data.GetPlayerData(myController);

        // The comparison is strict, so energy equal to the threshold does not pass.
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

        // The first value is the threshold, and every later value is a state whose cells are added
        // up. For example, [3, 1, 2] passes when the cells in state 1 plus those in state 2 exceed
        // 3.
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

/// <summary>
/// 触发器(发动时机).
/// </summary>
public class FightBuffTrigger
{
    private DefFight.Controller myController;          // 我
    private DefFight.Controller anotherController;    // 另外玩家

    public FightBuffTrigger(DefFight.Controller _myController, DefFight.Controller _anotherController)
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
    /// 触发.
    /// </summary>
    public bool Trigger(int _timeType,DefFight.Controller _controller, DefBuff.BuffCasting _castingData)
    {
        // A casting fires only at its own time type. Each time type also fixes whose action it
        // reacts to, either the owner or the other side.
        if (_castingData.time != _timeType)
        {
            return false;
        }
        if ((_timeType == 1) && (_controller == myController))
        {
            return true;
        }
        else if ((_timeType == 19) && (_controller == myController))
        {
            return true;
        }
        else if ((_timeType == 2) && (_controller == myController))
        {
            return true;
        }
        else if ((_timeType == 3) && (_controller == anotherController))
        {
            return true;
        }
        else if ((_timeType == 4) && (_controller == myController))
        {
            // Time types 4 to 9 also require a non-zero damage or recovery in the relevant side's
            // recent round data.
            if (Main.scene.fight.data.GetRoundData(anotherController).damage > 0)
            {
                return true;
            }
        }
        else if ((_timeType == 5) && (_controller == anotherController))
        {
            if (Main.scene.fight.data.GetRoundData(myController).damage > 0)
            {
                return true;
            }
        }
        else if ((_timeType == 6) && (_controller == anotherController))
        {
            if (Main.scene.fight.data.GetRoundData(myController).damage > 0)
            {
                return true;
            }
        }
        else if ((_timeType == 7) && (_controller == myController))
        {
            if (Main.scene.fight.data.GetRoundData(anotherController).damage > 0)
            {
                return true;
            }
        }
        else if ((_timeType == 8) && (_controller == myController))
        {
            if (Main.scene.fight.data.GetRoundData(myController).recovery > 0)
            {
                return true;
            }
        }
        else if ((_timeType == 9) && (_controller == anotherController))
        {
            if (Main.scene.fight.data.GetRoundData(anotherController).recovery > 0)
            {
                return true;
            }
        }
        else if ((_timeType == 10) && (_controller == myController))
        {
            return true;
        }
        else if ((_timeType == 11) && (_controller == anotherController))
        {
            return true;
        }
        else if (_timeType == 12)
        {
            return true;
        }
        else if ((_timeType == 13) && (_controller == myController))
        {
            // Time types 13 to 16 look at per-colour energy changes in the round data. A positive
            // value in any colour counts as a gain, and a negative value counts as a loss.
            DefFight.FightPlayerData data = Main.scene.fight.data.GetRoundData(myController);
            if ((data.redEnergy > 0) ||
                (data.blueEnergy > 0) ||
                (data.yellowEnergy > 0) ||
                (data.greenEnergy > 0) ||
                (data.purpleEnergy > 0))
            {
                return true;
            }
        }
        else if ((_timeType == 14) && (_controller == myController))
        {
            DefFight.FightPlayerData data = Main.scene.fight.data.GetRoundData(myController);
            if ((data.redEnergy < 0) ||
                (data.blueEnergy < 0) ||
                (data.yellowEnergy < 0) ||
                (data.greenEnergy < 0) ||
                (data.purpleEnergy < 0))
            {
                return true;
            }
        }
        else if ((_timeType == 15) && (_controller == anotherController))
        {
            DefFight.FightPlayerData data = Main.scene.fight.data.GetRoundData(anotherController);
            if ((data.redEnergy > 0) ||
                (data.blueEnergy > 0) ||
                (data.yellowEnergy > 0) ||
                (data.greenEnergy > 0) ||
                (data.purpleEnergy > 0))
            {
                return true;
            }
        }
        else if ((_timeType == 16) && (_controller == anotherController))
        {
            DefFight.FightPlayerData data = Main.scene.fight.data.GetRoundData(anotherController);
            if ((data.redEnergy < 0) ||
                (data.blueEnergy < 0) ||
                (data.yellowEnergy < 0) ||
                (data.greenEnergy < 0) ||
                (data.purpleEnergy < 0))
            {
                return true;
            }
        }
        else if ((_timeType == 17) && (_controller == myController))
        {
            // Time types 17 to 21 have no entry in the list above. They only check whose action it
            // is.
            return true;
        }
        else if ((_timeType == 18) && (_controller == anotherController))
        {
            return true;
        }
        else if ((_timeType == 20) && (_controller == myController))
        {
            return true;
        }
        else if ((_timeType == 21) && (_controller == anotherController))
        {
            return true;
        }
        // Unknown time types, or a controller that does not match, never trigger.
        return false;
    }
}
