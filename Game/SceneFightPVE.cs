/*
 * Unity scene component for a single-player fight. Awake creates every fight subsystem as a plain
 * object, Start registers this instance as Main.scene.fightPVE and currentScene and initializes
 * the subsystems, and Run advances them each tick. The end of a battle runs in two steps. First,
 * FinishBattle with a server result greys the loser's head, shakes the screen and shows an effect.
 * One second later the parameterless FinishBattle opens the result panel or returns to the UI
 * scene, depending on the battle type.
 */
using UnityEngine;

public class SceneFightPVE : SceneBase
{
    public UIInviteDialog inviteDia;

    public SceneFightPVEUiRes res;

    public PVEAi ai;
    public PVEBirth birth;
    public PVEBuff buff;
    public PVEController controller;
    public PVENetController netController;
    public PVECreate create;
    public PVEData data;
    public PVEDataController dataController;
    public PVEDelete delete;
    public PVEEffect effect;
    public PVEGem gem;
    public PVEGrid grid;
    public PVEModel model;
    public PVEMove move;
    public PVEPlayer player;
    public PVERun run;
    public PVESkill skill;
    public PVEStory stroy;
    public PVESwap swap;
    public PVEEquip equip;
    public PVEPlayModel playModel;
    public PvePlot plot;
    public PVESkillBuffEffect skillBuffEffect;

    public PVEUi ui;

    public bool isAutoPlay = false;


    protected override void Awake()
    {
        base.Awake();

        Application.targetFrameRate = 60;
        // The UI resources come from a component on the same GameObject; Start and the finish
        // methods read through res.
        res = GetComponent<SceneFightPVEUiRes>();

        ai = new PVEAi();
        birth = new PVEBirth();
        buff = new PVEBuff();
        controller = new PVEController();
        netController = new PVENetController();
        create = new PVECreate();
        data = new PVEData();
        dataController = new PVEDataController();
        delete = new PVEDelete();
        effect = new PVEEffect();
        gem = new PVEGem();
        grid = new PVEGrid();
        model = new PVEModel();
        move = new PVEMove();
        player = new PVEPlayer();
        run = new PVERun();
        skill = new PVESkill();
        stroy = new PVEStory();
        swap = new PVESwap();
        equip = new PVEEquip();
        playModel = new PVEPlayModel();
        plot = new PvePlot();
        skillBuffEffect = new PVESkillBuffEffect();
        ui = new PVEUi();
    }

    protected override void Start()
    {
        base.Start();

        // Without Main.scene nothing is registered or initialized, so the fight never starts.
        if (Main.scene != null)
        {
            Debug.Log("Start SceneFightPVE !");
            // Registration comes before StartFight so that code reaching the fight through
            // Main.scene.fightPVE, as the play-model classes do, finds this instance.
            Main.scene.fightPVE = this;
            Main.scene.currentScene = this;
            var cameraObj = Camera.main.gameObject;
            cameraObj.SetActive(false);
            cameraObj.SetActive(true);

            Main.guide.SetParent(res.uiRoot, res.effectLayer);

            StartFight();
        }
    }

    /// <summary>
    /// Each subsystem is destroyed and its field nulled, the stored server result is dropped, and
    /// the base teardown runs last.
    /// </summary>
    public override void Destroy()
    {
        ai.Destroy();
        ai = null;

        birth.Destroy();
        birth = null;

        buff.Destroy();
        buff = null;

        controller.Destroy();
        controller = null;

        netController.Destroy();
        netController = null;

        create.Destroy();
        create = null;

        data.Destroy();
        data = null;

        dataController.Destroy();
        dataController = null;

        delete.Destroy();
        delete = null;

        effect.Destroy();
        effect = null;

        gem.Destroy();
        gem = null;

        grid.Destroy();
        grid = null;

        model.Destroy();
        model = null;

        move.Destroy();
        move = null;

        player.Destroy();
        player = null;

        run.Destroy();
        run = null;

        skill.Destroy();
        skill = null;

        stroy.Destroy();
        stroy = null;

        swap.Destroy();
        swap = null;

        equip.Destroy();
        equip = null;

        playModel.Destroy();
        playModel = null;

        plot.Destroy();
        plot = null;

        skillBuffEffect.Destroy();
        skillBuffEffect = null;

        ui.Destroy();
        ui = null;

        gameOverData = null;

        base.Destroy();
    }

