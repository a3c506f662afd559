/*
 * Drives the fight screen's header: both fighters' names, attack values, HP labels and bars, head
 * icons, turn timer, skill-name popups, chat toggles, network warning and the end-of-PvP
 * transition. UpdateInfo is the main refresh. It reads NPC data and then PLAYER data, updates each
 * side, and turns the HP change returned by UiHpBar.SetHp into floating numbers and camera shakes.
 * ChangeActiveRound stores whose turn it is in nowController, which UpdateCountDown and DeletTime
 * use to colour and fill the timer bars. GameOverEffect keeps the match-end message and plays an
 * effect; one second later GameOverShow builds the PVPWinPanel and hands the message to
 * FightPVPGameOver.SetInfo.
 */
using UnityEngine;

public class FightUiHead : MonoBehaviour
{
    public UILabel nameLabel0;
    public UILabel nameLabel1;
    public GameObject myAtkEffect;
    public GameObject npcAtkEffect;
    public UILabel myAttackLabel;
    public UILabel npcAttackLabel;
    public UISprite myAtkTag;
    public UISprite npcAtkTag;
    public UILabel timeLabel;
	public GameObject NetWarning;
	public UILabel hpLabel0;
	public UILabel hpLabel1;
	public UISprite hpBar0;
	public UISprite hpBar1;
	public UISprite playerIco;
    public UISprite npcIco;

    public FightUiHeadNpcSkill[] npcSkillArray;

    private const int MY_BUFF_START_X = -72;
    private const int NPC_BUFF_START_X = 72;
    private const int BUFF_ICO_W = 28;

    //buff层
    public Transform myBuffBg;
    public Transform npcBuffBg;

    public GameObject BloodValuePrefabL;
    public GameObject BloodValuePrefabR;
    public GameObject bloodValueAddPrefabL;
    public GameObject bloodValueAddPrefabR;
    public GameObject BloodValueAniL;
    public GameObject BloodValueAniR;
    public GameObject BloodValueAniAddL;
    public GameObject BloodValueAniAddR;

    public GameObject NewActiveRound;

    public UIEventListener btn_MoveHead;
    public GameObject head;

    public GameObject showSkill;//技能选择

    public UISprite Red;
    public UISprite Green;
    /// <summary>
    /// Set only by ChangeActiveRound; until that first call it holds the enum's default value.
    /// </summary>
    private DefFight.Controller nowController = new DefFight.Controller();

    public UILabel playerSkillNameLabel;
    public UILabel npcSkillNameLabel;

    public UiHpBar playerHpBar;
    public UiHpBar npcHpBar;

    public UiHpBarValueText hpBarValueText;

    public UiCamera uiCamera;

    public UiFightChat chat;

    public UISprite playerChatListener;
    public UISprite npcChatListener;

    public FightUiHpStar[] hpStarArray;

    public FightUiBuff buff;
    public UiSkillSelectTip skillSelectTip;

	public UiTipBase resetTip;

    public GameObject SkillEffect;

    /// <summary>
    /// Held between GameOverEffect and GameOverShow, which reads it one second later through
    /// Invoke.
    /// </summary>
    private ProtocolClient.SC_PvPMatchEnd gameOverData;

    void Awake()
    {
        // Each binding is skipped when its widget isn't assigned, so the component also works on
        // layouts that lack these widgets.
        if (btn_MoveHead != null)
        {
            btn_MoveHead.onClick = MoveHead;
        }
        if(playerChatListener != null)
            UIEventListener.Get(playerChatListener.gameObject).onClick = this.OpenChat;
        if(npcChatListener != null)
            UIEventListener.Get(npcChatListener.gameObject).onClick = this.OpenNoChat;
    }

    void Start()
    {
        
    }

    /// <summary>
    /// Initialises the player bar and then the NPC bar from each side's current hp and totalHp.
    /// </summary>
    public void InitHpData()
    {
        DefFight.FightPlayerData otherPlayerData = Main.scene.fight.data.GetPlayerData(DefFight.Controller.PLAYER);
        playerHpBar.InitHpBar(otherPlayerData.hp, otherPlayerData.totalHp);

        otherPlayerData = Main.scene.fight.data.GetPlayerData(DefFight.Controller.NPC);
        npcHpBar.InitHpBar(otherPlayerData.hp, otherPlayerData.totalHp);
    }

    /// <summary>
    /// Shows the skill panel, then calls Bind on its FightShowSkill.
    /// </summary>
    void MoveHead(GameObject obj)
    {
        Main.sound.PlayBtnAudio();
        showSkill.gameObject.SetActive(true);
        showSkill.GetComponent<FightShowSkill>().Bind();
    }

