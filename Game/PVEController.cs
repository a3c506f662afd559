/*
 * Runs a match-three PVE battle as a state machine. ChangePVEState stores pveState and runs that
 * state's entry step. Run, called every frame with the current time, polls timed waits, falling
 * gems and swap animations, then calls the matching finish method. Most steps hand work to
 * Main.scene.fightPVE subsystems and resume when those call public methods such as CreateFinish,
 * CheckDeleteFinish, DeleteGemFinish, ResetFinish or AIFinish. Delays use WAIT_STATE, which later
 * enters a stored state, or WAIT_FUNCTION, which later dispatches on a WaitFunctionType.
 * InitController must run before Start, since it sets the clock that GetPveTime measures from.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// PVE控制器
/// </summary>
public class PVEController
{
    /// <summary>
    /// PVE玩家提示时间
    /// </summary>
    const float SWAP_TIP_TIME = 5f;

    /// <summary>
    /// PVE状态
    /// </summary>
    private PVEDef.State pveState;

    /// <summary>
    /// 是否开始PVE(第一回合前为false)
    /// </summary>
    private bool isStartPVE;

    /// <summary>
    /// PVE计时器
    /// </summary>
    private float PVETime;

    /// <summary>
    /// 是否检查重排
    /// </summary>
    private bool isReset;

    /// <summary>
    /// 是否开始剧情
    /// </summary>
    private bool isPlot;

    /// <summary>
    /// WAIT_STATE时所需的数据
    /// </summary>
    private WaitStateInfo waitStateInfo;

    /// <summary>
    /// WAIT_FUNCTION状态时所需的数据
    /// </summary>
    private WaitFunctionInfo waitFunctionInfo;

    /// <summary>
    /// 释放技能所需的数据
    /// </summary>
    private SkillCastingInfo skillCastingInfo;

    /// <summary>
    /// 是否开始乱斗BUFF
    /// </summary>
    private bool isStartActionPlayModel;

    /// <summary>
    /// BUFF判断消除标志
    /// </summary>
    private bool isBuffCheckDelete;

    /// <summary>
    /// 是否可以换宝石
    /// </summary>
    private bool isCanSwap;

    /// <summary>
    /// 是否是新回合(初始或重排为否，进入回合开始之间的检查为否，回合开始且未检查重排为真)
    /// </summary>
    private bool isNewAction;
    
    /// <summary>
    /// 游戏总回合数
    /// </summary>
    private int round;

    /// <summary>
    /// 当前回合数(回合:2个玩家操作1次为一个回合)
    /// </summary>
    private int currentRound;
    
    /// <summary>
    /// 玩家操作计数器 推送引导框专用
    /// </summary>
    private float playerTime;
    
    /// <summary>
    /// 释放技能所需数据
    /// </summary>
    private struct SkillCastingInfo
    {
        /// <summary>
        /// 释放者
        /// </summary>
        public PVEDef.Controller _controller;

        /// <summary>
        /// 释放技能号
        /// </summary>
        public int skillID;

        /// <summary>
        /// 释放技能等级
        /// </summary>
        public int skillLevel;

        /// <summary>
        /// 触发BUFF
        /// </summary>
        public int isTirggerBuff;
        
        /// <summary>
        /// 技能表现时间
        /// </summary>
        public float effectDelay;
    }
    
    /// <summary>
    /// WAIT_FUNCTION状态时所需数据
    /// </summary>
    private struct WaitFunctionInfo
    {
        /// <summary>
        /// 开始等待时间
        /// </summary>
        public float startWaitTime;

        /// <summary>
        /// 等待时间
        /// </summary>
        public float waitTime;

        /// <summary>
        /// 等待方法类型
        /// </summary>
        public WaitFunctionType type;
    }

    /// <summary>
    /// 等待方法类型
    /// </summary>
    private enum WaitFunctionType : int
    {
        /// <summary>
        /// New WaitFunctionInfo values default to NULL, and WaitFunctionFinish has no branch for
        /// it, so a wait of this type runs no follow-up step.
        /// </summary>
        NULL = 0,

        //开始新回合(触发回合开始BUFF->播放开始回合动画等待->回合开始)
        START_ACTION = 1,

        //新回合再次开始(无)
        ACTION_AGAIN = 2,

        //技能效果播放延迟时间(播放释放技能表现->延迟一段时间->继续消除表现)
        SKILL_EFFECT = 3,

        //技能效果播放延迟结束
        SKILL_EFFECT_FINISH = 4,

        //重排延迟
        RESET_WAIT = 5,

        //NPCAI展示换宝石(开始换宝石表现)
        SHOW_AI_SWAP = 6,

        //触发回合开始乱斗等待
        START_ACTION_PLAY_MODEL = 7,
        
        //等待宝石消失动画
        WAIT_DELETE_GEM = 8,
    }
    
    /// <summary>
    /// WAIT_STATE状态时所需数据
    /// </summary>
    private struct WaitStateInfo
    {
        /// <summary>
        /// 开始等待时间
        /// </summary>
        public float startWaitTime;
        
        /// <summary>
        /// 等待时间
        /// </summary>
        public float waitTime;

        /// <summary>
        /// 跳转状态
        /// </summary>
        public PVEDef.State nextState;
    }
    

    /// <summary>
    /// PVE主控制器
    /// </summary>
    public PVEController()
    {
        // Init has an empty body, so the fields keep their default values until InitController and
        // Start set them.
        Init();
    }

    /// <summary>
    /// 初始化PVE控制器
    /// </summary>
    private void Init()
    {

    }

    /// <summary>
    /// 释放
    /// </summary>
    public void Destroy()
    {

    }

    /// <summary>
    /// 初始化PVE
    /// </summary>
    public void InitController() 
    {
        // PVETime marks the battle start; GetPveTime subtracts it from Time.time, and that elapsed
        // time is sent with the battle result.
        PVETime = Time.time;
        // In NULL, Run only watches the swap hint timer, until Start schedules the first wait.
        pveState = PVEDef.State.NULL;
    }

    /// <summary>
    /// 开始PVE战斗
    /// </summary>
    public void Start(bool _isRestart = false)
    {
        // Round is the number of completed full rounds. CurrentRound counts actions inside the
        // current round and is always 0 or 1 between calls to EndAction.
        round = 0;
        currentRound = 0;
        // The board and each per-turn subsystem are emptied before any state is scheduled, so
        // nothing from an earlier battle is carried into this one.
        Main.scene.fightPVE.gem.DeleteAllGem();
        Main.scene.fightPVE.delete.Clear();
        Main.scene.fightPVE.skill.Clear();
        Main.scene.fightPVE.buff.Clear();
        Main.scene.fightPVE.dataController.Clear();
        Main.scene.fightPVE.swap.Clear();
        Main.scene.fightPVE.ui.gameOver.Close();
        Main.scene.fightPVE.ui.UpdateUi();
        // With isStartPVE false, the first ActionFinish runs first-turn setup instead of checking
        // for a winner.
        isStartPVE = false;
        isReset = false;
        isBuffCheckDelete = false;
        isCanSwap = false;
        // A skillID of 0 marks that no skill is being cast; SkillCasting and SkillCastingFail
        // return it to 0.
        skillCastingInfo = new SkillCastingInfo();
        skillCastingInfo.skillID = 0;
        skillCastingInfo.skillLevel = 0;
        // A first start shows the intro through START_INFO and continues when StartInfoFinish is
        // called. A restart goes straight to board creation after the same 0.25 s wait.
        if (!_isRestart)
        {
            CreateWaitState(0.25f, PVEDef.State.START_INFO);
        }
        else
        {
            // IsPlot is not cleared here, so on a restart with the same controller MoveFinish
            // skips the opening plot and goes directly to delete checking.
            CreateWaitState(0.25f, PVEDef.State.CREATE);
        }
    }

    /// <summary>
    /// 程序主循环
    /// </summary>
    public void Run(float _time)
    {
        // The current controller is read every frame, but only the NULL branch uses it.
        PVEDef.Controller _controller = Main.scene.fightPVE.player.GetCurrentPlayer();
        // Waits compare the passed time with the Time.time stored when the wait was created. For
        // example, a wait created at 10.0 with waitTime 0.25 ends on the first call where _time is
        // 10.25 or later, so _time must come from the same clock.
        if (pveState == PVEDef.State.WAIT_STATE)
        {
            if (_time - waitStateInfo.startWaitTime >= waitStateInfo.waitTime)
            {
                WaitStateFinish();
            }
        }
        else if (pveState == PVEDef.State.WAIT_FUNCTION)
        {
            // Same elapsed-time test as WAIT_STATE. WaitFunctionFinish does not reset the state
            // itself; each follow-up step moves the controller on.
            if (_time - waitFunctionInfo.startWaitTime >= waitFunctionInfo.waitTime)
            {
                WaitFunctionFinish();
            }
        }
        else if (pveState == PVEDef.State.MOVE)
        {
            // The mover is stepped once per frame while unfinished. On the frame it reports
            // finished, MoveFinish runs instead of another Move call.
            if (Main.scene.fightPVE.move.IsMoveFinish())
            {
                MoveFinish();
            }
            else
            {
                Main.scene.fightPVE.move.Move();
            }
        }
        else if (pveState == PVEDef.State.SWAP)
        {
            // SWAP and SWAP_BACK poll the same swap animator and differ only in the step that
            // follows.
            if (Main.scene.fightPVE.swap.IsSwapFinish())
            {
                SwapFinish();
            }
        }
        else if (pveState == PVEDef.State.SWAP_BACK)
        {
            if (Main.scene.fightPVE.swap.IsSwapFinish())
            {
                SwapBackFinish();
            }
        }
        else if (pveState == PVEDef.State.NULL)
        {
            // While idle on the player's turn, the swap hint starts once SWAP_TIP_TIME (5 s) has
            // passed since AIFinish set playerTime, unless a guide is showing. SwapTip is called
            // on every frame this holds.
            if (_controller == PVEDef.Controller.PLAYER)
            {
                if (_time - playerTime >= SWAP_TIP_TIME && !Main.guide.IsGuideNow())
                {
                    SwapTip();
                }
            }
        }
    }

    /// <summary>
    /// 改变PVE状态
    /// </summary>
    private void ChangePVEState(PVEDef.State _state, object _value = null)
    {
        // The state is stored before its entry step runs. Entry steps that call ChangePVEState
        // again (for example a wait created inside a step) overwrite it, so the innermost call
        // decides the final state.
        pveState = _state;

        if (pveState == PVEDef.State.WAIT_STATE)
        {

            WaitState(_value);
        }
        else if (pveState == PVEDef.State.WAIT_FUNCTION)
        {
            WaitFunction(_value);
        }
        else if (pveState == PVEDef.State.CREATE)
        {
            Create();
        }
        else if (pveState == PVEDef.State.MOVE)
        {
            Move();
        }
        else if (pveState == PVEDef.State.CHEKC_DELETE)
        {
            // CHEKC_DELETE and CHEKC_DELETE_SKILL run the same check; only the stored state, which
            // GetState exposes, tells them apart.
            CheckDelete();
        }
        else if (pveState == PVEDef.State.CHEKC_DELETE_SKILL)
        {
            CheckDelete();
        }
        else if (pveState == PVEDef.State.DELETE_GEM)
        {
            DeleteGem();
        }
        else if (pveState == PVEDef.State.DELETE_FIND_PATH)
        {
            DeleteFindPath();
        }
        else if (pveState == PVEDef.State.DELETE_CREATE)
        {
            DeleteCreate();
        }
        else if (pveState == PVEDef.State.SWAP)
        {
            StartSwap();
        }
        else if (pveState == PVEDef.State.SWAP_BACK)
        {
            SwapBack();
        }
        else if (pveState == PVEDef.State.RESET)
        {
            Reset();
        }
        else if (pveState == PVEDef.State.AI)
        {
            AI();
        }
        else if (pveState == PVEDef.State.SKILL)
        {

        }
        else if (pveState == PVEDef.State.START_INFO)
        {
            StartInfo();
        }
        else if (pveState == PVEDef.State.START_PLOT)
        {
            StartPlot();
        }
        else if (pveState == PVEDef.State.NULL)
        {
            // NULL is the idle state, and entering it is the step that turns swapping back on.
            isCanSwap = true;
        }
        else if (pveState == PVEDef.State.REVIVE)
        {
            Revive();
        }
        
    }

    /// <summary>
    /// 获取当前状态
    /// </summary>
    public PVEDef.State GetState()
    {
        // Callers outside this class can read the current phase here, for example to tell a
        // skill-driven delete check from a normal one.
        return pveState;
    }

    /// <summary>
    /// 创建等待状态
    /// </summary>
    private void CreateWaitState(float _time, PVEDef.State _nextState)
    {
        // The start time is taken from Time.time here, which is why Run must be passed that same
        // clock.
        WaitStateInfo _info = new WaitStateInfo();
        _info.startWaitTime = Time.time;
        _info.waitTime = _time;
        _info.nextState = _nextState;
        // The WAIT_STATE entry step only stores _info. A zero _time, as in ChangeAIState for the
        // player, still defers the next state until the next Run call.
        ChangePVEState(PVEDef.State.WAIT_STATE, _info);
       
    }

    /// <summary>
    /// 等待状态
    /// </summary>
    private void WaitState(object _value)
    {
        // The boxed struct is unboxed here; passing any other type would throw
        // InvalidCastException.
        waitStateInfo = (WaitStateInfo)_value;
    }

    /// <summary>
    /// 等待状态结束
    /// </summary>
    private void WaitStateFinish()
    {
        // After the wait, the stored next state's entry step runs through ChangePVEState.
        ChangePVEState(waitStateInfo.nextState);
    }

    /// <summary>
    /// 创建等待方法
    /// </summary>
    private void CreateWaitFunction(float _time, WaitFunctionType _type)
    {
        WaitFunctionInfo _info = new WaitFunctionInfo();
        _info.startWaitTime = Time.time;
        _info.waitTime = _time;
        _info.type = _type;
        // Like CreateWaitState, but when the time is up Run calls WaitFunctionFinish, which picks
        // a method by _type instead of entering a state.
        ChangePVEState(PVEDef.State.WAIT_FUNCTION, _info);
    }

    /// <summary>
    /// 等待方法
    /// </summary>
    private void WaitFunction(object _value)
    {
        waitFunctionInfo = (WaitFunctionInfo)_value;
    }

    /// <summary>
    /// 等待方法结束
    /// </summary>
    private void WaitFunctionFinish()
    {
        // Each type maps to exactly one follow-up method. A follow-up that does not create a new
        // wait or change state leaves pveState at WAIT_FUNCTION.
        if (waitFunctionInfo.type == PVEController.WaitFunctionType.START_ACTION)
        {
            StartAction();
        }
        else if (waitFunctionInfo.type == PVEController.WaitFunctionType.ACTION_AGAIN)
        {
            ActionAgain();
        }
        else if (waitFunctionInfo.type == PVEController.WaitFunctionType.SKILL_EFFECT)
        {
            SkillEffectDelay();
        }
        else if (waitFunctionInfo.type == PVEController.WaitFunctionType.SKILL_EFFECT_FINISH)
        {
            SkillEffectDelayFinish();
        }
        else if (waitFunctionInfo.type == PVEController.WaitFunctionType.RESET_WAIT)
        {
            ResetWaitFinish();
        }
        else if (waitFunctionInfo.type == PVEController.WaitFunctionType.SHOW_AI_SWAP)
        {
            AIShowSwapFinish();
        }
        else if (waitFunctionInfo.type == PVEController.WaitFunctionType.START_ACTION_PLAY_MODEL)
        {
            StartActionWaitPlayModelFinish();
        }
        else if (waitFunctionInfo.type == PVEController.WaitFunctionType.WAIT_DELETE_GEM)
        {
            WaitDeleteGem();
        }
    }

    /// <summary>
    /// 剧情介绍
    /// </summary>
    private void StartInfo()
    {
        // Battle type 1 and type 2 use different intro presenters. For any other type no intro
        // starts, and the state stays START_INFO until StartInfoFinish is called.
        DefChapter.BattleData _data = Main.data.readyFight.GetBattleData();
        if (_data.type == 1)
        {
            Main.scene.fightPVE.res.fightInfo.StartInfo();
        }
        else if (_data.type == 2)
        {
            Main.scene.fightPVE.res.fightDemoInfo.StartInfo();
        }
    }

    /// <summary>
    /// 剧情介绍完成
    /// </summary>
    public void StartInfoFinish()
    {
        // The play model is started and the grid background shown before board creation is
        // requested.
        Main.scene.fightPVE.playModel.Start();
        Main.scene.fightPVE.grid.ShowBg();
        ChangePVEState(PVEDef.State.CREATE);
    }

    /// <summary>
    /// 初始创建
    /// </summary>
    private void Create()
    {
        // Creation reports back through CreateFinish, which begins the initial fall.
        Main.scene.fightPVE.create.Create();
    }

    /// <summary>
    /// 创建完成
    /// </summary>
    public void CreateFinish()
    {
        // Both the initial board and every refill reach delete checking through MOVE and
        // MoveFinish.
        ChangePVEState(PVEDef.State.MOVE);
    }

    /// <summary>
    /// 初始下落
    /// </summary>
    private void Move()
    {
        Main.scene.fightPVE.move.StartMove();
    }

    /// <summary>
    /// 初始下落完成
    /// </summary>
    private void MoveFinish()
    {

        // IsPlot is set only here and never cleared in this class. The opening plot therefore
        // plays after the first fall only, and every later fall goes to delete checking.
        if (!isPlot)
        {
            isPlot = true;
            ChangePVEState(PVEDef.State.START_PLOT);
        }
        else
        {
            ChangePVEState(PVEDef.State.CHEKC_DELETE);
        }
    }

    /// <summary>
    /// 开始剧情
    /// </summary>
    private void StartPlot()
    {
        // The plot presenter continues the flow by calling EndPlot.
        Main.scene.fightPVE.res.fightPlot.StartPlot();
    }

    /// <summary>
    /// 开始剧情完成
    /// </summary>
    public void EndPlot()
    {
        // After the plot, the initial board is checked for matches, just like any other fall.
        ChangePVEState(PVEDef.State.CHEKC_DELETE);
    }

    /// <summary>
    /// 检查消除
    /// </summary>
    private void CheckDelete()
    {
        // The delete subsystem reports through CheckDeleteFinish, passing whether it found
        // anything to remove.
        Main.scene.fightPVE.delete.Delete();
    }

    /// <summary>
    /// 检查消除完成
    /// </summary>
    public void CheckDeleteFinish(bool _isDelete)
    {
        // When gems are deleted, the recorded swap is cleared so it is not reversed. The delete
        // animation then plays, and after 0.2 s WAIT_DELETE_GEM continues the cascade.
        if (_isDelete)
        {
            Main.scene.fightPVE.swap.Clear();
            Main.scene.fightPVE.gem.DeleteAnimation();
            CreateWaitFunction(0.2f, WaitFunctionType.WAIT_DELETE_GEM);
        }
        else
        {
            // With nothing deleted, the order of checks decides what this empty pass ends: a brawl
            // gem trigger, then a buff check, then a reshuffle, then a swap that matched nothing,
            // and otherwise the action itself.
            if (Main.scene.fightPVE.playModel.IsTirggerGemDelete())
            {
                Main.scene.fightPVE.playModel.Casting();
            }
            else if (isBuffCheckDelete)
            {
                isBuffCheckDelete = false;
                BuffCheckDeletFinish();
            }
            else if (isReset)
            {
                CheckReset();
            }
            else if (Main.scene.fightPVE.swap.IsCanSwap())
            {
                // A swap still recorded here never produced a match, because the swap is cleared
                // above whenever matches are found, so it is animated back.
                ChangePVEState(PVEDef.State.SWAP_BACK);
            }
            else
            {
                ActionFinish();
            }
        }
        
    }

    /// <summary>
    /// 延迟等待宝石爆炸
    /// </summary>
    private void WaitDeleteGem()
    {
        // Buff ids 17 and 18 are triggered and their effects played after the 0.2 s animation
        // delay and before the gems are removed.
        Main.scene.fightPVE.buff.Tirgger(17);
        Main.scene.fightPVE.buff.Tirgger(18);
        Main.scene.fightPVE.skillBuffEffect.PlaySkillBuffEffect();
        ChangePVEState(PVEDef.State.DELETE_GEM);
    }

    /// <summary>
    /// 删除宝石
    /// </summary>
    private void DeleteGem()
    {
        // The serial delete count is read for the sound and the effect before delete.SerialDelete
        // runs.
        Main.scene.fightPVE.gem.DeleteGem();
        Main.sound.PlayGemDestory(Main.scene.fightPVE.delete.GetSerialDelCount());
        Main.scene.fightPVE.effect.CreateSerialDelEffect(Main.scene.fightPVE.delete.GetSerialDelCount());
        Main.scene.fightPVE.delete.SerialDelete();
    }

    /// <summary>
    /// 删除宝石完成
    /// </summary>
    public void DeleteGemFinish()
    {
        // Refill data is prepared, and dataController is settled and cleared on every cascade
        // step, so each step settles only its own deletions.
        Main.scene.fightPVE.create.DeleteCreateOfAllType();
        Main.scene.fightPVE.dataController.Settlement();
        Main.scene.fightPVE.dataController.Clear();
        Main.scene.fightPVE.delete.ClearDeleteData();
        Main.scene.fightPVE.ui.UpdateUi();
        ChangePVEState(PVEDef.State.DELETE_FIND_PATH);
        
    }

    /// <summary>
    /// 删除寻路
    /// </summary>
    private void DeleteFindPath()
    {
        // Path finding reports through DeleteFindPathFinish.
        Main.scene.fightPVE.gem.DeleteFindPath();
    }

    /// <summary>
    /// 删除寻路完成
    /// </summary>
    public void DeleteFindPathFinish()
    {
        // A 0.3 s pause separates path finding from creating the refill gems.
        CreateWaitState(0.3f, PVEDef.State.DELETE_CREATE);
    }

    /// <summary>
    /// 删除创建
    /// </summary>
    private void DeleteCreate()
    {
        // Refill creation reports through DeleteCreateFinish.
        Main.scene.fightPVE.create.DeleteCreate();
    }

    /// <summary>
    /// 删除创建完成
    /// </summary>
    public void DeleteCreateFinish()
    {
        // Refilled gems fall through MOVE, and MoveFinish returns to CHEKC_DELETE, closing the
        // cascade loop that repeats until a check deletes nothing.
        ChangePVEState(PVEDef.State.MOVE);
    }

    /// <summary>
    /// 交换宝石
    /// </summary>
    public void Swap()
    {
        // This is the public entry for a player or auto-play swap; StartSwap runs as the SWAP
        // entry step.
        ChangePVEState(PVEDef.State.SWAP);
    }
    
    /// <summary>
    /// 开始交换
    /// </summary>
    private void StartSwap()
    {
        // Swapping stays disabled until the flow returns to the NULL state.
        isCanSwap = false;
        Main.scene.fightPVE.create.DelGemSelectEffect();
        Main.scene.fightPVE.swap.EndSwapTip();
        Main.scene.fightPVE.swap.Swap();
    }

    /// <summary>
    /// 交换完成
    /// </summary>
    private void SwapFinish()
    {
        // A finished swap is checked for matches; if none are found, CheckDeleteFinish sends it to
        // SWAP_BACK.
        ChangePVEState(PVEDef.State.CHEKC_DELETE);
    }

    /// <summary>
    /// 是否可以交换
    /// </summary>
    public bool IsCanSwap()
    {
        return isCanSwap;
    }

    /// <summary>
    /// 交换返回
    /// </summary>
    private void SwapBack()
    {
        // The same swap.Swap call animates the reverse move, using the pair still held by the swap
        // subsystem.
        Main.scene.fightPVE.swap.Swap();
    }

    /// <summary>
    /// 交换返回完成
    /// </summary>
    private void SwapBackFinish()
    {
        // Clearing the swap before going idle stops the next empty delete pass from treating it as
        // a pending swap.
        Main.scene.fightPVE.swap.Clear();
        ChangePVEState(PVEDef.State.NULL);
    }

    /// <summary>
    /// 交换提示
    /// </summary>
    private void SwapTip()
    {
        // This starts the hint for an available swap in the swap subsystem.
        Main.scene.fightPVE.swap.StartSwapTip();
    }

    /// <summary>
    /// 玩家使用技能(主角操作)
    /// </summary>
    public void PlayerSkill(int _skillID, int _level)
    {
        // The call is ignored unless the skill system allows casting and it is the player's turn.
        if (Main.scene.fightPVE.skill.IsCanCasting() && Main.scene.fightPVE.player.GetCurrentPlayer() == PVEDef.Controller.PLAYER)
        {
            isCanSwap = false;
            // The SKILL entry step does nothing. The skill system continues the flow through
            // SkillCatingComplete or SkillCastingFail.
            ChangePVEState(PVEDef.State.SKILL);
            Main.scene.fightPVE.skill.ReadyCasting(_skillID , _level);
        }
    }

    /// <summary>
    /// 玩家使用技能(NPC操作)
    /// </summary>
    private void NpcSkill(int _skillID, int _level, int _col, int _row)
    {
        // An NPC skill needs the same casting check and the NPC's turn. Column and row tell the
        // skill system which gem it targets.
        if (Main.scene.fightPVE.skill.IsCanCasting() && Main.scene.fightPVE.player.GetCurrentPlayer() == PVEDef.Controller.NPC)
        {
            isCanSwap = false;
            ChangePVEState(PVEDef.State.SKILL);
            Main.scene.fightPVE.skill.NpcReadyCasting(_skillID, _level, _col, _row);
        }
    }

    /// <summary>
    /// 播放乱斗
    /// </summary>
    public void PlayModelSkill(int _skillID, int _level)
    {
        // Brawl skills skip both the casting check and the turn-owner check.
        isCanSwap = false;
        ChangePVEState(PVEDef.State.SKILL);
        Main.scene.fightPVE.skill.PlayModelReadyCasting(_skillID, _level);
    }

    /// <summary>
    /// 技能释放完成
    /// </summary>
    public void SkillCatingComplete(PVEDef.Controller _player, int _skillID, int _level, string _skillName, int _isTirggerBuff)
    {
        // The casting data is kept for SkillEffectDelay and SkillCasting, which run after the
        // waits below.
        skillCastingInfo.skillID = _skillID;
        skillCastingInfo.skillLevel = _level;
        skillCastingInfo._controller = _player;
        skillCastingInfo.isTirggerBuff = _isTirggerBuff;
        DefEffect.EffectData _data = Main.config.effect.GetEffectData(_skillID, 1);
        // Effect data is read with the skill id and a second argument of 1. Its skillStartTime
        // becomes the wait between the start effect and the gem changes.
        skillCastingInfo.effectDelay = _data.skillStartTime;
        Main.scene.fightPVE.res.head.ShowSkillNameLabel(_skillID, _skillName, _player);
        // The sequence is: wait fightSkillTipTime while the skill name shows, then
        // SkillEffectDelay plays the start effect, then wait effectDelay, then
        // SkillEffectDelayFinish changes gems and calls SkillCasting.
        CreateWaitFunction(Main.config.global.fightSkillTipTime, WaitFunctionType.SKILL_EFFECT);
    }

    /// <summary>
    /// 技能施法成功
    /// </summary>
    private void SkillCasting()
    {
        Main.scene.fightPVE.swap.EndSwapTip();
        Main.scene.fightPVE.dataController.SkillUseMagic(skillCastingInfo._controller,skillCastingInfo.skillID , skillCastingInfo.skillLevel);
        // The cooldown starts on the caster's side: the UI holds player cooldowns and the battle
        // data holds NPC cooldowns.
        if (skillCastingInfo._controller == PVEDef.Controller.PLAYER)
        {
            Main.scene.fightPVE.ui.skill.StartPlayerCd(skillCastingInfo.skillID);
        }
        else if (skillCastingInfo._controller == PVEDef.Controller.NPC)
        {
            Main.scene.fightPVE.data.StartNpcSkillCd(skillCastingInfo.skillID);
        }
       
        // Only the value 1 triggers buff ids 2, 20, 3 and 21; any other value triggers none of
        // them.
        if (skillCastingInfo.isTirggerBuff == 1)
        {
            Main.scene.fightPVE.buff.Tirgger(2);
            Main.scene.fightPVE.buff.Tirgger(20);
            Main.scene.fightPVE.buff.Tirgger(3);
            Main.scene.fightPVE.buff.Tirgger(21);
        }
        // The settlement is applied and cleared before effects play and the UI refreshes, so the
        // UI shows the result of the skill.
        Main.scene.fightPVE.dataController.Settlement();
        Main.scene.fightPVE.dataController.Clear();
        Main.scene.fightPVE.skillBuffEffect.PlaySkillBuffEffect();
        // SkillID and skillLevel are zeroed, but _controller stays set because the guide check
        // below reads it.
        skillCastingInfo.skillID = 0;
        skillCastingInfo.skillLevel = 0;
        Main.scene.fightPVE.ui.UpdateUi();
        if (skillCastingInfo._controller == PVEDef.Controller.PLAYER)
        {
            Main.guide.SkillNext();
        }
        // The gems the skill changed then go through the normal delete cascade.
        ChangePVEState(PVEDef.State.CHEKC_DELETE_SKILL);
    }

    /// <summary>
    /// 技能施法失败
    /// </summary>
    public void SkillCastingFail()
    {
        // On failure, selection, skill, data, delete and effect state are all cleared, and going
        // to NULL lets the player swap again.
        Main.scene.fightPVE.create.DelGemSelectEffect();
        Main.scene.fightPVE.skill.Clear();
        Main.scene.fightPVE.dataController.Clear();
        Main.scene.fightPVE.delete.Clear();
        Main.scene.fightPVE.skillBuffEffect.data.Clear();
        skillCastingInfo.skillID = 0;
        skillCastingInfo.skillLevel = 0;
        ChangePVEState(PVEDef.State.NULL);
    }

    /// <summary>
    /// 技能表现延时
    /// </summary>
    private void SkillEffectDelay()
    {
        // The selection marker is removed and the start effect and sound play before the timed
        // wait for effectDelay.
        Main.scene.fightPVE.create.DelGemSelectEffect();
        Main.scene.fightPVE.skillBuffEffect.PlaySkillStartEffect();
        Main.scene.fightPVE.skillBuffEffect.PlayEffectSound(skillCastingInfo.skillID, 1);
        CreateWaitFunction(skillCastingInfo.effectDelay, WaitFunctionType.SKILL_EFFECT_FINISH);
    }
    
    /// <summary>
    /// 技能表现延时完成
    /// </summary>
    private void SkillEffectDelayFinish()
    {
        // Gem types are changed before SkillCasting settles, so the delete check that follows sees
        // the changed board.
        Main.scene.fightPVE.gem.ChangeType();
        SkillCasting();
    }
    
    /// <summary>
    /// 是否有可消除的宝石(重排)
    /// </summary>
    private bool IsReset()
    {
        //没有可交换的宝石
        if (!Main.scene.fightPVE.swap.IsHaveSwapGem())
        {
            //进行重排
            return true;
        }
        // A reshuffle is needed only when the swap subsystem reports no swappable gem; any
        // available swap keeps the board.
        return false;
    }

    /// <summary>
    /// 检查重排
    /// </summary>
    private void CheckReset()
    {
        if (IsReset())
        {
            // RESET shows the tip and, after 1.5 s, reshuffles; ResetFinish then returns to delete
            // checking.
            ChangePVEState(PVEDef.State.RESET);
        }
        else
        {
            // IsReset is cleared only once the board has a move. After a reshuffle it stays true,
            // so the empty delete pass comes back here to check the new board.
            isReset = false;
            if (IsCanAction())
            {
                // IsNewAction lets the AI or player input start only once per action; later passes
                // with the flag false do nothing here.
                if (isNewAction)
                {
                    isNewAction = false;
                    ChangeAIState();
                }

            }
            else
            {
                // A controller that cannot act, for example while stunned by a buff, ends its
                // action without making a move.
                ActionFinish();
            }
        }
    }

    /// <summary>
    /// 重排
    /// </summary>
    private void Reset()
    {
        // The reshuffle tip shows for the 1.5 s wait before the board is rearranged.
        Main.scene.fightPVE.res.head.resetTip.Open();
        CreateWaitFunction(1.5f, PVEController.WaitFunctionType.RESET_WAIT);
    }

    /// <summary>
    /// 重排等待结束
    /// </summary>
    private void ResetWaitFinish()
    {
        // IsReset is set before the reshuffle, so the delete pass after ResetFinish routes back to
        // CheckReset.
        isReset = true;
        Main.scene.fightPVE.dataController.Clear();
        Main.scene.fightPVE.swap.Clear();
        Main.scene.fightPVE.delete.Clear();
        Main.scene.fightPVE.gem.reset.AddResetCount();
        // The reset subsystem calls ResetFinish when the rearrangement is done.
        Main.scene.fightPVE.gem.reset.Reset();
    }

    /// <summary>
    /// 重排结束
    /// </summary>
    public void ResetFinish()
    {
        ChangePVEState(PVEDef.State.CHEKC_DELETE);
    }

    /// <summary>
    /// 改变AI状态
    /// </summary>
    private void ChangeAIState()
    {
        // The NPC gets a 0.3 s pause before the AI step; the player gets a zero wait, which still
        // defers AI to the next Run call.
        PVEDef.Controller _controller = Main.scene.fightPVE.player.GetCurrentPlayer();
        float _time = 0;
        if (_controller == PVEDef.Controller.NPC)
        {
            _time = 0.3f;
        }
        CreateWaitState(_time, PVEDef.State.AI);
    }

    /// <summary>
    /// 电脑AI操作
    /// </summary>
    private void AI()
    {
        // The AI check runs for both sides, with true for the NPC and false for the player, and
        // both report through AIFinish.
        PVEDef.Controller _controller = Main.scene.fightPVE.player.GetCurrentPlayer();
        if (_controller == PVEDef.Controller.NPC)
        {
            Main.scene.fightPVE.ai.StartCheckAI(true);
        }
        else if (_controller == PVEDef.Controller.PLAYER)
        {
            Main.scene.fightPVE.ai.StartCheckAI(false);
        }
    }

    /// <summary>
    /// AI操作完成
    /// </summary>
    public void AIFinish()
    {
        // Setting playerTime starts the SWAP_TIP_TIME countdown that Run checks while idle.
        playerTime = Time.time;//计数器清零
        Main.scene.fightPVE.dataController.Clear();
        PVEDef.Controller _controller = Main.scene.fightPVE.player.GetCurrentPlayer();
        if (_controller == PVEDef.Controller.NPC)
        {
            // A skill id of 0 means the AI chose a swap instead of a skill.
            int _skillID = Main.scene.fightPVE.ai.GetCastingSkill();
            if (_skillID == 0)
            {
                List<PVEDef.GemSimpleData> _gems = Main.scene.fightPVE.ai.GetSwapGem(true);
                // The first entry of the returned list gets the selection marker, so the list must
                // hold at least one gem or indexing throws.
                Main.scene.fightPVE.create.AddGemSelectEffect(_gems[0].col, _gems[0].row, _controller);
                CreateWaitFunction(1f, PVEController.WaitFunctionType.SHOW_AI_SWAP);
            }
            else
            {
                // Entering NULL first sets isCanSwap to true; NpcSkill then clears it and moves to
                // SKILL if casting is allowed.
                ChangePVEState(PVEDef.State.NULL);
                Vector2 _gemPos = Main.scene.fightPVE.ai.GetSkillGemPos();
                // The NPC skill is cast at level 1. The gem position's x becomes the column and y
                // the row, both truncated to int.
                NpcSkill(_skillID, 1, (int)_gemPos.x, (int)_gemPos.y);
            }
        }
        else if (_controller == PVEDef.Controller.PLAYER)
        {
            // On the player's turn the guide starts and the controller goes idle for input. With
            // auto play on, the AI's suggested swap is shown and then performed.
            Main.guide.StartGuide();
            ChangePVEState(PVEDef.State.NULL);
            if (Main.scene.fightPVE.isAutoPlay)
            {
                List<PVEDef.GemSimpleData> _gems = Main.scene.fightPVE.ai.GetSwapGem(false);
                Main.scene.fightPVE.create.AddGemSelectEffect(_gems[0].col, _gems[0].row, _controller);
                CreateWaitFunction(1f, PVEController.WaitFunctionType.SHOW_AI_SWAP);
            }
        }
    }

    /// <summary>
    /// 展示AI操作延时
    /// </summary>
    private void AIShowSwapFinish()
    {
        // After the 1 s display, the swap is taken again from the AI and handed to swap.AutoSwap.
        Main.scene.fightPVE.swap.AutoSwap(Main.scene.fightPVE.ai.GetSwapGemAgain());
    }

    /// <summary>
    /// 玩家复活
    /// </summary>
    private void Revive()
    {
        if (Main.scene.fightPVE.player.revive.IsCanRevive())
        {
            Main.scene.fightPVE.player.revive.Open();
            // When offline, the revive dialog still opens and a reconnect is requested with the
            // revive type. On completion PVENetController calls ReConnectRevive, which here only
            // logs.
            if (!Main.scene.fightPVE.netController.IsConnect())
            {
                Main.scene.fightPVE.netController.ReConnectRevive();
            }
        }
        else
        {
            FinishBattle(false);
        }
    }

    /// <summary>
    /// 复活完成
    /// </summary>
    public void ReviveFinish(bool _isRevive)
    {
        // IsStartActionPlayModel tells where the loss happened: inside a turn-start brawl, the
        // turn start resumes; otherwise Action continues the normal flow.
        if (_isRevive)
        {
            Main.scene.fightPVE.ui.UpdateUi();
            if (isStartActionPlayModel)
            {
                StartActionPlayModelCheckOver();
            }
            else
            {
                Action();
            }
        }
        else
        {
            FinishBattle(false);
        }
    }
    
    /// <summary>
    /// 重连后复活
    /// </summary>
    public void ReConnectRevive()
    {
        Debug.Log("ReConnectRevive connect ok");
    }

    /// <summary>
    /// 检查是否开始开始新回合 
    /// (判断消除、BUFF、换宝石以及玩家是否要使用技能的检查都结束->检查动作次数再开始新回合-> 开始新回合(如果还能开始的话)、触发回合开始BUFF、启动剧情等)
    /// </summary>
    private void StartAction()
    {
        // When no round plot triggers, the turn starts at once through EndActionPlot.
        if (!Main.scene.fightPVE.plot.IsTirggerRoundPlot())
        {
            EndActionPlot();
        }
        else
        {
            // ChangePVEState has no branch for START_ROUND_PLOT, so only the state is stored, and
            // the flow resumes when EndActionPlot is called.
            ChangePVEState(PVEDef.State.START_ROUND_PLOT);
        }
    }

    /// <summary>
    /// 结束剧情继续运行游戏
    /// </summary>
    public void EndActionPlot()
    {
        // IsNewAction is set so that the CheckReset reached after the turn-start delete pass
        // starts AI or player input.
        isNewAction = true;
        if (Main.scene.fightPVE.playModel.IsTirggerStartAction())
        {
            Debug.Log("触发乱斗");
            isStartActionPlayModel = true;
            // The brawl is cast and the winner checked immediately, with no wait in between.
            Main.scene.fightPVE.playModel.Casting();
            Main.scene.fightPVE.ui.UpdateUi();
            StartActionWaitPlayModelFinish();
        }
        else
        {
            StartActionPlayModelCheckOver();
        }
    }

    /// <summary>
    /// 等待乱斗完成
    /// </summary>
    private void StartActionWaitPlayModelFinish()
    {
        // A NULL winner means the battle goes on. Any winner ends it through GameOver, and an NPC
        // win there can still lead to a revive.
        PVEDef.Controller _controller = Main.scene.fightPVE.data.GetWinPlayer();
        if (_controller == PVEDef.Controller.NULL)
        {
            StartActionPlayModelCheckOver();
        }
        else
        {
            GameOver(_controller);
        }
    }

    /// <summary>
    /// 乱斗播放完成真正开始新回合
    /// </summary>
    private void StartActionPlayModelCheckOver()
    {
        Debug.Log("StartAction !!!!");
        isStartActionPlayModel = false;
        Main.scene.fightPVE.dataController.AddActiveCount();
        // A new action is counted, buff id 1 fires, and its settlement is applied before the head
        // display switches to the current player.
        Main.scene.fightPVE.buff.Tirgger(1);
        Main.scene.fightPVE.dataController.Settlement();
        Main.scene.fightPVE.dataController.Clear();
        Main.scene.fightPVE.res.head.ChangeActiveRound(Main.scene.fightPVE.player.GetCurrentPlayer());
        Main.scene.fightPVE.skillBuffEffect.PlaySkillBuffEffect();
        Main.scene.fightPVE.ui.UpdateUi();
        // The turn start ends with a delete pass flagged as a buff check. When that pass deletes
        // nothing, CheckDeleteFinish routes to BuffCheckDeletFinish.
        BuffCheckDelete();
    }
    
    /// <summary>
    /// 结束当前player的回合动作(结算判断是否回合开始、清除skillbuff回合数.....--->开始新回合)
    /// </summary>
    private void EndAction()
    {
        // Buff id 19 fires and is settled before buff skipping, round countdown and deletion.
        Main.scene.fightPVE.buff.Tirgger(19);
        Main.scene.fightPVE.dataController.Settlement();
        Main.scene.fightPVE.dataController.Clear();
        Main.scene.fightPVE.buff.Skip();
        Main.scene.fightPVE.buff.RoundDelay();
        Main.scene.fightPVE.buff.Delete();
        Main.scene.fightPVE.buff.Clear();
        Main.scene.fightPVE.delete.Clear();
        Main.scene.fightPVE.skill.Clear();
        
        // CurrentRound goes from 0 to 1 after the first action and from 1 to 2 after the second,
        // which resets it to 0 and adds a round. For example, after four player changes, round is
        // 2, and cooldowns have ticked twice.
        currentRound ++;
        if (currentRound == 2)
        {
            currentRound = 0;
            round ++;
            Debug.Log(" 第 " + round.ToString() + "回合结束 !");
            Main.scene.fightPVE.ui.skill.UpdatePlayerCd();
            Main.scene.fightPVE.data.UpdateNpcSkillCd();
        }
        Main.scene.fightPVE.skillBuffEffect.PlaySkillBuffEffect();
        Main.scene.fightPVE.ui.UpdateUi();
    }

    /// <summary>
    /// 一次回合动作结束(判断游戏结束->回合开始前一系列检查动作)
    /// </summary>
    private void ActionFinish()
    {
        // The first ActionFinish comes after the initial board settles and starts the first turn
        // without checking for a winner.
        if (!isStartPVE)
        {
            isStartPVE = true;
            Main.scene.fightPVE.player.CheckFirst();
            Main.scene.fightPVE.delete.Clear();
            Main.scene.fightPVE.equip.Check();
            StartAction();
        }
        else
        {
           
            // Every later action first checks for a winner; with none, Action decides who moves
            // next.
            PVEDef.Controller _controller = Main.scene.fightPVE.data.GetWinPlayer();
            if (_controller == PVEDef.Controller.NULL)
            {
                Action();
            }
            else
            {
                GameOver(_controller);
            }
        }
    }
    
    /// <summary>
    /// 回合动作
    /// </summary>
    private void Action()
    {
        PVEDef.Controller _controller = PVEDef.Controller.NULL;
        PVEDef.ChangePlayerData _playerData = Main.scene.fightPVE.player.IsChangePlayer();
        // When the player does not change, the same controller acts again: the again tip shows,
        // the NPC waits 1 s, and the player continues immediately.
        if (_playerData.isChange)
        {
            EndAction();
            Main.scene.fightPVE.player.Change();
            _controller = Main.scene.fightPVE.player.GetCurrentPlayer();
            // The wait before the next turn start is 0.5 s for the player and 1 s for the NPC.
            float _time = 0.5f;
            if (_controller == PVEDef.Controller.NPC)
            {
                _time = 1f;
            }
            CreateWaitFunction(_time, PVEController.WaitFunctionType.START_ACTION);
        }
        else
        {
            _controller = Main.scene.fightPVE.player.GetCurrentPlayer();
            Main.scene.fightPVE.ui.tip.OpenAgainTip();
            if (_controller == PVEDef.Controller.NPC)
            {
                CreateWaitFunction(1f, PVEController.WaitFunctionType.ACTION_AGAIN);
            }
            else if (_controller == PVEDef.Controller.PLAYER)
            {
                ActionAgain();
            }
            
        }
    }

    /// <summary>
    /// 回合动作再次(额外动作)
    /// </summary>
    private void ActionAgain()
    {
        // Buff ids 10 and 11 fire for an extra action. IsNewAction is set so that CheckReset
        // starts input for it.
        Main.scene.fightPVE.buff.Tirgger(10);
        Main.scene.fightPVE.buff.Tirgger(11);
        isNewAction = true;
        Main.scene.fightPVE.dataController.AddActiveCount();
        Main.scene.fightPVE.delete.Clear();
        Main.scene.fightPVE.skill.Clear();
        Main.scene.fightPVE.buff.Clear();
        Main.scene.fightPVE.dataController.Clear();
        Main.scene.fightPVE.skillBuffEffect.PlaySkillBuffEffect();
        CheckReset();
    }

    /// <summary>
    /// 检测是否可继续回合
    /// </summary>
    private bool IsCanAction()
    {
        // A stunned current controller cannot act; CheckReset then ends its action.
        if (Main.scene.fightPVE.buff.IsStateDizzy(Main.scene.fightPVE.player.GetCurrentPlayer()))
        {
            Debug.Log("晕眩中......");
            return false;
        }
        return true;
    }
    
    /// <summary>
    /// BUFF检查消除
    /// </summary>
    private void BuffCheckDelete()
    {
        // IsBuffCheckDelete marks this delete pass, so its empty result goes to
        // BuffCheckDeletFinish instead of ending the action.
        isBuffCheckDelete = true;
        ChangePVEState(PVEDef.State.CHEKC_DELETE);
    }

    /// <summary>
    /// BUFF检查完成结束
    /// </summary>
    private void BuffCheckDeletFinish()
    {
        isBuffCheckDelete = false;
        Main.scene.fightPVE.delete.Clear();
        // Buffs resolved at turn start may already have decided the battle, so the winner is
        // checked before the board is checked for a reshuffle.
        PVEDef.Controller _controller = Main.scene.fightPVE.data.GetWinPlayer();
       
        if (_controller == PVEDef.Controller.NULL)
        {
            CheckReset();
        }
        else
        {
            GameOver(_controller);
        }
    }

    /// <summary>
    /// 游戏结束
    /// </summary>
    private void GameOver(PVEDef.Controller _winner)
    {
        // A player win finishes the battle. An NPC win goes to REVIVE, which offers a revive or
        // ends with a loss. A NULL winner does nothing.
        if (_winner == PVEDef.Controller.PLAYER)
        {
            Debug.Log("PVE GAME OVER : WINNER PLAYER !!!");
            FinishBattle(true);
        }
        else if (_winner == PVEDef.Controller.NPC)
        {
            Debug.Log("PVE GAME OVER : WINNER NPC !!!");
            ChangePVEState(PVEDef.State.REVIVE);
        }
        
    }

    /// <summary>
    /// 结算战斗
    /// </summary>
    private void FinishBattle(bool _isWin)
    {
        PVEDef.PlayerData _playerData =  Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.PLAYER);
        PVEDef.PlayerData _npcData = Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.NPC);
        if (_isWin)
        {
            // The loser's health bar is set to zero before the result is sent.
            Main.scene.fightPVE.res.head.npcHpBar.SetHp(0, _npcData.totalHp);
        }
        else
        {
            Main.scene.fightPVE.res.head.playerHpBar.SetHp(0, _playerData.totalHp);
        }
        // When connected, the result is sent now. Otherwise PVENetController stores the outcome,
        // reconnects, and then calls ReConnectFinishBattle, which sends the same command.
        if (Main.scene.fightPVE.netController.IsConnect())
        {
            Main.cmd.chapter.FinishBattlePVE(Main.data.readyFight.GetInstanceId(), _playerData, _npcData, GetPveTime(), round, _isWin, 0);
        }
        else
        {
            Main.scene.fightPVE.netController.ReConnectFinishBattle(_isWin);
        }
    }

    /// <summary>
    /// 重连结算
    /// </summary>
    public void ReConnectFinishBattle(bool _isWin)
    {
        PVEDef.PlayerData _playerData = Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.PLAYER);
        PVEDef.PlayerData _npcData = Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.NPC);
        // The player and NPC data are read again at send time, and GetPveTime still counts the
        // reconnect delay.
        Main.cmd.chapter.FinishBattlePVE(Main.data.readyFight.GetInstanceId(), _playerData, _npcData, GetPveTime(), round, _isWin, 0);
    }

    /// <summary>
    /// 重新开始完成
    /// </summary>
    public void RestartComplete()
    {
        // The restart count is raised, and buffs, reshuffle count, battle data, play model,
        // cooldowns and revive state are all reset before Start(true) recreates the board.
        Main.scene.fightPVE.data.AddPlayerRestartCount();
        Main.scene.fightPVE.buff.DeleteAll(PVEDef.Controller.PLAYER);
        Main.scene.fightPVE.buff.DeleteAll(PVEDef.Controller.NPC);
        Main.scene.fightPVE.gem.reset.Clear();
        Main.scene.fightPVE.data.InitData();
        Main.scene.fightPVE.playModel.InitPlayModel();
        Main.scene.fightPVE.ui.skill.ClearPlayerCd();
        Main.scene.fightPVE.data.ClearNpcSkillCd();
        Main.scene.fightPVE.player.revive.Reset();
        Main.scene.fightPVE.playModel.Reset();
        Start(true);
    }

    /// <summary>
    /// 重新开始失败
    /// </summary>
    public void RestartFail()
    {
        // The restart failure alert text comes from language entry 1023.
        Main.tips.AlertTip(Main.config.language.GetInfoByIndex(1023), null, "提示");
    }



    /// <summary>
    /// 获取当前回合
    /// </summary>
    public int GetRound()
    {
        // Round counts only completed full rounds, so it is 0 throughout the first round.
        return round;
    }
    
    /// <summary>
    /// 获取战斗时间
    /// </summary>
    public float GetPveTime()
    {
        // Elapsed time is measured from the last InitController call, not from Start, so a restart
        // does not reset it.
        return Time.time - PVETime;
    }
}
