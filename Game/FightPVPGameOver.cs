/*
 * Fills in and animates the PvP match-end panel from an SC_PvPMatchEnd message. SetInfo is the
 * entry point. It records the double-point and streak flags, writes the score and reward labels,
 * and empties the loser's HP bar. It also swaps the background music for a victory or defeat clip
 * and requests fresh character and PvP data. It then starts SetStar, which reveals the stars one
 * by one and afterwards the score, gold, click hint and badges in timed steps, reading flags set
 * earlier by SetInfo and _setRewardInfo. The close button only responds one second after Start,
 * and a click returns the scene to the UI state.
 */
using UnityEngine;
using System.Collections;
using NsProtocolClient = global::ProtocolClient;

public class FightPVPGameOver : MonoBehaviour
{
    public GameObject objShock;
    public UITexture texIcon;
    public GameObject goldEffect;
    public GameObject objScore;
    public GameObject objGold;
    public GameObject objClickHint;
    public UILabel labTipClick;
    
    public GameObject objDouble;
    public GameObject objSeriousWin;
    public GameObject objHistoryHeight;

    public UILabel labTip;
    public UILabel labPunish;
    public UISprite[] sprStar;
    public GameObject[] effectStar;

    public GameObject objWin;
    public GameObject objLose;
    public UILabel labScore;
    public UILabel labAddScore;
    public UILabel labAddReward;

    public UIEventListener  btnClose;
    
    /// <summary>
    /// These three flags are written by SetInfo and _setRewardInfo before SetStar reads them, which
    /// happens after its star loop.
    /// </summary>
    private bool isDouble = false;
    private bool isSeriousWin = false;
    private bool isHistoryHeight = false;

    void Start()
    {
        // The close handler is attached one second after Start; until then, clicks on btnClose do
        // nothing here.
        Invoke("_waitTimeAddClick", 1);
    }

    /// <summary>
    /// The argument is ignored: a click plays a sound and switches the scene state to UI, which is
    /// how the panel is left.
    /// </summary>
    void _closeObj(GameObject go)
    {
        Main.sound.Play("01anniu");
        Main.scene.ChangeSceneState(DefScene.SceneState.UI);
    }

    public void SetInfo(NsProtocolClient.SC_PvPMatchEnd buff)
    {
        texIcon.mainTexture = Main.netResource.GetImageFromAB("people_" + Main.data.character.headicon);
        texIcon.MakePixelPerfect();

		ConfigLanguage language = Main.config.language;
		// The code treats 0 as "on" for both fields: doublePoint == 0 turns on the double badge
		// and alwaysWin == 0 the streak badge.
		if (buff.doublePoint == 0)
		{
			isDouble = true;
		}
		if (buff.alwaysWin == 0)
		{
			isSeriousWin = true;
		}

        //向服务器通知获取新数据
        Main.cmd.character.GetCharacterData();

		// Score info is set for both outcomes; result 0 takes the win branch and any other value
		// the loss branch.
		_setScoreInfo(buff);
		if (buff.result == 0)
		{
			_setRewardInfo(buff);

            // On a win the NPC bar is forced to 0 of its total HP with no animation targets, so
            // the opponent shows empty whatever the last update drew.
            DefFight.FightPlayerData otherPlayerData = Main.scene.fight.data.GetPlayerData(DefFight.Controller.NPC);
            Main.scene.fight.ui.head.npcHpBar.SetHp(0, otherPlayerData.totalHp, null, null, null);
            DataCharacter playerdata = Main.data.character;
            // lastPvpStarCount is changed only while freeBox2CurrentNum differs from
            // freeBox2TotalNum.
            if (playerdata.freeBox2CurrentNum != playerdata.freeBox2TotalNum)
            {
                playerdata.lastPvpStarCount = buff.star;
            }
			Main.sound.StopBgMusic();
			// PlayMusic resumes the "pvp" track once the clip has ended; for example, a 3.5 s clip
			// schedules it 3.5 s later.
			float time = Main.sound.PlayAudioAndGetLength("victory");
			Invoke("PlayMusic", time);
		}
		else
		{
            DefGuide.TipsData tips = Main.config.guide.GetRandomTips(false);
            labTip.text = tips.des;

            // A count of 0 hides the punishment label; otherwise the count is formatted into
            // language entry 1036.
            if (buff.pvpUnpunishCount == 0)
            {
                labPunish.gameObject.SetActive(false);
            }
            else
            {
                labPunish.gameObject.SetActive(true);
                labPunish.text = string.Format(language.GetInfoByIndex(1036), buff.pvpUnpunishCount);
            }

            DefFight.FightPlayerData playerData = Main.scene.fight.data.GetPlayerData(DefFight.Controller.PLAYER);
            Main.scene.fight.ui.head.playerHpBar.SetHp(0, playerData.totalHp, null, null, null);
			Main.sound.StopBgMusic();
			float time = Main.sound.PlayAudioAndGetLength("failed");
			Invoke("PlayMusic", time);
		}
		
		// This uses the same test as above, so result 0 shows objWin and any other value shows
		// objLose.
		bool isWin = buff.result == 0 ? true : false;
		objWin.SetActive(isWin);
		objLose.SetActive(!isWin);

		labTipClick.text = Main.config.chineseWords.GetInfoByIndex(14).info;
        
        StartCoroutine(SetStar(buff.star));

        //向服务器通知再次获取下一场
        Main.cmd.fight.GetPvpInfo();
    }

