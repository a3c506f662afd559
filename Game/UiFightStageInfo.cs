/*
 * Shows the PVP stage backdrop, the player's combat stats and a set of opponent silhouettes.
 * SetStandImage compares the best score id and season name saved in PlayerPrefs with the current
 * data. On a change it starts an Invoke chain: _effectSceLvUpShow or _effectSceLvDownShow, then
 * _effectIco at 1.5 s, then _effectLater at 2.5 s, then _hideMask 0.8 s after that, which finally
 * shows the stats. That chain shares pvpInfo and npcIndex. The match animation steps npcIndex
 * through Npc every 0.1 s until it is cancelled.
 */
using UnityEngine;

public class UiFightStageInfo : MonoBehaviour {
	public GameObject ObjCombatInfo = null;

	public UILabel LabBloodInfo = null;

	public UILabel  LabAttackInfo = null;

    public UILabel LabBattleWord = null;

    public UILabel LabStageName = null;

    public UITexture TexStand = null;

    public UITexture TexStandNew = null;
    public GameObject ObjEffectDown = null;

    public GameObject EffectIcoLvDown;
    public GameObject EffectIcoLvUp;
    private GameObject objStandEffect;

    #region Pvp Score effect
    /// <summary>
    /// Opponent silhouettes. Start and the match animation keep the one at npcIndex active.
    /// </summary>
    public GameObject[] Npc = null;
    public UITexture pvpTextureWho = null;
    public GameObject EffectSceLvUpTextureWho = null;
    public GameObject EffectSceLvUp = null;
    public UITexture EffectSceLvUpTexture = null;
    public UISprite EffectSceLvUpSprite = null;

    public UITexture EffectSceLvDownTextureWho = null;
    public GameObject EffectSceLvDown = null;
    public UITexture EffectSceLvDownTexture = null;
    public UISprite EffectSceLvDownSprite = null;

    public GameObject ObjMask = null;
    #endregion
    /// <summary>
    /// First holds the saved best score info so the old backdrop can be drawn. It is then replaced
    /// by the character's current score info, which the delayed effect methods read.
    /// </summary>
    private ConfigFightModel.PvpScoreInfo pvpInfo;
    private int npcIndex;

    /// <summary>
    /// Set when a rank change was found but its animation was skipped because PVP_GET_GOLD_COUNT
    /// was nonzero. UiPagePvp._setStar checks this flag and then calls SetStandImage again.
    /// </summary>
    private bool isBreakEffect = false;

	// Use this for initialization
	void Start () {
        // The int overload of Random.Range excludes the upper bound, so any Npc index can be
        // picked; Npc must not be empty.
        npcIndex = Random.Range(0, Npc.Length);
        Npc[npcIndex].SetActive(true);
	}
	
    public void ShowPvpFightInfo(ConfigFightModel.PvpScoreInfo scoreInfo)
    {
        ObjCombatInfo.SetActive(true);
        LabBloodInfo.text = string.Format("[b]{0}[-]", scoreInfo.curHP.ToString());
        LabAttackInfo.text = string.Format("[b]{0}[-]", scoreInfo.attack.ToString());
        // The battle word is visible only when addPower is nonzero, but its text is formatted from
        // language entry 42001 either way.
        LabBattleWord.gameObject.SetActive(scoreInfo.addPower == 0 ? false : true);
        LabBattleWord.text = string.Format(Main.config.language.GetInfoByIndex(42001), scoreInfo.addPower);
    }

