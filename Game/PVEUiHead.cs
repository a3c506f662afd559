/*
 * Drives the top HUD of a PVE fight: both portraits, names, attack values, HP bars with star
 * markers, the turn counter, turn-owner tips and floating skill names. Awake clears the bars and
 * labels and wires the pause, NPC-skill and zhenFa buttons. InitUi must run once per fight to fill
 * everything from Main.scene.fightPVE.data and the ready fight's battle config. UpdateUi is called
 * afterwards and compares the new state against what is already shown. UpdateUi parses the
 * previous attack values out of the labels InitUi wrote, so it depends on InitUi having run first.
 */
using UnityEngine;

public class PVEUiHead : MonoBehaviour {
    
    public UISprite myHpSpr;
    public UISprite npcHpSpr;
    public UILabel myNameLabel;
    public UILabel npcNameLabel;
    public GameObject myAtkEffect;
    public GameObject npcAtkEffect;
    public UILabel myAttackLabel;
    public UILabel npcAttackLabel;
    public UISprite myAtkTag;
    public UISprite npcAtkTag;
    public UIEventListener pauseBtn;
    
    public GameObject gameTurn;
    public UIEventListener zhenFaBtn;
    public UIEventListener showNpcSkill;
    
    public FightUiFirstAttackTip activeTip;
    public FightUiFirstAttackTip npcActiveTip;
    
    public UISprite playerHpSpr;
    public UiHpBar playerHpBar;
    public UiHpBar npcHpBar;
    public UiHpBarValueText hpBarValueText;
    public UiCamera uiCamera;
    public FightShowSkill showSkill;
    public UITexture TopBG;
    public UiTipBase resetTip;
    public UITexture playerHead;
    public UITexture npcHead;
    public UISprite SprPlayerFrame;
    public UISprite SprNpcFrame;
    public FightUiHpStar[] hpStarArray;
    
    public UISprite playerIco;
    public UISprite npcIco;
    
    public UiSkillSelectTip skillSelectTip;
    
    public GameObject NewActiveRound;
    
    public GameObject BloodValueAniL;
    public GameObject BloodValueAniR;
    
    public GameObject BloodValueAniAddL;
    public GameObject BloodValueAniAddR;
    
    public UILabel playerSkillNameLabel;
    public UILabel npcSkillNameLabel;
    
    public GameObject GameOverEffectObj;

    /// <summary>
    /// Zeroes the HP fills and empties the names so nothing stale shows before InitUi, then binds
    /// each button's click handler and press sound.
    /// </summary>
    void Awake()
    {
        myHpSpr.fillAmount = 0;
        npcHpSpr.fillAmount = 0;
        myNameLabel.text = string.Empty;
        npcNameLabel.text = string.Empty;
        pauseBtn.onClick = PauseBtnClick;
        
        Main.monoTool.AddBtnSound(pauseBtn.gameObject, "Sound/ButtonDown");
        showNpcSkill.onClick = ShowNpcSkill;
        Main.monoTool.AddBtnSound(showNpcSkill.gameObject, "Sound/ButtonDown");
        
        zhenFaBtn.onClick = ZhenFaBtnClick;
        Main.monoTool.AddBtnSound(zhenFaBtn.gameObject, "Sound/ButtonDown");
    }
    
    /// <summary>
    /// Opens the pause tip only while a PVE fight scene exists; otherwise the click does nothing.
    /// </summary>
    void PauseBtnClick(GameObject _obj)
    {
        if (Main.scene.fightPVE != null) {
            Main.scene.fightPVE.res.pauseTip.Open();
        }
    }
    
    /// <summary>
    /// Activates the panel before calling BindPve, so the panel is already enabled when it binds.
    /// </summary>
    void ShowNpcSkill(GameObject _obj)
    {
        showSkill.gameObject.SetActive(true);
        showSkill.GetComponent<FightShowSkill>().BindPve();
    }
    
