/*
 * Runs the PVP page: starting and quitting matchmaking, the countdown once an opponent is found,
 * and the flying stars that feed the free box. It also manages several popups, created on demand.
 * Each popup property loads its prefab under the UI root on first access and caches the component.
 * Start requests rankings and handles a pending reconnect. It then sets up the stand image, plays
 * the stars unless gold is being counted, and shows the unlock or lock panels. Stars fly one at a
 * time, and each landing clears lastPvpStarCount and refreshes freeBoxInfo.
 */
using UnityEngine;
using System.Collections;

public class UiPagePvp : UiPageBase {
    public UiFightStageInfo FightStageInfo;
    public UiPlayerRank playerRank;
	public GameObject ObjPvpHide;
    public UISprite SprCountDown;
    public GameObject objStarFlyTo = null;
    public GameObject objStar = null;
	public GameObject ObjPvpCancel;
    public GameObject ObjPvpHistory;

    private UiPagePvpHistory hisPanel;
    /// <summary>
    /// Created on first get and cached afterwards. Callers such as ClickEvent activate the
    /// instance.
    /// </summary>
    public UiPagePvpHistory HisPanel
    {
        get
        {
            if (hisPanel == null)
            {			
                GameObject prefab = Main.netResource.GetPrefab("PvpHistory");
                prefab = NGUITools.AddChild(Main.scene.ui.uiRoot.gameObject, prefab);
                hisPanel = prefab.GetComponent<UiPagePvpHistory>();
            }
            return hisPanel;
        }
    }
    private UiReName uiRename;
    public UiReName UiRename
    {
        get
        {
            if (uiRename == null)
            {
                GameObject prefab = Main.netResource.GetPrefab("UIReName");
                prefab = NGUITools.AddChild(Main.scene.ui.uiRoot.gameObject, prefab);
                // Unlike the other popups, the rename panel is activated as soon as it is created.
                prefab.SetActive(true);
                uiRename = prefab.GetComponent<UiReName>();
            }
            return uiRename;
        }
    }

    private UiSignInfo signInfo;
    public UiSignInfo SignInfo
    {
        get
        {
            if (signInfo == null)
            {
                GameObject prefab = Main.netResource.GetPrefab("UiSignInfo");
                prefab = NGUITools.AddChild(Main.scene.ui.uiRoot.gameObject, prefab);
                signInfo = prefab.GetComponent<UiSignInfo>();
            }
            return signInfo;

        }
        // The setter lets other code replace or clear the cached panel; after it is cleared, the
        // next get builds a new one.
        set { signInfo = value; }
    }

    private UiBindWeChatInfo bindWeChatInfo;
    public UiBindWeChatInfo BindWeChatInfo
    {
        get
        {
            if (bindWeChatInfo == null)
            {
                GameObject prefab = Main.netResource.GetPrefab("UiBindWeChatInfo");
                prefab = NGUITools.AddChild(Main.scene.ui.uiRoot.gameObject, prefab);
                bindWeChatInfo = prefab.GetComponent<UiBindWeChatInfo>();
            }
            return bindWeChatInfo;

        }
        set { bindWeChatInfo = value; }
    }

    private UiOfferReward offerReward;
    public UiOfferReward OfferReward
    {
        get
        {
            if (offerReward == null)
            {
                GameObject prefab = Main.netResource.GetPrefab("UiOfferReward");
                prefab = NGUITools.AddChild(Main.scene.ui.uiRoot.gameObject, prefab);
                offerReward = prefab.GetComponent<UiOfferReward>();
            }
            return offerReward;
        }
        set { offerReward = value; }
    }

    private UiNewHandTask newHandTask;
    public UiNewHandTask NewHandTask
    {
        get
        {
            if (newHandTask == null)
            {
                GameObject prefab = Main.netResource.GetPrefab("UiNewHandTask");
                prefab = NGUITools.AddChild(Main.scene.ui.uiRoot.gameObject, prefab);
                newHandTask = prefab.GetComponent<UiNewHandTask>();
            }
            return newHandTask;
        }
        set { newHandTask = value; }
    }