    public void SetStandImage(bool isRefreshSeason)
    {
        // A season change is found by comparing CUR_SEASON_NAME with the name last stored under
        // SEASON_NAME. Storing the new name afterwards makes the change fire only once.
        string currSeasonName = PlayerPrefs.GetString("CUR_SEASON_NAME");
        if (!isRefreshSeason)
        {
            string seasonName = PlayerPrefs.GetString("SEASON_NAME", string.Empty);
            if (currSeasonName != seasonName)
            {
                isRefreshSeason = true;
            }
        }

        if (isRefreshSeason)
        {
            PlayerPrefs.SetString("SEASON_NAME", currSeasonName);
        }

        // A value of -1 means no best score has been saved yet. The current score info is then
        // used, and the rank-change test below cannot pass unless the season changed.
        int oldScoreId = PlayerPrefs.GetInt("MAX_STAGE_SCORE", -1);
        if (oldScoreId != -1)
        {
            pvpInfo = Main.config.fightModel.GetStageScoreInfo(oldScoreId);
        }
        else
        {
            pvpInfo = Main.data.character.pvpScoreInfo;
        }
        // The old stage is drawn first, so the animation can move from it to the new one.
        LabStageName.text = pvpInfo.stageInfo;
        TexStand.mainTexture = Main.netResource.GetImageFromAB(pvpInfo.bgImage);
        _setStandEffect(pvpInfo.bgImage);
        TexStand.alpha = 1;
        TexStandNew.alpha = 0;

        // The head frame still shows the old rank here; _effectIco sets it again from the current
        // info partway through the animation.
        Main.scene.ui.topBar.SetFrameByIndex(0, pvpInfo.headFrame);
        // From here on pvpInfo holds the current rank, which the effect chain displays.
        pvpInfo = Main.data.character.pvpScoreInfo;

        // Because && binds tighter than ||, this passes on a season refresh, or when a saved id
        // exists and differs from the current up id. Example: saved 4 with current up 5 takes the
        // level-up branch; saved 6 with current 5 takes the level-down branch.
        if (oldScoreId != -1 && oldScoreId != pvpInfo.up || isRefreshSeason)
        {
            if (PlayerPrefs.GetInt("PVP_GET_GOLD_COUNT", 0) != 0)
            {
                // Returning here leaves MAX_STAGE_SCORE unchanged, so the same comparison runs
                // again on the next call.
                isBreakEffect = true;
                return;
            }
            if (isRefreshSeason)
            {
                // The season banner texture is chosen per language by appending the numeric
                // language type.
                string newTexName = string.Format("xingsaiji_{0}", (int)MonoTool.languageType);
                Texture tex = Main.netResource.GetImageFromAB(newTexName);
                ObjEffectDown.GetComponent<Renderer>().material.mainTexture = tex;
                EffectIcoLvDown.SetActive(true);
                Invoke("_effectSceLvDownShow", 0.5f);
                PlayerPrefs.SetInt("MAX_STAGE_SCORE", pvpInfo.up);
            }
            else if (pvpInfo.up > oldScoreId)
            {
                PlayerPrefs.SetInt("MAX_STAGE_SCORE", pvpInfo.up);
                EffectIcoLvUp.SetActive(true);
                Invoke("_effectSceLvUpShow", 0.5f);
            }
            else
            {
                PlayerPrefs.SetInt("MAX_STAGE_SCORE", pvpInfo.up);
                EffectIcoLvDown.SetActive(true);
                Invoke("_effectSceLvDownShow", 0.5f);
            }

        }
        else
        {
            ShowPvpFightInfo(pvpInfo);
        }
        // Also reached on the no-change path, so the saved best matches the current up id after
        // any call that does not return early.
        PlayerPrefs.SetInt("MAX_STAGE_SCORE", pvpInfo.up);

    }

    private void _setStandEffect(string effectName)
    {
        // Destroys any earlier stand effect so only one sits under this object. If there is no
        // prefab for the name, no effect is shown.
        if (objStandEffect != null)
        {
            NGUITools.Destroy(objStandEffect);
        }

        GameObject prefab = Main.netResource.GetPrefab("effect_" + effectName);
        if (prefab != null)
        {
            objStandEffect = NGUITools.AddChild(gameObject, prefab);
            objStandEffect.transform.localPosition = new Vector3(0, 0, 0);
            objStandEffect.SetActive(true);
        }
    }

    private void _effectSceLvUpShow()
    {
        Npc[npcIndex].SetActive(false);
        pvpTextureWho.gameObject.SetActive(false);
        // The shared "who" texture is moved under the effect and then under the effect sprite. The
        // sprite first copies the name and position of the active silhouette's first child, so the
        // transition starts from what was on screen.
        EffectSceLvUpTextureWho.transform.parent = EffectSceLvUp.transform.GetChild(0);
        TexStand.gameObject.SetActive(false);

        Transform trans = Npc[npcIndex].transform.GetChild(0);
        EffectSceLvUpTexture.mainTexture = Main.netResource.GetImageFromAB(pvpInfo.bgImage);
        EffectSceLvUpSprite.spriteName = trans.GetComponent<UISprite>().spriteName;
        EffectSceLvUpSprite.transform.localPosition = trans.localPosition;
        EffectSceLvUpSprite.MakePixelPerfect();
        EffectSceLvUpTextureWho.transform.parent = EffectSceLvUpSprite.transform;

        EffectSceLvUp.SetActive(true);
        // These timings, together with _hideMask at 0.8 s after _effectLater, make up the whole
        // animation. All of them read pvpInfo when they fire.
        Invoke("_effectLater", 2.5f);
        Invoke("_effectIco", 1.5f);
    }