	void _setScoreInfo(NsProtocolClient.SC_PvPMatchEnd buff)
	{
		DataCharacter data = Main.data.character;
		// The stored pvpPoint is the post-match total, while labScore shows the pre-match value.
		// For example, point 1200 and add -25 give pvpPoint 1175, the label "1200" and the delta
		// text "([ff0000]-25[-])".
		data.pvpPoint = buff.self.point + buff.self.add;
		labScore.text = buff.self.point.ToString();
		// An add of 0 leaves labAddScore untouched; negative values carry their own minus sign, so
		// no prefix is added.
		if (buff.self.add > 0)
		{
			labAddScore.text = string.Format("([ff0000]+{0}[-])", buff.self.add);
		}
		else if (buff.self.add < 0)
		{
			labAddScore.text = string.Format("([ff0000]{0}[-])", buff.self.add);
		}
	}

	void _setRewardInfo(NsProtocolClient.SC_PvPMatchEnd buff)
	{
        // The count is written to PlayerPrefs even when it is 0. A non-zero count sets
        // labAddReward to "0", which SetStar later checks before revealing objGold, and it also
        // turns on the history badge flag.
        int count = buff.rewordCount;
        PlayerPrefs.SetInt("PVP_GET_GOLD_COUNT", count);
        if (count != 0)
        {
            labAddReward.text = "0";
            goldEffect.SetActive(true);
            objGold.GetComponent<UiItemEffect>().SetAddCount(count);
            isHistoryHeight = true;
        }
	}

	IEnumerator SetStar(int starCount)
	{
        UiCamera mg = Main.scene.fight.ui.head.uiCamera;
		// starCount indexes effectStar and sprStar directly, so it must not exceed their lengths.
		// Each star takes 0.35 s (effect and shake, 0.2 s, sprite swap, 0.15 s), so three stars
		// take 1.05 s.
		for (int i=0; i<starCount; ++i)
		{
            effectStar[i].gameObject.SetActive(true);
            mg.Shock();
			yield return new WaitForSeconds(0.2f);
            sprStar[i].spriteName = _getSriNameByIndex(i);
			yield return new WaitForSeconds(0.15f);
		}

        float waitTime = 0.5f;

        objScore.SetActive(true);

        // objGold is revealed only when labAddReward's text isn't empty, such as after
        // _setRewardInfo set it to "0".
        if (labAddReward.text != string.Empty)
        {
            yield return new WaitForSeconds(waitTime);
            objGold.SetActive(true);
        }

        yield return new WaitForSeconds(waitTime);
        objClickHint.SetActive(true);

        // Both badges appear together with a single shake when either flag is set.
        if (isDouble || isSeriousWin)
        {
            objDouble.SetActive(isDouble);
            objSeriousWin.SetActive(isSeriousWin);
            mg.Shock();
        }

        yield return new WaitForSeconds(waitTime);

        // objHistoryHeight follows isHistoryHeight, and the final shake runs in every case.
        objHistoryHeight.SetActive(isHistoryHeight);
        mg.Shock();
	}

	/// <summary>
	/// Index 0 and index 1 each get their own sprite name; every higher index shares the third
	/// name.
	/// </summary>
	string _getSriNameByIndex(int sprIndex)
	{
		string sprName = string.Empty;
		if (sprIndex == 0)
		{
			sprName = "zuobianxingxingliang";
		}
		else if (sprIndex == 1)
		{
			sprName = "xingxingliang";
		}
		else
		{
			sprName = "youbianxingxingliang";
		}
		return sprName;
	}

	void PlayMusic()
	{
		Main.sound.Play("pvp");
	}

    private void _waitTimeAddClick()
    {
        btnClose.onClick = _closeObj;
    }

}
