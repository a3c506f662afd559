/*
 * Top bar that copies player data into arrays of widgets so every copy of a display stays in sync:
 * gold, equip and skill segment counts, head icon and frame, name, PvP points, VIP and mail
 * markers, and star progress. Start prepares the buttons through the base class and then fills
 * everything once through SetBaseInfo. Callers refresh single parts later, and UpdateBaseInfo
 * counts one label up to its new total. Clicks open the shop, player info, VIP or star reward
 * views, chosen by the button's name.
 */
using UnityEngine;
using System.Collections;

public class UiTopBar : BaseUiPanel
{
	public GameObject[]		skillSegment;
	public GameObject[]		equipSegment;

	public UILabel[] 		LabEquipSegment;
	public UILabel[]		LabGold;
	public UILabel[]		LabSkillSegment;

	public UITexture[] 		TexHeadIcon;

	public UISprite[]  		SprFrame;

	public UILabel[] 		LabPlayerName;
	public UILabel[]		LabPvpScore;

	public GameObject[] 	ObjVip;
	public GameObject[] 	ObjVipFlag;

	public GameObject[]		ObjNewMail;
	
	public GameObject[]		ShareFlag;
	
	public UiStarReward		starReward;

	public GameObject		ObjStarBeat;
	public UILabel			LabStarInfo;
	public GameObject		ObjStarClick;
	public UISprite SprStar;
	void Start () 
	{
		base.Start ();
		SetBaseInfo ();
	}

	/// <summary>
	/// index defaults to 0 and is not range-checked, so an index past the end of the array throws.
	/// </summary>
	public GameObject GetSegment( bool isSkillSegment , int index = 0)
	{
		return isSkillSegment ? skillSegment[index] : equipSegment[index];
	}

	public override void ClickEvent (GameObject obj)
	{
		if(Input.touchCount < 2)
		{
			playBtnSound();
			switch (obj.name)
			{
			case "BtnCharge":
				Main.scene.ui.pageShop.ShowMeTheMoney();
				break;
				
			case "BtnEquipSegment":
				// Shows the button's first child. A CloseBg click below hides whatever object is
				// its parent.
				obj.transform.GetChild(0).gameObject.SetActive(true);
				break;
				
			case "BtnSkillSegment":
				obj.transform.GetChild(0).gameObject.SetActive(true);
				break;
				
			case "CloseBg":
				obj.transform.parent.gameObject.SetActive(false);
				break;
				
			case "BtnPlayer":
				Main.scene.ui.PersonalInfo.gameObject.SetActive(true);

				// Shows the info panel first, then requests the detail info for the player's own
				// ID.
				Main.cmd.character.PlayerDetailInfo(Main.data.character.ID);
				break;
				
			case "BtnVip":
				Main.scene.ui.pageShop.uiCharge.uiBuyVip.ShowVipInfo(null);
				break;
			case "BtnStar":

				_starClick(obj);

				break;

			default:
				break;
			}
		}
	}


	/// <summary>
	/// Each call creates a new StarReward prefab under the PVE page and keeps the newest one in
	/// starReward. The clicked object's child label text is passed on as the star caption.
	/// </summary>
	private void _starClick(GameObject obj)
	{
		
		GameObject obj1 = Main.netResource.GetPrefab("StarReward");

		

		obj1 = NGUITools.AddChild(Main.scene.ui.pagePve.gameObject, obj1);
		
		obj1.gameObject.SetActive(true);
		starReward = obj1.GetComponent<UiStarReward>();
		starReward.SetStarLabInfo(obj.GetComponentInChildren<UILabel>().text);
		
	}

	#region 设置ui显示
	/// <summary>
	/// Refreshes every display once. Start calls it after the base setup.
	/// </summary>
	public  void SetBaseInfo()
	{
		SetBarBaseInfo();
		SetHeadIcon ();
		SetFrame ();
		SetPlayerName ();
		SetPvpScore ();
		SetVipInfo ();
		SetStarInfo ();
		SetMailFlag ();
	
	}
	
	public  void SetBarBaseInfo()
	{
		SetBaseInfo (UiGoLocation.GoType.MONEY);
		SetBaseInfo (UiGoLocation.GoType.EQUIP_SEGMENT);
		SetBaseInfo (UiGoLocation.GoType.SKILL_SEGMENT);
	}
	
	/// <summary>
	/// Writes the current count into every label of the chosen type. Other GoType values change
	/// nothing.
	/// </summary>
	public  void SetBaseInfo(UiGoLocation.GoType typeInfo)
	{
		switch (typeInfo)
		{
		case UiGoLocation.GoType.EQUIP_SEGMENT:
			for(int i=0;i<LabEquipSegment.Length;i++)
			{
				LabEquipSegment[i].text = Main.data.bag.GetCount(DataBag.EQUIP_SEGMENT_ID).ToString();
			}
			break;
			
		case UiGoLocation.GoType.MONEY:
			for(int i=0;i<LabGold.Length;i++)
			{
				LabGold[i].text = Main.data.bag.GetGoldCount().ToString();
			}
			break;
			
		case UiGoLocation.GoType.SKILL_SEGMENT:
			for(int i=0;i<LabSkillSegment.Length;i++)
			{
				LabSkillSegment[i].text = Main.data.bag.GetCount(DataBag.SKILL_SEGMENT_ID).ToString();
			}
			break;

		default:
			break;
		}
	}
	
