/*
 * Runs the PVE stage page. It shows the selected stage's numbered name, icon, standing art,
 * standing effect and extra info. From there the player can open the stage list, open the stage
 * description, or start a battle after the power and skill-carry checks. Start picks the stage
 * from chapter data. When the chapter's isFromPve flag is set and stars were earned, Start first
 * shows the previous stage, and stars fly from it to a target; the last star to land switches the
 * page to the current stage. A task tip is chosen by walking task guide entries from a position
 * stored in PlayerPrefs under "TASK_ID".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiPagePve : UiPageBase
{
    public TaskInfo taskInfo;
    public GameObject objStageInfo;
    public UILabel labStageInfo;
    /// <summary>
    /// Shown while stars are flying and hidden when the first star lands.
    /// </summary>
    public GameObject objBG;
    public GameObject objFlyTo;
    /// <summary>
    /// Template that is cloned once per flying star.
    /// </summary>
    public GameObject objStar;

    public UIEventListener[] clickListeners;
    public UILabel labStageName;
    public UiPowerHandler powerHandler;
    public GameObject btnPve;
    public GameObject btnShowStage;
    public UITexture Stand;
    public UiPagePveStageList StageList;
    /// <summary>
    /// Stage the page currently shows; the description, the stage list scroll, the task tip check
    /// and the battle request all use it.
    /// </summary>
    public int battleId;

    /// <summary>
    /// Start positions of the flying stars, indexed by star number.
    /// </summary>
    private Vector3[] starPos = new Vector3[]
    {
        new Vector3(-60,-210,0),
        new Vector3(0,-190,0),
        new Vector3(60,-210,0),
    };

    public GameObject StageEffect;
    public GameObject StageImgEffect;
    public GameObject StageTitleEffect;
    public UITexture StageImgEffectTexture;

    private GameObject objStandEffect;

    private UiPagePveStageInfo stageInfo;

    /// <summary>
    /// Instantiates the "StageInfo" prefab under the UI root on first get and caches it. Setting
    /// null destroys that instance, so the next get builds a new one.
    /// </summary>
    public UiPagePveStageInfo StageInfo
    {
        get
        {
            if (stageInfo == null)
            {
                GameObject prefab = Main.netResource.GetPrefab("StageInfo");
                prefab = NGUITools.AddChild(Main.scene.ui.uiRoot.gameObject, prefab);
                stageInfo = prefab.GetComponent<UiPagePveStageInfo>();
            }
            return stageInfo;
        }
        set
        {
            if (value == null)
            {
                NGUITools.Destroy(stageInfo.gameObject);
            }
            stageInfo = value;
        }
    }

    private UiPagePveStageInfo stageInfoUi;

    /// <summary>
    /// Same lazy pattern as StageInfo, but built from the "StageInfoUI" prefab.
    /// </summary>
    public UiPagePveStageInfo StageInfoUi
    {
        get
        {
            if (stageInfoUi == null)
            {
                GameObject prefab = Main.netResource.GetPrefab("StageInfoUI");
                prefab = NGUITools.AddChild(Main.scene.ui.uiRoot.gameObject, prefab);
                stageInfoUi = prefab.GetComponent<UiPagePveStageInfo>();
            }
            return stageInfoUi;
        }
        set
        {
            if (value == null)
            {
                NGUITools.Destroy(stageInfoUi.gameObject);
            }
            stageInfoUi = value;
        }
    }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
        // Each listed button gets a press sound and routes its clicks to _objClick.
        int length = clickListeners.Length;
        for (int i = 0; i < length; i++)
        {
            Main.monoTool.AddBtnSound(clickListeners[i].gameObject, "Sound/ButtonDown");
            clickListeners[i].onClick = new UIEventListener.VoidDelegate(_objClick);
        }

        DataChapter data = Main.data.chapter;
        // 开始进来的时候显示的ID
        battleId = data.GetcurrentStageId();
        // Requests the player's power.
        Main.cmd.character.PlayerPower(Main.data.character.ID);
        if (data.isFromPve)
        {
            // With stars earned, the previous stage (bData.pre) is shown first and isFromPve stays
            // set; _moveFinished later switches to the current stage and clears the flag.
            if (data.GetLastStageStarCount() > 0)
            {
                ConfigChapter cfg = Main.config.chapter;
                DefChapter.BattleData bData = cfg.GetBattleData(battleId);
                _setStageBaseInfo(bData.pre);
            }
            else
            {
                _setStageInfo();
                Main.data.chapter.isFromPve = false;
            }
            // GetInt returns 0 for a missing key, so the stars fly unless this key was stored
            // nonzero.
            if (PlayerPrefs.GetInt("PVE_GET_GOLD_COUNT") == 0)
            {
                _startFly();
            }
        }
        else
        {
            _setStageInfo(false);
        }
        // The stage icon's click handler is bound only after 0.2 s, separately from the listener
        // loop above.
        Invoke("BindBtnClick", 0.2f);
    }


    public void BindBtnClick()
    {
        UIEventListener.Get(btnShowStage).onClick = _objClick;
    }

    public void WaitTimeStartFly()
    {
        Invoke("_startFly", 0.2f);
    }

    private void _startFly()
    {
        StartCoroutine(_starFly(Main.data.chapter.GetLastStageStarCount()));
    }

    /// <summary>
    /// Taps made while two or more touches are down are ignored. Dispatch goes by GameObject name,
    /// so renaming a button in the scene silently stops its action.
    /// </summary>
    private void _objClick(GameObject obj)
    {
        if (Input.touchCount < 2)
        {
            Main.sound.PlayBtnAudio();
            switch (obj.name)
            {
                case "btn_pve":
                    _enterPve();
                    break;
                case "btnShowStage":
                    _showStage();
                    break;
                case "btnDesc":
                    ShowDesc();
                    break;
                default:
                    break; ;
            }
        }
    }


    public override void Run(float _time)
    {
        base.Run(_time);
    }

    /// <summary>
    /// Fades the stage icon to 0.02 alpha and the title to 0 over 0.4 s, then
    /// ChangeStageAnimationEnd refills the page and fades the title back in over 0.2 s.
    /// </summary>
    public void ChangeStageAnimationStart()
    {
        TweenAlpha.Begin(btnShowStage, 0.4f, 0.02f);
        TweenAlpha.Begin(labStageName.gameObject, 0.4f, 0f);

        Invoke("ChangeStageAnimationEnd", 0.4f);
    }

    public void ChangeStageAnimationEnd()
    {
        _setStageInfo();
        TweenAlpha.Begin(labStageName.gameObject, 0.2f, 1f);
        StageEffect.SetActive(false);
    }

    /// <summary>
    /// Called by the stage list when the player picks a stage.
    /// </summary>
    public void SetCurrentStageID(int _ID)
    {
        battleId = _ID;
        _setStageInfo();
    }

    /// <summary>
    /// Null or empty text hides the extra info panel instead of showing an empty label.
    /// </summary>
    private void _setStageInfo(string stageInfo)
    {
        if (string.IsNullOrEmpty(stageInfo))
        {
            objStageInfo.SetActive(false);
        }
        else
        {
            labStageInfo.text = stageInfo;
            objStageInfo.SetActive(true);
        }
    }

    /// <summary>
    /// The base info uses battleId, while the effect texture and extra info come from
    /// GetBattlePreData(battleId). The fade sequence then refreshes the page for battleId.
    /// </summary>
    private void _setCurrentStageInfo()
    {
        ConfigChapter cfg = Main.config.chapter;
        DefChapter.BattleData BD = cfg.GetBattlePreData(battleId);
        _setStageBaseInfo(battleId);
        StageImgEffectTexture.mainTexture = Main.netResource.GetImageFromAB(BD.iconID);
        StageImgEffectTexture.MakePixelPerfect();
        string[] nameArray = BD.iconID.Split('_');
        // The icon ID is split on '_' and its second segment keys NpcPosDic. For example, "a_b"
        // looks up "b", so an ID without '_' throws here.
        StageImgEffectTexture.transform.localPosition = Main.monoTool.NpcPosDic[nameArray[1]];

        StageEffect.SetActive(true);
        ChangeStageAnimationStart();
        _setStageInfo(BD.addInfo);
    }

    /// <summary>
    /// Cancelling first means several calls within 0.5 s show the tip once.
    /// </summary>
    public void WaitTimeShowTaskTip()
    {
        CancelInvoke("ShowTaskTipInfo");
        Invoke("ShowTaskTipInfo", 0.5f);
    }

    public void ShowTaskTipInfo()
    {
        // Task tips appear only after the battle set in global.showTaskWithBattleId is finished.
        if(Main.data.chapter.GetBattleData(Main.config.global.showTaskWithBattleId).isFinish)
        {
            int curPassBattleId = Main.data.chapter.GetNotPassStageId();
            // The tip shows when this page shows the first unpassed stage, or when
            // GetNotPassStageId returns 0. Otherwise the whole tip container is hidden.
            if (battleId == curPassBattleId || curPassBattleId == 0)
            {
                _showTaskInfo();
            }
            else
            {
                HideTaskTipInfo(true);
            }
        }
    }

    public void HideTaskTipInfo(bool hideParent)
    {
        if (hideParent)
        {
            taskInfo.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            taskInfo.gameObject.SetActive(false);
        }
        // Rewinding the scale tween lets the tip's pop-in replay the next time it is shown.
        taskInfo.GetComponent<TweenScale>().ResetToBeginning();
    }

    /// <summary>
    /// Full refresh of the page for battleId. Pass false to skip the task tip check, as Start does
    /// when not coming from PVE.
    /// </summary>
    private void _setStageInfo(bool isShowTask = true)
    {
        if (isShowTask)
        {
            ShowTaskTipInfo();
        }
        ConfigChapter cfg = Main.config.chapter;
        DefChapter.BattleData BD = cfg.GetBattleData(battleId);
        _setStageBaseInfo(battleId);
        StageImgEffectTexture.mainTexture = Main.netResource.GetImageFromAB(BD.iconID);
        StageImgEffectTexture.MakePixelPerfect();
        string[] nameArray = BD.iconID.Split('_');
        StageImgEffectTexture.transform.localPosition = Main.monoTool.NpcPosDic[nameArray[1]];

        // Sets the stage icon to the same 0.02 alpha used by the fade animation.
        btnShowStage.GetComponent<UITexture>().alpha = 0.02f;
        _setStageInfo(BD.addInfo);
        labStageName.gameObject.GetComponent<TweenScale>().ResetToBeginning();
        labStageName.gameObject.GetComponent<TweenScale>().PlayForward();

        // Turning each effect off and on again reruns its enable handlers, so the effects replay
        // for the new stage.
        StageImgEffect.SetActive(false);
        StageImgEffect.SetActive(true);
        StageTitleEffect.SetActive(false);
        StageTitleEffect.SetActive(true);
    }

    /// <summary>
    /// The title is the stage's index and name joined by a dot. For example, index 3 and name
    /// "Forest" give "3.Forest". The icon is placed at the NpcPosDic entry for its ID.
    /// </summary>
    private void _setStageBaseInfo(int battleId)
    {
        ConfigChapter cfg = Main.config.chapter;
        DefChapter.BattleData BD = cfg.GetBattleData(battleId);
        int index = cfg.GetBattleIndex(battleId);
        labStageName.text = string.Format("{0}.{1}", index, BD.name);
        UITexture uiTexture = btnShowStage.GetComponent<UITexture>();
        uiTexture.mainTexture = Main.netResource.GetImageFromAB(BD.iconID);
        uiTexture.MakePixelPerfect();
        Stand.mainTexture = Main.netResource.GetImageFromAB(BD.standRes);
        _setStandEffect(BD.standRes);
        string[] nameArray = BD.iconID.Split('_');
        btnShowStage.transform.localPosition = Main.monoTool.NpcPosDic[nameArray[1]];
        _setStageInfo(BD.addInfo);
    }

    /// <summary>
    /// Any previous effect is destroyed first. A missing "effect_" + standRes prefab leaves the
    /// page with no standing effect.
    /// </summary>
    void _setStandEffect(string effectName)
    {
        if (objStandEffect != null)
            NGUITools.Destroy(objStandEffect);
        GameObject prefab = Main.netResource.GetPrefab("effect_" + effectName);
        if (prefab != null)
        {
            objStandEffect = NGUITools.AddChild(gameObject, prefab);
            objStandEffect.transform.localPosition = new Vector3(0, 25, 0);
            objStandEffect.SetActive(true);
        }
    }

    /// <summary>
    /// Returns EnterStage only while the PVE button's click is bound. While an entry is in progress
    /// the binding is cleared, so callers get null.
    /// </summary>
    public TaskInfo.ClickInfoDelegate GetEnterStage()
    {
        if (UIEventListener.Get(btnPve).onClick != null)
        {
            return EnterStage;
        }
        return null;
    }

    /// <summary>
    /// Stages listed in noTipsLevel enter at once. Otherwise "SHOW_STAGE_PANEL" (default 1)
    /// decides: 0 enters directly, and any other value opens the description.
    /// </summary>
    private void _enterPve()
    {
        if (Main.config.global.noTipsLevel.Contains(battleId))
        {
            EnterStage();
            return;
        }
        int isShowPanel = PlayerPrefs.GetInt("SHOW_STAGE_PANEL", 1);
        if (isShowPanel == 0)
        {
            EnterStage();
        }
        else
        {
            ShowDesc();
        }
    }

    public void EnterStage()
    {
        Main.guide.Next("btn_pve", true);
        // Unbinding the button blocks repeated taps while the entry is handled. Each branch that
        // stops short of a battle request rebinds it.
        SetEnterStage(false);
        UiSkillCarryTip skillCarryTip = Main.scene.ui.SkillCarryTip;
        if (skillCarryTip.IsShowTip()
            && Main.data.chapter.IsSkillCarryUnlock(battleId))
        {
            skillCarryTip.EnableByPve();
            SetEnterStage(true);
        }
        else
        {
            EnterPveStage();
        }
    }

    /// <summary>
    /// With zero power, the buy dialog opens and the button is rebound. Otherwise a battle request
    /// for battleId is sent and the button stays unbound.
    /// </summary>
    public void EnterPveStage()
    {
        if (powerHandler.CurPowerCount == 0)
        {
            powerHandler.EnterPveBuyPower();
            SetEnterStage(true);
        }
        else
        {
            Main.cmd.chapter.PlayerBattle(battleId);
        }
    }

    public void SetEnterStage(bool isEnable)
    {
        if (isEnable)
        {
            UIEventListener.Get(btnPve).onClick = _objClick;
        }
        else
        {
            UIEventListener.Get(btnPve).onClick = null;
        }
    }

    // 关卡选择
    private void _showStage()
    {
        Main.scene.ui.topBar.SetBeatStarEnable(false);
        // Builds or refreshes the list, scrolls it to battleId, and shows it.
        StageList.InstanceStageListInfo(battleId);
    }


    // 显示出来的关卡简介，和上面的StageInfoUI不同。
    public void ShowDesc()
    {
        // Activates the lazily built StageInfo and fills it for the current stage.
        StageInfo.gameObject.SetActive(true);
        StageInfo.SetInfo(battleId);
    }

    /// <summary>
    /// Passes the character's power totals and remaining time to powerHandler, which also reloads
    /// the totals from character data itself.
    /// </summary>
    public void SetPower()
    {
        DataCharacter dataCharacter = Main.data.character;
        long powerRemainTime = dataCharacter.power.remainTime;
        powerHandler.InitPowerItemSpr(dataCharacter.power.total, dataCharacter.power.power);
        powerHandler.SetPower(powerRemainTime);
    }

    /// <summary>
    /// Each star is cloned at starPos[i] and flies to objFlyTo, converted into the star's local
    /// space, over 0.3 s after a 0.3 s wait. For example, starCount 3 launches stars at about 0.3,
    /// 0.6 and 0.9 s, and only i = 2 passes isLast = true. The stored star count is zeroed right
    /// after the last launch, before that star lands.
    /// </summary>
    IEnumerator _starFly(int starCount)
    {
        if (starCount > 0) objBG.SetActive(true);
        for (int i = 0; i < starCount; i++)
        {
            GameObject obj = NGUITools.AddChild(gameObject, objStar);
            Vector3 vecTemp = objStar.transform.localPosition;
            obj.transform.localPosition = starPos[i];
            Vector3 to = NGUIMath.WorldToLocalPoint(objFlyTo.transform.position, UICamera.mainCamera, UICamera.mainCamera, obj.transform);
            EffectFly effectFly = obj.AddComponent<EffectFly>();
            obj.SetActive(true);
            EventDelegate ev = null;
            // NGUI resolves the callback by the method name "_moveFinished", so renaming that
            // method breaks the callback.
            ev = new EventDelegate(this, "_moveFinished");
            ev.parameters[0] = new EventDelegate.Parameter(obj);
            ev.parameters[1] = new EventDelegate.Parameter(i == starCount - 1);
            yield return new WaitForSeconds(0.3f);
            effectFly.MoveStart(obj.transform.localPosition, to, 0.3f, ev, true);
        }
        Main.data.chapter.SetLastStageStarCount(0);
    }

    /// <summary>
    /// Every star destroys itself on arrival. The last one unlocks PVP if the previous stage is the
    /// configured unlock stage, restores the top bar's star info, plays the switch to the current
    /// stage, and clears isFromPve.
    /// </summary>
    public void _moveFinished(GameObject obj, bool isLast)
    {
        if (objBG.activeInHierarchy)
        {
            objBG.SetActive(false);
        }

        if(isLast)
        {
            int unlockBattleId = Main.config.global.unLockPvpInfo.unLockId;
            if(Main.config.chapter.GetBattlePreData(battleId).ID == unlockBattleId)
            {
                Main.scene.ui.pagePvp.UnlockPvp();
            }
            Main.scene.ui.topBar.SetStarInfo(false);
            _setCurrentStageInfo();
            Main.data.chapter.isFromPve = false;
        }
        NGUITools.Destroy(obj);
    }

    /// <summary>
    /// Looks up guide entry "TASK_ID" + 1; TaskId 0 means there is no entry. An entry whose trigger
    /// is already met (type 1 battle finished, type 2 total stars, type 3 PVP points) is stored and
    /// the next one is tried. For example, if TASK_ID is 0 and entry 1 is met, TASK_ID becomes 1
    /// and entry 2 is checked. If entry 2 is unmet, TASK_ID is saved as 1 and entry 2 is shown.
    /// </summary>
    private void _showTaskInfo()
    {
        TaskInfo.ClickInfoDelegate func = null;
        int taskId = PlayerPrefs.GetInt("TASK_ID", 0);
        ConfigTask cfg = Main.config.task;
        DefTaskGuid.TaskGuid data = cfg.GetTaskGuidById(taskId + 1);
        if (data.TaskId != 0)
        {
            if (data.TriType == 1)
            {
                // 检查战斗id是否已经完成
                DefChapter.BattleData battleData = Main.data.chapter.GetBattleData(data.TriCondition);
                if (battleData.isFinish)
                {
                    _showNexTaskInfo(data.TaskId);
                    return;
                }
            }
            else if (data.TriType == 2)
            {
                int starCount = Main.data.chapter.GetBattleStarCount();
                if (starCount >= data.TriCondition)
                {
                    _showNexTaskInfo(data.TaskId);
                    return;
                }
            }
            else if (data.TriType == 3)
            {
                int pvpPoint = Main.data.character.pvpPoint;
                if (pvpPoint >= data.TriCondition)
                {
                    _showNexTaskInfo(data.TaskId);
                    return;
                }

            }
            // ConditionId 1 links the tip to PVE entry and 2 to PVP entry. Any other value gives
            // the tip no click handler.
            if (data.ConditionId == 1)
            {
                func = _enterPve;
            }
            else if (data.ConditionId == 2)
            {
                func = Main.scene.ui.pagePvp.GetEnterPvp();
            }
            // Storing TaskId - 1 makes the next call look up this same entry again.
            PlayerPrefs.SetInt("TASK_ID", data.TaskId - 1);
            taskInfo.SetBaseInfo(data, func);
        }

    }

    private void _showNexTaskInfo(int curTaskId)
    {
        PlayerPrefs.SetInt("TASK_ID", curTaskId);
        _showTaskInfo();
    }
}