    public void CloseShowSkill()
    {
        showSkill.GetComponent<FightShowSkill>().CloseObj(null);
    }

    /// <summary>
    /// Callback for the opponent's head icon load. The frame sprite comes from the stage score info
    /// matching the opponent's pvpPoint, and the texture on the first child is resized to 80x80.
    /// </summary>
    public void SetOtherHeadIcon(Texture _tex)
    {
        int score = Main.data.readyFight.GetMonsterData().pvpPoint;
        npcChatListener.spriteName = Main.config.fightModel.GetStageScoreInfo(score).headFrame;

        UITexture obj = npcChatListener.transform.GetChild(0).GetComponent<UITexture>();
        obj.mainTexture = _tex;
        obj.width = 80;
        obj.height = 80;
    }

	public void UpdateInfo()
	{
        // Both timer bars are refilled on every refresh; DeletTime later lowers the bar of
        // whoever's turn it is.
        Red.fillAmount = 1;
        Green.fillAmount = 1;

        if (Main.scene.fight.IsPVP())
        {
            timeLabel.gameObject.SetActive(true);
        }
        else
        {
            timeLabel.gameObject.SetActive(false);
        }

		if (Main.scene.fight != null)
		{
            int tempHp;
			DefFight.FightPlayerData otherPlayerData = Main.scene.fight.data.GetPlayerData(DefFight.Controller.NPC);

            
            // When the opponent's head texture is already set, SetOtherHeadIcon is registered as
            // Main.monoTool's callback and a load for headIcon is requested.
            if (npcChatListener.transform.GetChild(0).GetComponent<UITexture>().mainTexture != null)
            {
                Main.monoTool.GetHeadIcon = SetOtherHeadIcon;
                Main.monoTool.GetPlayerHeadIcon(otherPlayerData.headIcon);
            }

            if (npcAttackLabel != null)
			{
				// The label still holds the previous attack value, so parsing it gives the old
				// number; a rise replays npcAtkEffect by switching it off and on. The label text
				// must parse as an int. For example, label "100" with attack 120 replays the
				// effect.
				if (otherPlayerData.attack > int.Parse(npcAttackLabel.text))
				{
					npcAtkEffect.SetActive(false);
                    npcAtkEffect.SetActive(true);
				}

				// 100 is the baseline. Above it, the "shangsheng" tag shows and the text is green;
				// below it, "xiajiang" shows and the text is red; exactly 100 hides the tag and
				// uses RGB (255,196,38).
				if (otherPlayerData.attack > 100)
				{
					npcAtkTag.spriteName = "shangsheng";
					npcAtkTag.gameObject.SetActive(true);
                    npcAttackLabel.color = Color.green;
				}
				else if (otherPlayerData.attack < 100)
				{
					npcAtkTag.spriteName = "xiajiang";
					npcAtkTag.gameObject.SetActive(true);
                    npcAttackLabel.color = Color.red;
				}
				else
				{
					npcAtkTag.gameObject.SetActive(false);
                    npcAttackLabel.color = new Color(255.0f / 255, 196.0f / 255, 38.0f / 255);
				}
				npcAttackLabel.text = otherPlayerData.attack.ToString();
			}

			if (nameLabel1 != null)
			{
				nameLabel1.text = otherPlayerData.playerName;
			}

			if (hpLabel1 != null)
			{
				hpLabel1.text = otherPlayerData.hp.ToString() + "/" + otherPlayerData.totalHp;

				// SetHp returns a signed change. A positive change shows a heal number; a negative
				// one shows a damage number and is passed to uiCamera.Shock; 0 does nothing.
				if (otherPlayerData.hp > 0)
				{
                    tempHp = npcHpBar.SetHp(otherPlayerData.hp, otherPlayerData.totalHp, BloodValueAniR, BloodValueAniAddR, npcChatListener);

                    if (tempHp != 0)
                    {
                        if (tempHp > 0)
                        {
                            hpBarValueText.AddNpcHp(tempHp);
                        }
                        else if (tempHp < 0)
                        {
                            hpBarValueText.minusNpcHp(tempHp);
                            uiCamera.Shock(tempHp);
                        }
                    }	
				}
				else
				{
                    // HP at or below 0 is drawn as 0 on the bar, while hpLabel1 keeps the raw
                    // value; for example, hp -15 of 800 draws an empty bar under the text
                    // "-15/800".
                    tempHp = npcHpBar.SetHp(0, otherPlayerData.totalHp, BloodValueAniR, BloodValueAniAddR, npcChatListener);
                    if (tempHp != 0)
                    {
                        if (tempHp > 0)
                        {
                            hpBarValueText.AddNpcHp(tempHp);
                        }
                        else if (tempHp < 0)
                        {
                            hpBarValueText.minusNpcHp(tempHp);
                            uiCamera.Shock(tempHp);
                        }
                    }
				}
			}

            // hpStarArray[i].hp is a fraction of totalHp, and a star opens once the opponent's hp
            // falls to or below it. For example, 0.5 with a totalHp of 1000 opens at 500 or less
            // and closes above that.
            for (int i = 0; i < hpStarArray.Length; i++)
            {
                if (otherPlayerData.hp <= hpStarArray[i].hp * otherPlayerData.totalHp)
                {
                    hpStarArray[i].Open();
                }
                else
                {
                    hpStarArray[i].Close();
                }
            }

            // From here on the same variable holds the PLAYER's data.
            otherPlayerData = Main.scene.fight.data.GetPlayerData(DefFight.Controller.PLAYER);

            UITexture obj = playerChatListener.transform.GetChild(0).GetComponent<UITexture>();
            // The player's icon is set directly through CheckHeadIcon, and its frame comes from
            // the character's pvpScoreInfo.
            obj.mainTexture = Main.monoTool.CheckHeadIcon(otherPlayerData.headIcon);

            playerChatListener.spriteName = Main.data.character.pvpScoreInfo.headFrame;

			if (myAttackLabel != null)
			{
                // Mirrors the NPC attack logic: the old label value is compared, then the 100
                // baseline picks the tag and colour.
                if (otherPlayerData.attack > int.Parse(myAttackLabel.text))
				{
					myAtkEffect.SetActive(false);
					myAtkEffect.SetActive(true);
				}
				if (otherPlayerData.attack > 100)
				{
					myAtkTag.spriteName = "shangsheng";
					myAtkTag.gameObject.SetActive(true);
                    myAttackLabel.color = Color.green;
				}
				else if (otherPlayerData.attack < 100)
				{
					myAtkTag.spriteName = "xiajiang";
					myAtkTag.gameObject.SetActive(true);
                    myAttackLabel.color = Color.red;
				}
				else
				{
					myAtkTag.gameObject.SetActive(false);
                    myAttackLabel.color = new Color(255.0f / 255, 196.0f / 255, 38.0f / 255);
				}
                myAttackLabel.text = otherPlayerData.attack.ToString();
			}
			if (nameLabel0 != null)
				nameLabel0.text = otherPlayerData.playerName;
			if (hpLabel0 != null)
			{
                hpLabel0.text = otherPlayerData.hp.ToString() + "/" + otherPlayerData.totalHp;

				if (otherPlayerData.hp > 0)
				{
                    // The player side repeats the NPC handling with the left-hand animation
                    // objects and the player methods of hpBarValueText.
                    tempHp = playerHpBar.SetHp(otherPlayerData.hp, otherPlayerData.totalHp, BloodValueAniL, BloodValueAniAddL, playerChatListener);
                    if (tempHp != 0)
                    {
                        if (tempHp > 0)
                        {
                            hpBarValueText.AddPlayerHp(tempHp);
                        }
                        else if (tempHp < 0)
                        {
                            hpBarValueText.minusPlayerHp(tempHp);
                            uiCamera.Shock(tempHp);
                        }
                    }
				}
				else
				{
                    tempHp = playerHpBar.SetHp(0, otherPlayerData.totalHp, BloodValueAniL, BloodValueAniAddL, playerChatListener);

                    if (tempHp != 0)
                    {
                        if (tempHp > 0)
                        {
                            hpBarValueText.AddPlayerHp(tempHp);
                        }
                        else if (tempHp < 0)
                        {
                            hpBarValueText.minusPlayerHp(tempHp);
                            uiCamera.Shock(tempHp);
                        }
                    }
				}
			}

            // Opponent skill slots are refreshed last; buff.UpdateUi below runs whether or not the
            // fight branch ran.
            for (int i = 0; i < npcSkillArray.Length; i++)
            {
                npcSkillArray[i].UpdateUi();
            }
		}

        buff.UpdateUi();
	}