	/// <summary>
	/// Animates only the label at index. When counting ends, SetBarBaseInfo rewrites all labels of
	/// all three bars.
	/// </summary>
	public void UpdateBaseInfo(UiGoLocation.GoType typeInfo,int index = 0)
	{
		switch (typeInfo)
		{
		case UiGoLocation.GoType.EQUIP_SEGMENT:
			int maxEquipSegmentCnt = Main.data.bag.GetCount(DataBag.EQUIP_SEGMENT_ID);
			StartCoroutine(_setSegmentValue(LabEquipSegment[index],maxEquipSegmentCnt));
			break;
			
		case UiGoLocation.GoType.SKILL_SEGMENT:
			int maxSkillSegmentCnt = Main.data.bag.GetCount(DataBag.SKILL_SEGMENT_ID);
			StartCoroutine(_setSegmentValue(LabSkillSegment[index],maxSkillSegmentCnt));
			break;
			
		case UiGoLocation.GoType.MONEY:
			int maxGold = Main.data.bag.GetGoldCount();
			StartCoroutine(_setSegmentValue(LabGold[index],maxGold));
			break;
			
		default:
			break;
		}
	}
	
	IEnumerator _setSegmentValue(UILabel lab,int maxValue)
	{
		// The step is a tenth of the gap, with a minimum of 1. For example, going from 120 to 500
		// gives steps of 38, so the label shows 120, 158, … 462 over ten 0.01 s waits. When the
		// value drops, the loop never runs and the label jumps straight to maxValue.
		int gapValue = (maxValue - int.Parse (lab.text)) / 10;
		gapValue = (gapValue == 0) ? 1 : gapValue;
		int lastValue = SystemTools.IsInteger (lab.text) ? int.Parse (lab.text) : 0;
		for (int time = lastValue; time < maxValue; time += gapValue)
		{
			yield return new WaitForSeconds(0.01f);
			
			lab.text = time.ToString();
		}
		// Sets the exact total, because the stepped loop stops short of it.
		lab.text = maxValue.ToString ();
		
		// Refreshes every label afterwards, so the other copies of the value catch up.
		SetBarBaseInfo();
	}


	public void SetHeadIcon()
	{
		Texture tex = Main.netResource.GetImageFromAB(Main.data.character.headicon);
		for(int i=0;i<TexHeadIcon.Length;i++)
		{
			TexHeadIcon[i].mainTexture = tex;
		}
	}

	public void SetFrame()
	{
		for(int i=0;i<SprFrame.Length;i++)
		{
			SprFrame[i].spriteName = Main.data.character.pvpScoreInfo.headFrame;
		}
	}

	public void SetFrameByIndex(int index, string frameName)
	{
		SprFrame [index].spriteName = frameName;
	}
	
	public void SetPlayerName()
	{
		for(int i=0;i<LabPlayerName.Length;i++)
		{
			LabPlayerName[i].text = Main.data.character.name;
		}
	}
	
	public void SetPvpScore()
	{
		for(int i=0;i<LabPvpScore.Length;i++)
		{
			LabPvpScore[i].text = Main.data.character.pvpPoint.ToString ();
		}
	}
	
	public void SetVipInfo()
	{
		DataCharacter data = Main.data.character;
		
		for(int i=0;i<ObjVipFlag.Length;i++)
		{
			// The VIP flag shows while the daily bonus has not been taken. The VIP object shows
			// while VIP days remain.
			ObjVipFlag[i].SetActive(!data.isGetDailyBonus);
		}
		
		for(int i=0;i<ObjVip.Length;i++)
		{
			ObjVip[i].SetActive(data.vipReamainday > 0);
		}
	}

	public void SetMailFlag()
	{
		bool isMail=Main.data.mail.newMailCount > 0 ? true : false;


		for(int i=0;i<ObjNewMail.Length;i++)
		{
			ObjNewMail[i].SetActive(isMail);
		}
	}
	public void SetBeatStarEnable(bool enableBeat)
	{
		ObjStarBeat.SetActive (enableBeat);
	}
	public void SetStarInfo(bool isClick=true)
	{
		DataChapter chapterData = Main.data.chapter;
		
		//显示的总的
		int sumStar=chapterData.GetBattleStarCount();
		
		//最近可以领取的目标
		VALBEZA.RewardStar curRewardInfo=chapterData.GetNextRewardInfo(sumStar);
		int lastStar=Main.data.chapter.GetLastStageStarCount();
		
		// Shows stars minus lastStar over the next reward's target, or over the total when no
		// reward is left. For example, 25 stars, 0 in the last stage and a target of 30 gives
		// "25/30".
		LabStarInfo.text = string.Format ("{0}/{1}",sumStar- lastStar, curRewardInfo != null ? curRewardInfo.starCount : sumStar);
		// The star display changes only when a reward remains and lastStar is 0. Otherwise the
		// beat effect and star sprite keep their previous state.
		if (curRewardInfo != null&&lastStar==0) {
		
			if (sumStar>=curRewardInfo.starCount)
			{
				// When the player comes from PVE with enough stars, the reward popup opens by
				// itself, but only while starReward is unset. In any other case the beating
				// indicator is shown and the star sprite hidden.
				if (chapterData.isFromPve)
				{
					if (starReward==null)
					{
						_starClick (ObjStarClick);
						SetBeatStarEnable(false);
					}
				}
				else
				{
					SetBeatStarEnable(true);
					SprStar.enabled=false;
				}
			}
			else
			{
				SprStar.enabled= true;
				SetBeatStarEnable(false);
			}
		}

	}
	#endregion
}
