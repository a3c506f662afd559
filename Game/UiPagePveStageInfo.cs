using UnityEngine;

/// <summary>
/// The stage info panel shown before a battle ("StageInfo" from the campaign page, "StageInfoUI"
/// from the stage list): the stage's name, story, goal, tips, stamina cost and stars. Its enter
/// button starts that stage the way the campaign page's own button does.
/// </summary>
public class UiPagePveStageInfo : MonoBehaviour
{
	public UILabel labName;
	public UILabel labStory;
	public UILabel labWin;
	public UILabel labTip;
	public UILabel labPower;
	public UISprite[] sprStarArr;
	public UIEventListener btnEnter;
	public UIEventListener btnClose;

	private int battleId;

	void Start()
	{
		Main.monoTool.AddBtnSound(btnEnter.gameObject, "Sound/ButtonDown");
		Main.monoTool.AddBtnSound(btnClose.gameObject, "Sound/ButtonDown");
		btnEnter.onClick = _enterClick;
		btnClose.onClick = _closeClick;
	}

	public void SetInfo(int _battleId)
	{
		battleId = _battleId;
		DefChapter.BattleData config = Main.config.chapter.GetBattleData(battleId);
		labName.text = string.Format("{0}.{1}", Main.config.chapter.GetBattleIndex(battleId), config.name);
		labStory.text = config.storyDes;
		labWin.text = config.winDes;
		// A playTips of "0" means the stage has none, so the general tip shows instead.
		labTip.text = (string.IsNullOrEmpty(config.playTips) || config.playTips == "0") ? config.tipDes : config.playTips;
		labPower.text = config.power.ToString();
		// Stars are the player's progress on the stage: the earned ones show, the rest are hidden.
		int star = Main.data.chapter.GetBattleData(battleId).star;
		for (int i = 0; i < sprStarArr.Length; i++)
		{
			sprStarArr[i].gameObject.SetActive(i < star);
		}
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	void _closeClick(GameObject _obj)
	{
		Main.sound.PlayBtnAudio();
		Close();
	}

	/// <summary>
	/// A stage other than the one the page shows (picked in the stage list) is put on the page
	/// first; the page then checks the skill carry tip and stamina and sends CS_PlayStage. The panel
	/// stays open behind the skill carry tip, which closes it when it leads elsewhere.
	/// </summary>
	void _enterClick(GameObject _obj)
	{
		Main.sound.PlayBtnAudio();
		UiPagePve pagePve = Main.scene.ui.pagePve;
		if (pagePve.battleId != battleId)
		{
			if (pagePve.StageList.gameObject.activeSelf)
			{
				pagePve.StageList.SetBattleId(battleId);
			}
			else
			{
				pagePve.SetCurrentStageID(battleId);
			}
		}
		pagePve.EnterStage();
	}
}