    public void FreshNewHandMission()
    {
        // Task buttons are hidden once all mission rewards are claimed, and each button's SprFlag
        // child shows the sign state. An existing task panel is touched only when the missions are
        // finished.
        bool isFinish = Main.data.newHandSign.IsOverMissionReward();
        bool isSign = Main.data.newHandSign.IsSign();
        for (int i = 0; i < BtnNewHandTask.Length; i++)
        {
            BtnNewHandTask[i].SetActive(!isFinish);
            MonoTool.GetGameObjectByName(BtnNewHandTask[i], "SprFlag").SetActive(isSign);
        }
        if(newHandTask!=null && isFinish)
        {
            newHandTask.gameObject.SetActive(isFinish);
        }

    }
    public GameObject wenhao;

    public GameObject MatchPlayerEffect;
    public UITexture MatchPlayer;
    public UILabel MatchPlayerName;
    private GameObject objPvpLockPage = null;

    public GameObject BtnBindWeChat;
    public UiFreeBoxInfo freeBoxInfo;
    public GameObject[] BtnNewHandTask;
    protected override void Awake()
    {
        base.Awake();              
    }

	protected override void Start () {
		base.Start ();
        CmdFight client = Main.cmd.fight;
        // Asks for ranking data twice; the calls differ only in their second argument.
        client.RtGetRanking(0,1,30);
        client.RtGetRanking(0,2,30);

        CheckPVPReconnect();
        FightStageInfo.SetStandImage(false);
        // Stars are skipped while PVP_GET_GOLD_COUNT is nonzero; WaitTimeSetStar can play them
        // later.
        if (PlayerPrefs.GetInt("PVP_GET_GOLD_COUNT", 0) == 0)
        {
            _setStar();
        }
        OpenFreePvpBox();
        _openUnlockPvpPanel();

        Debug.Log("wx: " + Main.data.character.isWXUser.ToString());
        if (Main.data.character.isWXUser || !CheckIPV.IsWXAppInstalled())
        {
            HideBindWeChat();
        }
        HideBindWeChat();

    }
   
    public void WaitTimeSetStar()
    {
        Invoke("_setStar", 0.2f);
    }

    /// <summary>
    /// If SetStandImage skipped its rank animation earlier, it runs again here. Stars fly only when
    /// the free box timer is 0, because their count feeds the box progress shown by
    /// BoxTimeCountDown.
    /// </summary>
    private void _setStar()
    {
        if (FightStageInfo.GetIsBreakEffect())
        {
            FightStageInfo.SetStandImage(false);
        }

         if (Main.data.character.freeBox2OpenTimestamp.Equals(0))
         {
            StartCoroutine(_setPvpStarEffect(Main.data.character.lastPvpStarCount));
         }
    }

    public override void ClickEvent(GameObject obj)
    {
        // Ignores taps made while two or more fingers touch the screen; otherwise a button sound
        // plays before the click is dispatched by object name.
        if (Input.touchCount < 2)
        {
            Main.sound.PlayBtnAudio();
            switch (obj.name)
            {
                case "btn_pvp":
                    PvpStart();
                    break;

                case "btn_pvp_quit":
                    PvpQuit();
                    break;

			    case "btn_history":
				    HisPanel.gameObject.SetActive(true);
				    break;
                case "BtnPlayerRank":
                    _openPlayerRank();
                    break;
                case "BtnSignIn":
                    SignInfo.gameObject.SetActive(true);
                    break;
                case "BtnBindWeChat":
                    BindWeChatInfo.gameObject.SetActive(true);
                    break;
                case "BtnOfferReward":
                    OfferReward.gameObject.SetActive(true);
                    break;

                case "BtnNewHandTask":
                    NewHandTask.gameObject.SetActive(true);
                    break;

                default:
                    break;
            }
        }
    }

    private void _openPlayerRank()
    {
        if (playerRank == null)
        {
            GameObject prefab = Main.netResource.GetPrefab("PlayerRank");
            // The ranking panel goes under the object tagged UIRoot. Later clicks only re-activate
            // the cached panel.
            prefab = NGUITools.AddChild(GameObject.FindGameObjectWithTag("UIRoot"), prefab);
            prefab.SetActive(true);
            playerRank = prefab.GetComponent<UiPlayerRank>();
        }
        else
        {
            playerRank.gameObject.SetActive(true);
        }
    }

