/*
 * Displays one PVE stage entry: its index and name, its icon, and up to three stars from the saved
 * battle result. SetInfo must run before any click, because both click handlers read battleInfo
 * and pagePveStageList. Clicking the icon selects the stage if it has stars or is the next
 * unpassed stage, and otherwise shows a tip. The info button opens the stage info panel.
 */
using UnityEngine;

public class UiStageItem : MonoBehaviour {
	public UILabel labStageName;
	public UISprite[] sprStarArr;
	public UITexture texStageIcon;
	public UIEventListener btnShowInfo;
	public DefChapter.BattleData battleInfo;
	
	private UiPagePveStageList pagePveStageList;
	private UiPagePveStageInfo stageInfo;

	private bool isPass = false;
	
	void Start () {
		texStageIcon.GetComponent<UIEventListener>().onClick = _iconClick;
		Main.monoTool.AddBtnSound (texStageIcon.gameObject, "Sound/ButtonDown");
		btnShowInfo.onClick = _showInfo;
		Main.monoTool.AddBtnSound (btnShowInfo.gameObject, "Sound/ButtonDown");
	}

	public void _showInfo (GameObject obj) {
		Main.sound.PlayBtnAudio ();
        Main.scene.ui.pagePve.StageInfoUi.gameObject.SetActive(true);
        Main.scene.ui.pagePve.StageInfoUi.SetInfo(battleInfo.ID);
	}

    public void SetInfo(DefChapter.BattleData battleInfo, UiPagePveStageList stageList)
    {
        pagePveStageList = stageList;
        this.battleInfo = battleInfo;
        // The label joins the stage's index from the chapter config with its name, for example 3
        // and a name give "3.name".
        int index = Main.config.chapter.GetBattleIndex(battleInfo.ID);
        labStageName.text = string.Format("{0}.{1}", index, battleInfo.name);
        texStageIcon.mainTexture = Main.netResource.GetImageFromAB(battleInfo.iconID);
        texStageIcon.MakePixelPerfect();
        SetStarInfo();
    }

    private void _resetStar()
    {
        sprStarArr[0].spriteName = "zuobianxingxingan";
        sprStarArr[1].spriteName = "xingxingan";
        sprStarArr[2].spriteName = "youbianxingxingan";
    }

    /// <summary>
    /// Stars are first reset to the dim sprites, then the left, middle and right ones are lit for
    /// star values 1 to 3. Any other value leaves all three dim; for example, star 2 lights the
    /// left and middle ones.
    /// </summary>
    public void SetStarInfo()
    {
        DefChapter.BattleData battle = Main.data.chapter.GetBattleData(battleInfo.ID);
        _resetStar();
        if (battle.star == 1)
        {
            sprStarArr[0].spriteName = "zuobianxingxingliang";
        }
        else if (battle.star == 2)
        {
            sprStarArr[0].spriteName = "zuobianxingxingliang";
            sprStarArr[1].spriteName = "xingxingliang";

        }
        else if (battle.star == 3)
        {
            sprStarArr[0].spriteName = "zuobianxingxingliang";
            sprStarArr[1].spriteName = "xingxingliang";
            sprStarArr[2].spriteName = "youbianxingxingliang";
        }
        // A stage counts as passed when its saved star value is nonzero.
        isPass = battle.star == 0 ? false : true;
    }

    public void _iconClick (GameObject obj)
    {
        if (isPass)
        {
            pagePveStageList.SetBattleId(battleInfo.ID);
        }
        else
        {
            // An unpassed stage can still be picked if it is the next one to clear.
            if (battleInfo.ID == Main.data.chapter.GetNotPassStageId())
            {
                pagePveStageList.SetBattleId(battleInfo.ID);
            }
            else
            {
                ConfigLanguage lang = Main.config.language;
                // The tip text joins language entries 1001 and 1002.
                string info = lang.GetInfoByIndex(1001) + lang.GetInfoByIndex(1002);
                Main.tips.AlertTip(info, null, "提示");
            }
        }
    }
}