    /// <summary>
    /// Closes the info tip before opening the other tip, so the two are not shown together.
    /// </summary>
    void ZhenFaBtnClick(GameObject _obj)
    {
        Main.scene.fightPVE.res.playModelTipInfo.Close();
        Main.scene.fightPVE.res.playModelTip.Open();
    }
    
    /// <summary>
    /// Looks up the chapter entry for the ready fight's ID and loads the asset-bundle texture named
    /// "Scene_" plus that entry's bg1 as the top background.
    /// </summary>
    public void SetTopBG()
    {
        Texture tex = Main.netResource.GetImageFromAB("Scene_" + Main.config.chapter.GetBattleData(Main.data.readyFight.GetBattleData().ID).bg1);
        TopBG.mainTexture = tex;
    }
    
    public void InitUi()
    {
        SetTopBG();

        PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.PLAYER);
        PVEDef.PlayerData npcData = Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.NPC);
        // The player portrait goes through CheckHeadIcon, while the NPC portrait is loaded
        // straight from the asset bundle by name.
        playerHead.mainTexture = Main.monoTool.CheckHeadIcon(playerData.headIcon);
        npcHead.mainTexture = Main.netResource.GetImageFromAB(npcData.headIcon);
        // The frame sprite is assigned from the PvP score data, but the frame object is then
        // hidden.
        SprPlayerFrame.spriteName = Main.data.character.pvpScoreInfo.headFrame;
        SprPlayerFrame.gameObject.SetActive(false);

        myNameLabel.text = playerData.name;
        npcNameLabel.text = npcData.name;
        myAttackLabel.text = playerData.attack.ToString();
        npcAttackLabel.text = npcData.attack.ToString();

        // The pause button is only ever hidden here; nothing in this class shows it again.
        if (Main.scene.fightPVE.data.IsHidePause()) {
            pauseBtn.gameObject.SetActive(false);
        }

        DefChapter.BattleData battleData = Main.data.readyFight.GetBattleData();
        // The zhenFa button and its tip text appear only when the battle lists at least one play
        // model.
        if (battleData.playModelIDList.Count > 0) {
            Main.scene.fightPVE.res.playModelTip.SetInfo(battleData.playTips);
            zhenFaBtn.gameObject.SetActive(true);
        } else {
            zhenFaBtn.gameObject.SetActive(false);
        }

        // Places each star marker along the player HP sprite at the fraction of total HP given by
        // star1..star3, keeps its y and z, and stores that HP on the marker. Example: width 300,
        // totalHp 1200 and star2 400 give a percent of 0.333 and an x offset of 100 from the
        // sprite's local x.
        if (hpStarArray != null) {
            System.Collections.Generic.List<int> starList = new System.Collections.Generic.List<int>();
            starList.Add(battleData.star1);
            starList.Add(battleData.star2);
            starList.Add(battleData.star3);
            for (int i = 0; i < hpStarArray.Length; i++) {
                float percent = (float)starList[i] / (float)playerData.totalHp;
                Vector3 pos = hpStarArray[i].gameObject.transform.localPosition;
                pos.x = playerHpSpr.transform.localPosition.x + playerHpSpr.width * percent;
                hpStarArray[i].gameObject.transform.localPosition = pos;
                hpStarArray[i].hp = starList[i];
            }
        }

        // Both bars start full, with current HP equal to total.
        playerHpBar.InitHpBar(playerData.totalHp, playerData.totalHp);
        npcHpBar.InitHpBar(npcData.totalHp, npcData.totalHp);
    }
    
    public void UpdateUi()
    {
        PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.PLAYER);
        PVEDef.PlayerData npcData = Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.NPC);
        
        // The label still holds the previous update's attack, so a rise restarts the effect by
        // toggling it off and on.
        if (playerData.attack > int.Parse(myAttackLabel.text)) {
            myAtkEffect.SetActive(false);
            myAtkEffect.SetActive(true);
        }
        // Attack above 100 shows the "shangsheng" tag in green, below 100 shows the "xiajiang" tag
        // in red, and exactly 100 hides the tag and sets a fixed custom color.
        if (playerData.attack > 100) {
            myAtkTag.spriteName = "shangsheng";
            myAtkTag.gameObject.SetActive(true);
            myAttackLabel.color = Color.green;
        } else if (playerData.attack < 100) {
            myAtkTag.spriteName = "xiajiang";
            myAtkTag.gameObject.SetActive(true);
            myAttackLabel.color = Color.red;
        } else {
            myAtkTag.gameObject.SetActive(false);
            myAttackLabel.color = new Color(1, 0.76862746f, 0.14901961f);
        }
        if (npcData.attack > int.Parse(npcAttackLabel.text)) {
            npcAtkEffect.SetActive(false);
            npcAtkEffect.SetActive(true);
        }
        if (npcData.attack > 100) {
            npcAtkTag.spriteName = "shangsheng";
            npcAtkTag.gameObject.SetActive(true);
            npcAttackLabel.color = Color.green;
        } else if (npcData.attack < 100) {
            npcAtkTag.spriteName = "xiajiang";
            npcAtkTag.gameObject.SetActive(true);
            npcAttackLabel.color = Color.red;
        } else {
            npcAtkTag.gameObject.SetActive(false);
            npcAttackLabel.color = new Color(1, 0.76862746f, 0.14901961f);
        }
        
        // Labels are rewritten only after both comparisons, so those comparisons still see the old
        // values.
        myAttackLabel.text = playerData.attack.ToString();
        npcAttackLabel.text = npcData.attack.ToString();
        
        // SetHp's return value is used as a signed HP change: a gain shows a plus popup, a loss
        // shows a minus popup and shakes the UI camera by the negative amount, and zero does
        // nothing.
        int hpChange = 0;
        if (playerData.hp > 0) {
            hpChange=playerHpBar.SetHp(playerData.hp, playerData.totalHp, BloodValueAniL, BloodValueAniAddL, playerIco);
            if (hpChange != 0) {
                if (hpChange > 0) {
                    hpBarValueText.AddPlayerHp(hpChange);
                } else if (hpChange < 0) {
                    hpBarValueText.minusPlayerHp(hpChange);
                    uiCamera.Shock(hpChange);
                }
            }
        } else {
            // HP at or below zero is passed to the bar as 0.
            hpChange=playerHpBar.SetHp(0, playerData.totalHp, BloodValueAniL, BloodValueAniAddL, playerIco);
            if (hpChange != 0) {
                if (hpChange > 0) {
                    hpBarValueText.AddPlayerHp(hpChange);
                } else if (hpChange < 0) {
                    hpBarValueText.minusPlayerHp(hpChange);
                    uiCamera.Shock(hpChange);
                }
            }
        }
        // The NPC bar follows the same rules, using the right-side animation objects.
        hpChange = 0;
        if (npcData.hp > 0) {
            hpChange=npcHpBar.SetHp(npcData.hp, npcData.totalHp, BloodValueAniR, BloodValueAniAddR, npcIco);
            if (hpChange != 0) {
                if (hpChange > 0) {
                    hpBarValueText.AddNpcHp(hpChange);
                } else if (hpChange < 0) {
                    hpBarValueText.minusNpcHp(hpChange);
                    uiCamera.Shock(hpChange);
                }
            }
        } else {
            hpChange=npcHpBar.SetHp(0, npcData.totalHp, BloodValueAniR, BloodValueAniAddR, npcIco);  
            if (hpChange != 0) {
                if (hpChange > 0) {
                    hpBarValueText.AddNpcHp(hpChange);
                } else if (hpChange < 0) {
                    hpBarValueText.minusNpcHp(hpChange);
                    uiCamera.Shock(hpChange);
                }
            }
        }
        
        // A star closes once player HP is below its threshold and reopens if HP climbs back to it
        // or above. Example: a star at 400 closes at 399 HP.
        for(int i=0;i<hpStarArray.Length;i++){
            if (playerData.hp < hpStarArray[i].hp) {
                hpStarArray[i].Close();    
            } else {
                hpStarArray[i].Open();
            }
        }
        
        // The round is shown one-based, so a controller round of 0 displays as 1. The banner shows
        // only while that number is at most the battle's showTurn, with the text formatted from
        // language entry 30121.
        int round = Main.scene.fightPVE.controller.GetRound()+1;
        if (round <= Main.config.chapter.GetBattleData(Main.data.readyFight.GetBattleData().ID).showTurn) {
            gameTurn.SetActive(true);
            gameTurn.transform.GetChild(0).GetComponent<UILabel>().text =
                string.Format(Main.config.language.GetInfoByIndex(30121), round.ToString());
        } else {
            gameTurn.SetActive(false);
        }
    }
    
    /// <summary>
    /// Opens the tip of the side that now acts, then plays the banner tween backward for the player
    /// and forward for any other controller value.
    /// </summary>
    public void ChangeActiveRound(PVEDef.Controller _controller)
    {
        if (_controller == PVEDef.Controller.PLAYER) {
            activeTip.Open();
        } else if (_controller == PVEDef.Controller.NPC) {
            npcActiveTip.Open();
        }
        
        TweenPosition tweenP = NewActiveRound.GetComponent<TweenPosition>();
        if (_controller == PVEDef.Controller.PLAYER) {
            tweenP.PlayReverse();
        } else {
            tweenP.PlayForward();
        }
        
    }
    
    /// <summary>
    /// Only skills whose config has isShowSkillName equal to 1 get a floating name; the controller
    /// picks which side's label is used.
    /// </summary>
    public void ShowSkillNameLabel(int _skillID, string _skillName, PVEDef.Controller _player)
    {
        if (Main.config.skill.GetSkillData(_skillID).isShowSkillName == 1)
        {
            if (_player == PVEDef.Controller.NPC)
            {
                ShowNpcSkillNameLabel(_skillName);
            }
            else if (_player == PVEDef.Controller.PLAYER)
            {
                ShowPlayerSkillNameLabel(_skillName);
            }
        }
    }
    
    /// <summary>
    /// Restarts the scale tween from its beginning on every call and hides the label two seconds
    /// later. Each call schedules its own hide, so a second call within two seconds is hidden by
    /// the earlier pending one.
    /// </summary>
    public void ShowPlayerSkillNameLabel(string _skillName)
    {
        playerSkillNameLabel.gameObject.SetActive(true);
        playerSkillNameLabel.text = SystemTools.GetStr(_skillName);
        playerSkillNameLabel.GetComponent<TweenScale>().ResetToBeginning();
        playerSkillNameLabel.GetComponent<TweenScale>().PlayForward();
        Invoke("HidePlayerSkillNameLabel", 2.0f);
    }
    
    public void HidePlayerSkillNameLabel()
    {
        // Leaves the label at 0.1 scale while it is hidden.
        playerSkillNameLabel.transform.localScale = Vector3.one * 0.1f;
        playerSkillNameLabel.gameObject.SetActive(false);
    }
    
    public void ShowNpcSkillNameLabel(string _skillName)
    {
        npcSkillNameLabel.gameObject.SetActive(true);
        npcSkillNameLabel.text = SystemTools.GetStr(_skillName);
        npcSkillNameLabel.GetComponent<TweenScale>().ResetToBeginning();
        npcSkillNameLabel.GetComponent<TweenScale>().PlayForward();
        Invoke("HideNpcSkillNameLabel", 2.0f);
        // The NPC label also gets Check 0.3 seconds after it appears.
        Invoke("Check", 0.3f);
    }
    
    /// <summary>
    /// Forces full scale and toggles the object off and on, which reruns its components' OnDisable
    /// and OnEnable; the label then stays at scale one until the hide.
    /// </summary>
    public void Check()
    {
        npcSkillNameLabel.transform.localScale = Vector3.one;
        npcSkillNameLabel.gameObject.SetActive(false);
        npcSkillNameLabel.gameObject.SetActive(true);
    }
    
    public void HideNpcSkillNameLabel()
    {
        npcSkillNameLabel.transform.localScale = Vector3.one * 0.1f;
        npcSkillNameLabel.gameObject.SetActive(false);
    }

}