    /// <summary>
    /// Spawns a damage number parented to this header. PLAYER uses the R prefab at (18,-300) and
    /// NPC the L prefab at (14,394), and the value gets a "-" prefix, so 35 shows "-35". Other
    /// controllers spawn nothing.
    /// </summary>
    void ShowBloodValue(DefFight.Controller _controller, int _val)
    {
        GameObject obj = null;
        if (_controller == DefFight.Controller.PLAYER)
        {
            obj = Main.monoTool.InstantiateObj(BloodValuePrefabR);
            obj.transform.parent = this.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = new Vector3(18, -300, 0);
            obj.GetComponent<FightUiPlayerHpBar>().SetInfo("-"+_val.ToString());
        }
        else if (_controller == DefFight.Controller.NPC)
        {
            obj = Main.monoTool.InstantiateObj(BloodValuePrefabL);
            obj.transform.parent = this.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = new Vector3(14, 394, 0);
            obj.GetComponent<FightUiPlayerHpBar>().SetInfo("-" + _val.ToString());
        }
    }

    /// <summary>
    /// Works like ShowBloodValue with a "+" prefix, but the prefab sides are swapped: PLAYER uses
    /// the L add prefab and NPC the R one.
    /// </summary>
    void ShowBloodAddValue(DefFight.Controller _controller, int _val)
    {
        GameObject obj = null;
        if (_controller == DefFight.Controller.PLAYER)
        {
            obj = Main.monoTool.InstantiateObj(bloodValueAddPrefabL);
            obj.transform.parent = this.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = new Vector3(18, -300, 0);
            obj.GetComponent<FightUiPlayerHpBar>().SetInfo("+" + _val.ToString());
        }
        else if (_controller == DefFight.Controller.NPC)
        {
            obj = Main.monoTool.InstantiateObj(bloodValueAddPrefabR);
            obj.transform.parent = this.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = new Vector3(14, 394, 0);
            obj.GetComponent<FightUiPlayerHpBar>().SetInfo("+" + _val.ToString());
        }
    }

