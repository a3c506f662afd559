/*
 * Runs the fight scene. Awake builds one instance of each fight subsystem and exposes them as
 * public fields. Start registers the scene as Main.scene.fight and currentScene, reads whether the
 * fight is PVP and starts it. Other classes reach the subsystems through Main.scene.fight, so
 * these fields must exist before Start registers the scene. Run passes the frame time to only one
 * of the two controllers, chosen by isPVP and only while isRun is set, and it always passes the
 * time to effects, skill buff effects and UI. Destroy tears down each subsystem and sets its field
 * to null.
 */
using UnityEngine;

public class SceneFight : SceneBase
{
    public FightController controller;          //控制器
    public FightController_PVP_List pvpController;
    public FightData data;                      //数据
    public FightGem gem;                        //宝石
    public FightCreate create;                  //生成宝石
    public FightMove move;                      //移动选中宝石
    public FightSwap swap;                      //交换宝石
    public FightSwapCheck swapCheck;            //检测能否交换宝石
    public FightSkill skill;                    //技能
    public PVPSkillBuffEffect skillBuffEffect;  //技能buff表演
    public FightDeleteNew deleteNew;            //新的消除机制
    public FightEffect effect;                  //特效
    public FightBuff buff;                      //BUFF
    public FightEquip equip;                    //装备
    public FightUi ui;                          //UI
    public FightAi ai;                          //人机
    public FightModel model;                    //模块
    public FightUiObj uiObj;
    public FightMap map;                        //宝石位置移动方式类型
    public FightBirth birth;                    //出身点
    /// <summary>
    /// Gates only the controller ticks; StartFight and ContinueFight set it, and EndFight and
    /// PauseFight clear it, while effects and UI keep running.
    /// </summary>
    bool isRun = false;
    /// <summary>
    /// Stays false until Start reads it, and it decides which controller is started and ticked.
    /// </summary>
    bool isPVP = false;

    protected override void Awake()
    {
        base.Awake();
        // Caps rendering at 60 frames per second.
        Application.targetFrameRate = 60;
        //宝石对象层
        GameObject gemLayer = GameObject.Find("GemLayer");
        //特效对象层
        GameObject effLayer = GameObject.Find("EffectLayer");

        //UIOBJ
        uiObj = GetComponent<FightUiObj>();

        //控制器
        controller = new FightController();
        //pvp控制器
        pvpController = new FightController_PVP_List();
        //数据
        data = new FightData();
        //宝石
        gem = new FightGem();
        //生成宝石
        create = new FightCreate(gemLayer);
        //移动宝石
        move = new FightMove();
        //交换宝石
        swap = new FightSwap();
        //判断移动能否交换宝石
        swapCheck = new FightSwapCheck();
        //技能
        skill = new FightSkill();
        //消除
        deleteNew = new FightDeleteNew();
        //特效
        effect = new FightEffect(transform.GetComponent<FightEffectObj>(), effLayer);
        //BUFF
        buff = new FightBuff();
        //装备
        equip = new FightEquip();
        //UI
        ui = new FightUi(uiObj);
        //AI
        ai = new FightAi();
        //模块
        model = new FightModel();
        //宝石位置移动方式
        map = new FightMap();
        //出生点
        birth = new FightBirth();

        skillBuffEffect = new PVPSkillBuffEffect();
    }

    protected override void Start()
    {
        base.Start();
        //绑定到场景中途
        if (Main.scene != null)
        {
            Debug.Log("Start SceneFight !");
            // Registration comes before StartFight because subsystems and StartFight reach this
            // scene through Main.scene.fight.
            Main.scene.fight = this;
            Main.scene.currentScene = this;

            //是否是pvp
            isPVP = Main.data.readyFight.IsPVP();

            if (ui != null)
            {
                // The UI is initialised before the fight starts.
                ui.InitUi();
            }

            //开始战斗
            StartFight();
        }
    }

    //销毁
    public override void Destroy()
    {
        if (buff != null)
        {
            buff.Destroy();
            buff = null;
        }
        if (effect != null)
        {
            effect.Destroy();
            effect = null;
        }
        if (equip != null)
        {
            equip.Destroy();
            equip = null;
        }
        if (gem != null)
        {
            gem.Destroy();
            gem = null;
        }
        if (ui != null)
        {
            ui.Destroy();
            ui = null;
        }
        if (skill != null)
        {
            skill.Destroy();
            skill = null;
        }
        if (create != null)
        {
            create.Destroy();
            create = null;
        }
        if (move != null)
        {
            move.Destroy();
            move = null;
        }
        if (swap != null)
        {
            swap.Destroy();
            swap = null;
        }
        if (swapCheck != null)
        {
            swapCheck.Destroy();
            swapCheck = null;
        }
        if (data != null)
        {
            data.Destroy();
            data = null;
        }
        if (deleteNew != null)
        {
            deleteNew.Destroy();
            deleteNew = null;
        }
        if (controller != null)
        {
            controller.Destroy();
            controller = null;
        }
        if (pvpController != null)
        {
            pvpController.Destroy();
            pvpController = null;
        }
        if (ai != null)
        {
            ai.Destroy();
            ai = null;
        }
        if (model != null)
        {
            model.Destroy();
            model = null;
        }
        if (map != null)
        {
            map.Destroy();
            map = null;
        }
        if (birth != null)
        {
            birth.Destroy();
            birth = null;
        }
        if (skillBuffEffect != null)
        {
            skillBuffEffect.Destroy();
            skillBuffEffect = null;
        }

        // The base teardown runs last, after every subsystem has been released.
        base.Destroy();
    }

    //执行
    public override void Run(float _time)
    {
        base.Run(_time);

        if (isRun)
        {
            // Only one controller ticks per frame, the plain one outside PVP and the PVP list in
            // PVP.
            if (controller != null && !isPVP)
            {
                controller.Run(_time);
            }
            else if (pvpController != null && isPVP)
            {
                pvpController.Run(_time);
            }
        }
        if (effect != null)
        {
            effect.Run(_time);
        }
        if(skillBuffEffect != null)
        {
            skillBuffEffect.Run(_time);
        }
        if (ui != null)
        {
            ui.Run(_time);
        }
    }

    public override void UpdateUi()
    {

    }

    public void StartFight()
    {
        isRun = true;

        if (data != null)
        {
            data.InitFightData();
            // Reached through Main.scene.fight rather than the ui field, so it relies on Start
            // having registered this scene.
            Main.scene.fight.ui.head.InitHpData();
        }
        if (controller != null && !isPVP)
        {
            // Each StartFight call reinitialises the fight data and the chosen controller before
            // starting it with false.
            controller.Init();
            controller.Start(false);
        }
        else if (pvpController != null && isPVP)
        {
            pvpController.Init();
            pvpController.Start(false);
        }
    }

    public void EndFight()
    {
        isRun = false;
    }

    public void PauseFight()
    {
        // Has the same effect as EndFight; ContinueFight resumes the controller ticks.
        isRun = false;
    }

    public void ContinueFight()
    {
        isRun = true;
    }

    public bool IsRun()
    {
        return isRun;
    }

    public bool IsPVP()
    {
        return isPVP;
    }

    public void FinishBattle(ProtocolClient.SC_FinishStage _data)
    {
        // The finish data is not read; this only stops the controller ticks.
        EndFight();
    }
}