    public override void Run(float _time)
    {
        base.Run(_time);

        // Swap and controller advance only while run reports running; skill-buff effects and
        // general effects update on every tick.
        if (run.IsRun())
        {
            swap.Run(_time);
            controller.Run(_time);
        }
        skillBuffEffect.Run(_time);
        effect.Run(_time);
    }


    void StartFight()
    {
        // Runs the initializers in this fixed sequence and starts the controller last; all the
        // objects exist already, because Unity runs Awake before Start.
        equip.InitEquip();
        data.InitData();
        grid.InitGrid();
        birth.InitBirth();
        gem.InitGem();
        playModel.InitPlayModel();
        skillBuffEffect.InitEffect();
        ui.InitUi();
        controller.InitController();
        controller.Start(false);
    }

    /// <summary>
    /// Server result of the finished stage. It is set by FinishBattle(SC_FinishStage) and read by
    /// the parameterless FinishBattle, so the result must be stored first.
    /// </summary>
    ProtocolClient.SC_FinishStage gameOverData = null;

    /// <summary>
    /// 战斗结束
    /// </summary>
    public void FinishBattle(ProtocolClient.SC_FinishStage _buff)
    {
        gameOverData = _buff;

        // Any winner other than PLAYER takes the loss branch and greys the player's head.
        PVEDef.Controller winner = data.GetWinPlayer();
        if (winner == PVEDef.Controller.PLAYER)
        {
            //胜利

            //NPC头像灰掉
            TweenColor.Begin(Main.scene.fightPVE.res.head.npcHead.gameObject, 0.5f, Color.gray);

            Main.scene.fightPVE.res.head.GameOverEffectObj.transform.localPosition = new Vector3(97, 461, 0);
        }
        else
        {
            //失败
            //玩家头像灰掉
            TweenColor.Begin(Main.scene.fightPVE.res.head.playerHead.gameObject, 0.5f, Color.gray);

            Main.scene.fightPVE.res.head.GameOverEffectObj.transform.localPosition = new Vector3(52, -391, 0);
        }

        //全屏幕抖动
        Main.scene.fightPVE.res.head.uiCamera.Shock();

        //开始播放结束效果
        GameOverEffectStart();
    }

    public void GameOverEffectStart()
    {
        Main.scene.fightPVE.res.head.GameOverEffectObj.SetActive(true);

        // MonoBehaviour.Invoke calls FinishBattle by name one second after the effect is shown.
        Invoke("FinishBattle", 1);
    }

    public void FinishBattle()
    {
        DefChapter.BattleData battleData = Main.data.readyFight.GetBattleData();
        // Type 1 opens the game-over panel and saves the stage and its stars when any were earned;
        // for example, star 2 saves 2 for that stage. Type 2 saves the current stage and returns
        // to the UI scene after half a second. Other types do nothing.
        if (battleData.type == 1)
        {
            PVEDef.Controller winner = data.GetWinPlayer();
            if (winner == PVEDef.Controller.PLAYER)
            {
                // Only a PLAYER or NPC winner opens the panel; the tip info and the star save run
                // either way.
                Main.scene.fightPVE.ui.gameOver.Open(controller.GetPveTime(), controller.GetRound(), true);
            }
            else if (winner == PVEDef.Controller.NPC)
            {
                Main.scene.fightPVE.ui.gameOver.Open(controller.GetPveTime(), controller.GetRound(), false);
            }

            if (ui.gameOver.gameOverTip != null)
            {
                ui.gameOver.gameOverTip.SetInfo(gameOverData);
            }

            if (gameOverData.star > 0)
            {
                Main.data.chapter.SavecurrentStageId(gameOverData.stageId, false);

                Main.data.chapter.SaveBattleData(gameOverData.stageId, (int)gameOverData.star);
            }
        }
        else if (battleData.type == 2)
        {
            Main.data.chapter.SavecurrentStageId(gameOverData.stageId, false);
            Invoke("toUIScene", 0.5f);
        }
    }

    /// <summary>
    /// Called by name through Invoke from FinishBattle.
    /// </summary>
    void toUIScene()
    {
        Main.scene.ChangeSceneState(DefScene.SceneState.UI);
    }
}