    /// <summary>
    /// The PLAYER turn plays the marker tween in reverse and shows Green; any other controller
    /// plays it forward and shows Red.
    /// </summary>
    public void ChangeActiveRound(DefFight.Controller _controller)
    {
        TweenPosition activeRoundTween = NewActiveRound.GetComponent<TweenPosition>();
        if (_controller == DefFight.Controller.PLAYER)
        {
            activeRoundTween.PlayReverse();
            Green.gameObject.SetActive(true);
            Red.gameObject.SetActive(false);
        }
        else
        {
            activeRoundTween.PlayForward();
            Green.gameObject.SetActive(false);
            Red.gameObject.SetActive(true);
        }
        nowController = _controller;
    }

    /// <summary>
    /// The fill is time out of 20, so 15 gives 0.75. Both bars are tinted by band: at most 3 gives
    /// (235,18,18), at most 10 gives (236,192,17) and at most 20 gives (27,156,226). Above 20 the
    /// tint is left unchanged.
    /// </summary>
    public void DeletTime(DefFight.Controller _controller,int time)
    {
        if (_controller == DefFight.Controller.PLAYER)
        {
            Green.fillAmount = (float)time / (float)20;            
        }
        else
        {
            Red.fillAmount = (float)time / (float)20;       
        }

        if (time <= 3)
        {
            TweenColor.Begin(Green.gameObject, 0.1f, new Color(235f / 255, 18f / 255, 18f / 255));
            TweenColor.Begin(Red.gameObject, 0.1f, new Color(235f / 255, 18f / 255, 18f / 255));
        }
        else if(time <= 10)
        {
            TweenColor.Begin(Green.gameObject, 0.1f, new Color(236f / 255, 192f / 255, 17f / 255));
            TweenColor.Begin(Red.gameObject, 0.1f, new Color(236f / 255, 192f / 255, 17f / 255));
        }
        else if (time <= 20)
        {
            TweenColor.Begin(Green.gameObject, 0.1f, new Color(27f / 255, 156f / 255, 226f / 255));
            TweenColor.Begin(Red.gameObject, 0.1f, new Color(27f / 255, 156f / 255, 226f / 255));
        }
    }

    /// <summary>
    /// On the player's turn the text is red on even seconds and white on odd ones (8 red, 7 white);
    /// on the NPC's turn it stays white. Nothing happens at all when timeLabel is null.
    /// </summary>
    public void UpdateCountDown(int _time)
    {
        if (timeLabel != null)
        {
            if (nowController == DefFight.Controller.PLAYER)
            {
                if (_time % 2 == 0)
                {
                    timeLabel.color = Color.red;
                }
                else
                {
                    timeLabel.color = Color.white;
                }
            }
            else
            {
                timeLabel.color = Color.white;
            }
            timeLabel.text = _time.ToString();
            DeletTime(nowController,_time);
        }
    }