    public void CheckPVPReconnect()
    {
        // The reconnection flag is cleared before the reconnect call so the page does not
        // reconnect again on a later Start.
        if (Main.data.account.isReconnection)
        {
            Main.data.chapter.isShowPVPStartInfo = false;
            Main.data.account.isReconnection = false;
            Main.cmd.fight.NetReconnect();
        }
    }

    private IEnumerator _setPvpStarEffect(int starCount)
    {
        // There are three fixed start positions, so starCount must be at most 3.
        Vector3[] starPos = new Vector3[3] { 
            new Vector3(-60, -210, 0),
            new Vector3(0, -190, 0),
            new Vector3(60, -210, 0)};
        for (int i = 0; i < starCount; i++)
        {
            GameObject star = NGUITools.AddChild(gameObject, objStar);
            star.transform.localPosition = starPos[i];
            star.SetActive(true);
            // Converts the target's world position into the star's local space through the UI
            // camera, so the flight runs in the star's own coordinates.
            Vector3 to = NGUIMath.WorldToLocalPoint(objStarFlyTo.transform.position, UICamera.mainCamera, UICamera.mainCamera, star.transform);
            EffectFly effectFly = star.AddComponent<EffectFly>();
            EventDelegate ev = new EventDelegate(this, "_moveFinished");
            // Passes the star itself to the callback so _moveFinished can destroy that star.
            ev.parameters[0] = new EventDelegate.Parameter(star);
            // Waits 0.3 s after spawning each star before its 0.5 s flight starts, which staggers
            // the stars.
            yield return new WaitForSeconds(0.3f);
            effectFly.MoveStart(star.transform.localPosition, to, 0.5f, ev,true);
        }
    }

    private void _moveFinished(GameObject obj)
    {
        // Clearing the count at the first landing lets BoxTimeCountDown show the full progress and
        // turn the box collider back on.
        Main.data.character.lastPvpStarCount = 0;
        freeBoxInfo.BoxTimeCountDown();
        NGUITools.Destroy(obj);
    }

    public TaskInfo.ClickInfoDelegate GetEnterPvp()
    {
        return new TaskInfo.ClickInfoDelegate(PvpStart);
    }

    private void PvpStart()
    {
        DataCharacter dataChar = Main.data.character;
        // A player with pvpTotal 0 must pick a name first when alterNameCount is 0. Otherwise a
        // pending skill-carry tip is shown before joining the match.
        if (dataChar.pvpTotal == 0 && Main.config.global.alterNameInfo.alterNameCount == 0)
        {
            UiRename.gameObject.SetActive(true);
        }
        else
        {
            UiSkillCarryTip tip = Main.scene.ui.SkillCarryTip;
            if (tip.IsShowTip())
            {
                tip.EnableByPvp();
            }
            else
            {
                SetPvpMatch();
            }
        }   
    }

    public void SetPvpMatch()
    {
            Main.cmd.fight.JoinPVP ();
			wenhao.SetActive (false);
			ObjPvpHide.SetActive (false);
			// The cancel button appears only once pvpPoint reaches unLookMax, but its parent
			// container is shown on every match.
			if (Main.data.character.pvpPoint >= Main.config.global.unLookMax) {
				ObjPvpCancel.SetActive (true);
			}
		ObjPvpCancel.transform.parent.gameObject.SetActive(true);
            FightStageInfo.StartMatchAnimation();

    }

    /// <summary>
    /// Undoes the UI changes made by SetPvpMatch and stops the silhouette cycling.
    /// </summary>
    private void PvpQuit()
    {
        Main.cmd.fight.QuitPVP();
        ObjPvpHistory.SetActive(true);
        ObjPvpHide.SetActive(true);
        wenhao.SetActive(true);
        ObjPvpCancel.SetActive(false);
		ObjPvpCancel.transform.parent.gameObject.SetActive(false);
        FightStageInfo.CancelMatchAnimation();
    }

