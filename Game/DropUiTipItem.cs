/*
 * Shows one tip entry for a battle or a plain text line. SetInfo(int) reads the battle and its
 * chapter from config and shows the look button when player chapter data contains that battle, or
 * the not-open label when it does not. SetInfo(string) shows only the description and hides
 * everything else. Clicking the look button stores the battle ID on the character and switches to
 * the chapter scene.
 */
using UnityEngine;

public class DropUiTipItem : MonoBehaviour
{
	public UILabel desLabel;
	public UILabel chapterLabel;
	public UISprite ico;
	public UILabel openLabel;
	public UISprite lookBtn;

	private DefChapter.ChapterData chapterData;
	private DefChapter.BattleData battleData;
	
	void Awake ()
	{
		if (desLabel != null)
		{
			desLabel.text = string.Empty;
		}
		if(chapterLabel != null)
		{
			chapterLabel.text = string.Empty;
		}
		if(lookBtn != null)
		{
			UIEventListener.Get(lookBtn.gameObject).onClick = LookBtnClick;
		}
	}
	
	void Start ()
	{
		
	}

	/// <summary>
	/// battleData is null until SetInfo(int) has run, so the look button only works on entries
	/// filled that way.
	/// </summary>
	void LookBtnClick(GameObject go)
	{
		Main.sound.Play ("01anniu");
		Main.data.character.sceneChapterBattleID = battleData.ID;
		Main.scene.ChangeSceneState(DefScene.SceneState.CHAPTER);
	}
	
	public void SetInfo(int _battleID)
	{
		chapterData = Main.config.chapter.GetChapterDataByBattleID(_battleID);
		battleData = Main.config.chapter.GetBattleData(_battleID);
		
		
		if(desLabel != null)
			desLabel.text = battleData.name;
		
		if(chapterLabel != null)
			chapterLabel.text = "第"+ chapterData.chapterID +"章";
		
		if (openLabel != null)
		{
			// Only openLabel is null-checked here, so lookBtn must also be assigned whenever
			// openLabel is.
			if(Main.data.chapter.AllBattleContainId(_battleID))
			{
				openLabel.gameObject.SetActive(false);
				lookBtn.gameObject.SetActive(true);
			}
			else
			{
				openLabel.gameObject.SetActive(true);
				lookBtn.gameObject.SetActive(false);
			}
		}
	}
	
	public void SetInfo(string _des)
	{
		if(desLabel != null)
			desLabel.text = _des;
		
		if(lookBtn != null)
		{
			lookBtn.gameObject.SetActive(false);
		}
		
		if(chapterLabel != null)
		{
			chapterLabel.gameObject.SetActive(false);
		}
		
		if (openLabel != null)
		{	
			openLabel.gameObject.SetActive(false);
		}
	}
}