    /// <summary>
    /// The name goes through SystemTools.GetStr, and the scale tween restarts from the beginning.
    /// HidePlayerSkillNameLabel runs 2 s later, setting the scale to 0.1 and deactivating the
    /// label.
    /// </summary>
    public void ShowPlayerSkillNameLabel(string _skillName)
    {
        playerSkillNameLabel.gameObject.SetActive(true);
        playerSkillNameLabel.text = SystemTools.GetStr(_skillName);
        playerSkillNameLabel.GetComponent<TweenScale>().ResetToBeginning();
        playerSkillNameLabel.GetComponent<TweenScale>().PlayForward();
        this.Invoke("HidePlayerSkillNameLabel",2f);
    }

    public void HidePlayerSkillNameLabel()
    {
        playerSkillNameLabel.transform.localScale = Vector3.one * 0.1f;
        playerSkillNameLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// This is the NPC counterpart, hidden by HideNpcSkillNameLabel after 2 s in the same way.
    /// </summary>
    public void ShowNpcSkillNameLabel(string _skillName)
    {
        npcSkillNameLabel.gameObject.SetActive(true);
        npcSkillNameLabel.text = SystemTools.GetStr(_skillName);
        npcSkillNameLabel.GetComponent<TweenScale>().ResetToBeginning();
        npcSkillNameLabel.GetComponent<TweenScale>().PlayForward();
        this.Invoke("HideNpcSkillNameLabel", 2f);
    }

    public void HideNpcSkillNameLabel()
    {
        npcSkillNameLabel.transform.localScale = Vector3.one * 0.1f;
        npcSkillNameLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Acts as a toggle. Opening the chat closes the skill bar; closing it hides the player's
    /// effects and reopens the skill bar through CloseChat. SkillEffect is hidden in both cases.
    /// </summary>
    void OpenChat(GameObject _obj)
    {
        if (!chat.isOpen)
        {
            chat.Open();
            SkillEffect.SetActive(false);
            Main.scene.fight.ui.playerMy.skillBar.Close();
        }
        else
        {
            SkillEffect.SetActive(false);
            Main.scene.fight.ui.playerMy.HideEffect();
            CloseChat();
        }
    }

    public void CloseChat()
    {
        chat.Close();
        Main.scene.fight.ui.playerMy.skillBar.Open();
    }

    /// <summary>
    /// Toggles the chat's no-chat mode based on chat.isOpenNoChat.
    /// </summary>
    public void OpenNoChat(GameObject _obj)
    {
        if (!chat.isOpenNoChat)
            chat.OpenNoChat();
        else
            chat.CloseNoChat();
    }

    public void ShowNetWarning()
    {
        NetWarning.SetActive(true);
    }
    public void CloseNetWarning()
    {
        if (NetWarning.activeSelf)
        {
            NetWarning.SetActive(false);
        }
    }


    public GameObject GameOverEffectObj;
    /// <summary>
    /// Result 0 greys the opponent's head and places the effect at (97,461); any other result greys
    /// the player's head and places it at (52,-391). Either way it then shakes and starts the
    /// effect.
    /// </summary>
    public void GameOverEffect(ProtocolClient.SC_PvPMatchEnd _buff)
    {
        gameOverData = _buff;
        if (gameOverData.result == 0)
        {
            TweenColor.Begin(npcChatListener.transform.GetChild(0).gameObject, 0.5f, Color.gray);
            GameOverEffectObj.transform.localPosition = new Vector3(97, 461, 0);   
        }
        else
        {
            TweenColor.Begin(playerChatListener.transform.GetChild(0).gameObject, 0.5f, Color.gray);
            GameOverEffectObj.transform.localPosition = new Vector3(52, -391, 0);
        }
        Main.scene.fight.ui.head.uiCamera.Shock();
        GameOverEffectStart();
    }
    public void GameOverEffectStart()
    {
        GameOverEffectObj.SetActive(true);
        // GameOverShow runs one second after the effect is shown.
        this.Invoke("GameOverShow", 1);
    }
    public void GameOverShow()
    {
        // The panel is added under the object tagged "UIRoot" and activated, then filled from
        // gameOverData.
        GameObject showGo = Main.netResource.GetPrefab("PVPWinPanel");
        showGo = NGUITools.AddChild(GameObject.FindGameObjectWithTag("UIRoot"), showGo);
        FightPVPGameOver pvpGameOver = showGo.GetComponent<FightPVPGameOver>();
        showGo.SetActive(true);
        pvpGameOver.SetInfo(gameOverData);
    }
}