    private void _effectLater()
    {
        LabStageName.text = pvpInfo.stageInfo;
        float time = 0.5f;
        // Cross-fades the old backdrop out and the new one in over 0.5 s. Each call adds fresh
        // TweenAlpha components to both textures.
        TweenAlpha leave = TexStand.gameObject.AddComponent<TweenAlpha>();
        leave.from = 1;
        leave.to = 0;
        leave.duration = time;

        TexStandNew.mainTexture = Main.netResource.GetImageFromAB(pvpInfo.bgImage);
        _setStandEffect(pvpInfo.bgImage);
        TweenAlpha alpha = TexStandNew.gameObject.AddComponent<TweenAlpha>();
        alpha.from = 0;
        alpha.to = 1;
        alpha.duration = time;
        
        Invoke("_hideMask", 0.8f);
        Npc[npcIndex].SetActive(true);
        pvpTextureWho.gameObject.SetActive(true);
    }

    private void _hideMask()
    {
        ObjMask.SetActive(false);
        TweenAlpha alpha = ObjMask.AddComponent<TweenAlpha>();
        alpha.from = 0.7f;
        alpha.to = 0;
        alpha.duration = 0.5f;
        alpha.PlayForward();
        ObjMask.GetComponent<TweenAlpha>().PlayForward();
        // Turns off every level effect and then shows the current combat info, which ends the
        // chain.
        EffectIcoLvDown.SetActive(false);
        EffectIcoLvUp.SetActive(false);
        EffectSceLvDown.SetActive(false);
        EffectSceLvUp.SetActive(false);

        ShowPvpFightInfo(pvpInfo);
    }

    private void _effectSceLvDownShow()
    {
        Npc[npcIndex].SetActive(false);
        pvpTextureWho.gameObject.SetActive(false);
        EffectSceLvDownTextureWho.transform.parent = EffectSceLvDown.transform.GetChild(0);
        TexStand.gameObject.SetActive(false);

        Transform trans = Npc[npcIndex].transform.GetChild(0);
        EffectSceLvDownTexture.mainTexture = Main.netResource.GetImageFromAB(pvpInfo.bgImage);
        EffectSceLvDownSprite.spriteName = trans.GetComponent<UISprite>().spriteName;
        EffectSceLvDownSprite.transform.localPosition = trans.localPosition;
        EffectSceLvDownSprite.MakePixelPerfect();
        EffectSceLvDownTextureWho.transform.parent = EffectSceLvDownSprite.transform;

        EffectSceLvDown.SetActive(true);
        Invoke("_effectLater", 2.5f);
        Invoke("_effectIco", 1.5f);
    }

    private void _effectIco()
    {
        Main.scene.ui.topBar.SetFrameByIndex(0, pvpInfo.headFrame);
    }


    #region PvpMatch

    /// <summary>
    /// Moves to the next silhouette and wraps from the last index back to 0. StartMatchAnimation
    /// repeats this every 0.1 s until CancelMatchAnimation stops it.
    /// </summary>
    private void _matchAnimationStart()
    {
        Npc[npcIndex].SetActive(false);
        npcIndex++;
        if (npcIndex ==Npc.Length)
        {
            npcIndex = 0;
        }
        Npc[npcIndex].SetActive(true);
    }

    public void CancelMatchAnimation()
    {
        CancelInvoke("_matchAnimationStart");
    }

    public void StartMatchAnimation()
    {
        InvokeRepeating("_matchAnimationStart", 0.1f, 0.1f);
    }
    #endregion

    public void SetShadowEnable(bool enable)
    {
        Npc[npcIndex].SetActive(enable);
    }

    public bool GetIsBreakEffect()
    {
        return isBreakEffect;
    }
}