    /// <summary>
    /// Called when an opponent is found. It stops the cycling and hides the silhouette and cancel
    /// button. It then shows the opponent's portrait at the position stored for that head id and
    /// starts the countdown sprites after 1.5 s.
    /// </summary>
    public void PvpDontCancel(int head, string name)
    {
        FightStageInfo.CancelMatchAnimation();
        FightStageInfo.SetShadowEnable(false);
		ObjPvpCancel.SetActive(false);
        MatchPlayerName.text = name;
        Texture tex = Main.netResource.GetImageFromAB("people_" + head);
        MatchPlayer.mainTexture = tex;
        MatchPlayer.MakePixelPerfect();
        // NpcPosDic must hold the head id, as a string, as a key.
        MatchPlayer.transform.localPosition = Main.monoTool.NpcPosDic[head.ToString()];
        MatchPlayerEffect.SetActive(true);
        countDownCount = 0;
        Invoke("_showCountDownInfo", 1.5f);
    }

    private int countDownCount;
    private void _showCountDownInfo()
    {
        if (!SprCountDown.gameObject.activeInHierarchy)
        {
            SprCountDown.gameObject.SetActive(true);
        }

        // Counts 0, 1 and 2 pick three sprites in turn; later ticks keep the last sprite and keep
        // rescheduling every 0.8333 s.
        if (countDownCount == 0)
        {
            SprCountDown.spriteName = "daojishi3";
        }
        else if (countDownCount == 1)
        {
            SprCountDown.spriteName = "daojishi2";
        }
        else if (countDownCount == 2)
        {
            SprCountDown.spriteName = "daojishi1";
        }
        SprCountDown.MakePixelPerfect();
        countDownCount++;
        Invoke("_showCountDownInfo", 0.8333333f);
    }

    public bool IsPvpMatch()
    { 
        // Matching counts as active while ObjPvpHide is hidden; SetPvpMatch hides it and PvpQuit
        // shows it.
        return !ObjPvpHide.activeSelf;
    }

    public void HideBindWeChat ()
    {
        BtnBindWeChat.SetActive(false);
    }

    public void OpenFreePvpBox()
    {
        ConfigGlobal.UnLockPvpInfo pvpInfo = Main.config.global.unLockPvpInfo;
        DefChapter.BattleData battleData = Main.data.chapter.GetBattleData(pvpInfo.freeBoxOpenId);
        // The open-PVP popup appears only after the configured battle is finished and the bag
        // holds the unlock key, which is recognised by a nonzero ID.
        if (battleData.isFinish)
        {
            DefGoods.GoodsData goods = Main.data.bag.GetDataById(pvpInfo.unLockKeyId);
            if (goods.ID!=0)
            {          
                GameObject prefab = Main.netResource.GetPrefab("UiOpenPvp");
                prefab = NGUITools.AddChild(GameObject.FindGameObjectWithTag("UIRoot"), prefab);
                prefab.SetActive(true);
            }
        }
    }

    private void _openUnlockPvpPanel()
    {
        // While the unlock battle is unfinished, a lock panel is placed over this page as a child.
        if (!Main.data.chapter.GetBattleData(Main.config.global.unLockPvpInfo.unLockId).isFinish)
        {
            objPvpLockPage = Main.netResource.GetPrefab("LockPanel");
            objPvpLockPage = NGUITools.AddChild(gameObject, objPvpLockPage);
            objPvpLockPage.SetActive(true);
        }
    }

    public void UnlockPvp()
    {
        // Switches to page 3 first; the unlock effect is added 0.7 s later, after the page move.
        Main.scene.ui.MoveToPage(3);
        Invoke("SetUnLockEffect", 0.7f);
    }

    public void SetUnLockEffect()
    {
        // Drops the lock panel reference, so the panel object is no longer tracked here.
        objPvpLockPage = null;
        GameObject eff = Main.netResource.GetPrefab("usual_pvpUnlock_effect1");
        eff = NGUITools.AddChild(FightStageInfo.transform.GetChild(0).gameObject, eff);
        eff.SetActive(true);
    }
}
