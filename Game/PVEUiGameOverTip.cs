/*
 * Runs the end-of-stage result panel. Open must come before SetInfo, because SetInfo branches on
 * the win flag that Open stores. SetInfo fills the head icon, chapter star progress, rewards and
 * music, then starts SetStar, which lights the stars and shows the reward widgets. At the end of
 * that sequence, SetStar either waits for the OK click or plays the box effect when items are
 * queued. _dealPanel handles every OK click. With no queued items it leaves for the UI scene.
 * Otherwise _clickShowBox and _setObjBox reveal the queued items one at a time and reattach the
 * handler after each reveal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using VALBEZA;

public class PVEUiGameOverTip : MonoBehaviour {

	#region 物品获得
	public UIGameOverPropInfo propInfo;
	/// <summary>
	/// All of these are hidden by _clearPanel when the first box is opened.
	/// </summary>
	public GameObject[] objHideArray;
	public GameObject ObjOneCardEffect;
	public GameObject ObjFourToOneEffect;
	public UITexture[] texArray;
	public GameObject ObjProp;
	public GameObject ObjShowBoxEffect;
	public GameObject ObjOpenSkillBoxEffect;
	public GameObject ObjOpenEquipBoxEffect;
	#endregion

	public UITexture texIcon;
	public GameObject objReward;
	public GameObject objStar;
	public UILabel labStarStatus;
	public UILabel labTipClick;
	public UILabel labTip;
	public UILabel labPower;
	public GameObject objGoldFlag;
	public GameObject[] effectStar;
	public UISprite[] sprStar;
	public GameObject objWin;
	public GameObject objLose;
	public UILabel labRewardAdd;
	public UIEventListener okEvent;

	private bool isWin=false;
	/// <summary>
	/// Each reward entry overwrites this flag, so the last entry decides; for example, gold
	/// followed by an item leaves it false.
	/// </summary>
	private bool isShowReward;
	/// <summary>
	/// Item IDs still waiting to be revealed; the head entry is removed after each reveal.
	/// </summary>
	private List<int> getItemList;

	/// <summary>
	/// Stays false until SetStar finishes, so _dealPanel does nothing before then.
	/// </summary>
	private bool isObjPlayOver;
	/// <summary>
	/// Separates a real click (non-null sender) from the call SetStar makes with null.
	/// </summary>
	private bool isClickBg;
	private int stageId;
	/// <summary>
	/// Becomes true after the first reveal, so later reveals first switch the box effects off.
	/// </summary>
	private bool itemClicked;


	#region 私有
	private void _clearPanel()
	{
		for(int i=0;i<objHideArray.Length;i++)
		{
			objHideArray[i].SetActive(false);
		}
	}
	/// <summary>
	/// Deals the panel.
	/// </summary>
	/// <param name="obj">Object.</param>
	private void _dealPanel(GameObject obj)
	{
		// A null sender comes from SetStar, not from a click.
		if(obj==null)
		{isClickBg=false;}

		if(isObjPlayOver)
		{
			// With nothing queued, only a real click leaves the panel; the automatic call just
			// leaves the panel waiting.
			if(getItemList.Count==0)
			{
				if(obj != null)
				{
					okEvent=null;
					Main.guide.Next(true);
					Main.scene.ChangeSceneState(DefScene.SceneState.UI);
				}
			}
			else
			{
				if(obj!=null)
				{
					isClickBg=true;
				}
				// The handler is detached so that repeated clicks cannot start overlapping
				// reveals; _clickShowBox or _setObjBox attaches it again.
				okEvent.onClick=null;
				// 获得物品
				StartCoroutine(_clickShowBox());
			}
		}
	}
	#endregion
	
	public void Open(float _gameTime, int _round, bool _isWin)
	{
		isWin=_isWin;
		objWin.SetActive (isWin);
		objLose.SetActive (!isWin);
	}

	private void _setProStarInfo(int stageId,int starCount)
	{
		// 旧数据
		DataChapter dataChapter=Main.data.chapter;
		// A battle record with ID 0 means the stage had not been cleared before. rewardList must
		// have at least one entry.
		DefChapter.BattleData battleData=dataChapter.GetBattleData(stageId);
		int oldStarCount=Main.data.chapter.GetBattleStarCount();
		List<RewardStar> rewardList=dataChapter.GetShowStarRewardItems (oldStarCount,1);

		string _maxTip=Main.config.language.GetInfoByIndex(1048);
		UiItemEffect _uiEffect=objStar.GetComponent<UiItemEffect>();
		// 非第一次完成
		if(battleData.ID!=0)
		{
			// 如果以前打得分低，得分高的时候(以前不是满分)
			if(battleData.star<3)
			{
				int _addStar=starCount-battleData.star;
				// Example: a stage that had 1 star, now cleared with 3, adds 2; with 10 chapter
				// stars and a next reward at 15, the label reads "12/15". A worse replay is
				// clamped to 0 added.
				_addStar=(_addStar<0) ? 0 : _addStar;
				dataChapter.SetLastStageStarCount(_addStar);

				if((oldStarCount+_addStar)>= rewardList[0].starCount)
				{
					_uiEffect.labProcess.text=_maxTip;
				}
				else
				{
					_uiEffect.labProcess.text=string.Format("{0}/{1}",oldStarCount+_addStar,rewardList[0].starCount);
				}
			}
			// 以前就是满分 不变
			else
			{
				dataChapter.SetLastStageStarCount(0);
				if((oldStarCount)>= rewardList[0].starCount)
				{
					_uiEffect.labProcess.text=_maxTip;
				}
				else
				{
					_uiEffect.labProcess.text=string.Format("{0}/{1}",oldStarCount,rewardList[0].starCount);
				}
			}
		}
		// 第一次完成
		else
		{
			dataChapter.SetLastStageStarCount(starCount);
			// When the total reaches the reward threshold, the configured max text replaces the
			// count.
			if((oldStarCount+starCount)>= rewardList[0].starCount)
			{
				_uiEffect.labProcess.text=_maxTip;
			}
			else
			{
				_uiEffect.labProcess.text=string.Format("{0}/{1}",oldStarCount+starCount,rewardList[0].starCount);
			}
		}
	}

	public void SetInfo(ProtocolClient.SC_FinishStage buff)
	{
		gameObject.SetActive(true);
		stageId=buff.stageId;

		texIcon.mainTexture = Main.netResource.GetImageFromAB ("people_" + Main.data.character.headicon);
		// 重置大小
		texIcon.MakePixelPerfect ();

		// 设置星星
		_setProStarInfo(buff.stageId,buff.star);

		// 获取背包物品数据
		Main.cmd.bag.GetBagList ();
		// A new queue is created on every call; _setRewardInfo fills it, but only on a win.
		getItemList=new List<int>();
		// 通关奖励
		if(isWin)
		{
			if(buff.fullStarReward.Length>0)
			{
				_setRewardInfo(buff.fullStarReward);
			}
			else
			{
				labTip.text = Main.config.chineseWords.GetInfoByIndex (10).info;
			}

			// 播放音乐
			Main.sound.StopBgMusic ();
			float _time=Main.sound.PlayAudioAndGetLength ("victory");

			// Once the result jingle ends, the stage background music resumes.
			Invoke ("PlayMusic",_time);
		}
		// 失败奖励
		else
		{
			// NGUI colour markup shows the power cost in red.
			labPower.text=string.Format("[ff0000]-{0}[-]",buff.consumePower );
			labTip.text = Main.config.chineseWords.GetInfoByIndex (10).info;
			// 播放音乐
			Main.sound.StopBgMusic ();
			float _time= Main.sound.PlayAudioAndGetLength ("failed");

			Invoke ("PlayMusic",_time);
		}

		labTipClick.text = Main.config.chineseWords.GetInfoByIndex (14).info;

		StartCoroutine(SetStar(buff.star));
	}

	private void _setRewardInfo(Item[] fullStarReward)
	{
		// 物品赋值
		int itemId,itemCount;
		UISprite _spr=objGoldFlag.GetComponent<UISprite>();
		// Gold starts the counter animation and keys show the item name. Every other item is
		// queued for a box reveal.
		for(int i=0;i<fullStarReward.Length;i++)
		{
			itemId=fullStarReward[i].itemId;
			itemCount=fullStarReward[i].count;
			// 金币
			if(itemId==DataBag.GOLD_ID)
			{
				isShowReward=true;
				_spr.spriteName="jiesuanjingbi";
				_spr.MakePixelPerfect();
				labRewardAdd.text="0";
				objReward.GetComponent<UiItemEffect>().SetAddCount(itemCount);

				PlayerPrefs.SetInt("PVE_GET_GOLD_COUNT",itemCount);
			}
			// 钥匙，宝箱 指定物品ID
			else if(DataBag.KEYS_List_ID.Contains(itemId))
			{
				isShowReward=true;
				DefGoods.GoodsData _goods=Main.config.goods.GetGoodsData(itemId);
				_spr.spriteName="jiesuanyaoshi";
				_spr.MakePixelPerfect();
				labRewardAdd.text=_goods.name;
			}
			// 非钥匙和金币的物品 技能宝箱奖励
			else
			{
				isShowReward=false;

				// The equip bag request and the move of objStar happen only when the last entry is
				// a queued item.
				if(i==fullStarReward.Length-1)
				{
					Main.cmd.equip.GetEquipBag();
					objStar.transform.localPosition=objReward.transform.localPosition;
				}

				// 获得物品
				PlayerPrefs.SetInt("GET_NEW_ITEM",1);
				getItemList.Add(fullStarReward[i].itemId);
			}
		}
	}

	/// <summary>
	/// Sets the last reward info.
	/// </summary>
	/// <param name="goldCount">Gold count.</param>
	private void _setRewardGold(int goldCount)
	{
		// 物品赋值
		UISprite _spr=objGoldFlag.GetComponent<UISprite>();
		_spr.spriteName="jiesuanjingbi";
		_spr.MakePixelPerfect();
		labRewardAdd.text="0";
		objReward.GetComponent<UiItemEffect>().SetAddCount(goldCount);
		
		PlayerPrefs.SetInt("PVE_GET_GOLD_COUNT",goldCount);
	}

	/// <summary>
	/// Each star shows its effect, shakes the camera, waits 0.2 s, switches to the lit sprite and
	/// waits 0.15 s, so three stars take about 1.05 s.
	/// </summary>
	private IEnumerator SetStar(int starCount)
	{
		for(int i=0;i<starCount;i++)
		{

			effectStar[i].gameObject.SetActive(true);
			Main.scene.fightPVE.res.head.uiCamera.Shock();
			yield return new WaitForSeconds(0.2f);
			sprStar[i].spriteName=_getSriNameByIndex(i);
			yield return new WaitForSeconds(0.15f);
		}

		// 显示物品赋值
		if(isShowReward)
		{
			objReward.SetActive(true);
			yield return new WaitForSeconds(1f);
		}

		objStar.SetActive(true);
		yield return new WaitForSeconds(0.7f);

		if(getItemList.Count==0)
		{
			okEvent.onClick = _dealPanel;
		}
		else
		{
			okEvent.onClick=null;
			// On the skill battle stage, the skill bar icons are copied into texArray for the
			// four-to-one effect, so texArray must not be longer than the skill bar's button
			// array.
			if(stageId==Main.config.@global.GetSkillBattleID)
			{
				// 四合一
				for(int i=0;i<texArray.Length;i++)
				{
					texArray[i].mainTexture=Main.scene.fightPVE.res.skillBar.btnArray[i].icospr.mainTexture;
					texArray[i].MakePixelPerfect();
				}
				ObjFourToOneEffect.SetActive(true);
				ObjShowBoxEffect.SetActive(true);
				yield return new WaitForSeconds(1.4f);
			}
		}
		isObjPlayOver=true;
		// With items queued, this call runs _clickShowBox with isClickBg false, which only shows
		// the closed box and waits for a click.
		_dealPanel(null);
	}

	private void _setOpenBoxEffect(bool isSkill)
	{
		UITexture _box=ObjShowBoxEffect.transform.GetChild(0).GetComponent<UITexture>();
		if(isSkill)
		{
			_box.mainTexture=Main.netResource.GetImageFromAB("jinnang1bi");
		}
		else
		{
			_box.mainTexture=Main.netResource.GetImageFromAB("muxiang");
		}
		_box.MakePixelPerfect();

	}

	/// <summary>
	/// Clicks the show box.
	/// </summary>
	/// <returns>The show box.</returns>
	private IEnumerator _clickShowBox()
	{
		// The box art is chosen from the item at the head of the queue.
		bool isSkillId=_isSkillId(getItemList[0]);
		_setOpenBoxEffect(isSkillId);

		// On later reveals, the effects are switched off and a frame passes, so that turning them
		// on again restarts them.
		if(itemClicked && isClickBg)
		{
			// 隐藏特效
			ObjOpenSkillBoxEffect.SetActive(false);
			ObjOpenEquipBoxEffect.SetActive(false);
			ObjShowBoxEffect.SetActive(false);
			yield return new WaitForEndOfFrame();
		}

		ObjShowBoxEffect.SetActive(true);

		// Only a real click opens the box; the automatic call just attaches the handler.
		if(isClickBg)
		{
			_clearPanel();

			yield return new WaitForSeconds(0.8f);

			bool isSkill=propInfo.SetInfo(getItemList[0]);
			// 有数据
			StartCoroutine(_setObjBox(isSkill));
		}
		else
		{
			okEvent.onClick=_dealPanel;
		}
	}

	/// <summary>
	/// Sets the object box.
	/// </summary>
	/// <returns>The object box.</returns>
	private IEnumerator _setObjBox(bool isSkill)
	{
		// 取信息
		ObjProp.SetActive(false);
		ObjOpenSkillBoxEffect.SetActive(false);
		ObjOpenEquipBoxEffect.SetActive(false);
		yield return new WaitForEndOfFrame();

		// 开始特效
		ObjShowBoxEffect.SetActive(false);

		

		_setOpenBoxEffect(isSkill);

		// 隐藏，显示
		if(isSkill)
		{
			ObjOpenSkillBoxEffect.SetActive(true);
		}
		else
		{
			ObjOpenEquipBoxEffect.SetActive(true);
		}
		yield return new WaitForSeconds(1.5f);


		ObjOneCardEffect.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		ObjProp.SetActive(true);
		yield return new WaitForSeconds(0.6f);
		ObjOneCardEffect.SetActive(false);

		getItemList.RemoveAt(0);
		yield return new WaitForSeconds(1f);
		itemClicked=true;

		okEvent.onClick = _dealPanel;
	}

	/// <summary>
	/// Determines whether this instance is skill identifier the specified itemId.
	/// </summary>
	/// <returns><c>true</c> if this instance is skill identifier the specified itemId; otherwise, <c>false</c>.</returns>
	/// <param name="itemId">Item identifier.</param>
	private bool _isSkillId(int itemId)
	{
		// Returns true whenever the goods config has a non-zero ID for the item.
		if(Main.config.goods.GetGoodsData(itemId).ID==0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Adds the icon tween.
	/// </summary>
	/// <param name="obj">Object.</param>
	private void _addIconTween(GameObject obj)
	{
		// Needs an existing TweenScale on obj. The new tween copies its curve, target and duration
		// but starts from 0.8 scale.
		obj.transform.localScale=Vector3.one*0.8f;
		// 赋值一个动画
		TweenScale _tweenScale=obj.GetComponent<TweenScale>();
		TweenScale _tweenScale2=obj.AddComponent<TweenScale>();
		_tweenScale2.animationCurve=_tweenScale.animationCurve;
		_tweenScale2.from=obj.transform.localScale;
		_tweenScale2.to=_tweenScale.to;
		_tweenScale2.duration=_tweenScale.duration;
		_tweenScale2.enabled=true;
	}
	#region 星星
	private string _getSriNameByIndex(int sprIndex)
	{
		string v_fileName;
		// Index 0, index 1 and any other index each pick a separate sprite, so every star after
		// the third reuses the third sprite.
		if(sprIndex==0)
		{v_fileName= "zuobianxingxingliang";}
		else if(sprIndex==1)
		{v_fileName= "xingxingliang";}
		else
		{v_fileName= "youbianxingxingliang";}
		
		return v_fileName;
	}
	#endregion

	/// <summary>
	/// Called by name through Invoke, so renaming this method breaks the music resume without any
	/// compile error.
	/// </summary>
	void PlayMusic()
	{
		Main.sound.Play ("pve");

	}
	
}
