/*
 * Shows the popup for a newly obtained or upgraded equipment or skill. Both paths shrink the icon
 * to a tenth, then scale it up with a tween. After that, timed Invoke calls reveal the last star,
 * then the effect behind the card, then the background light. The upgrade path also shows the rank
 * stars, a progress bar toward the next level and a formatted upgrade line. Clicking the
 * background plays a button sound and destroys the whole popup.
 */
using UnityEngine;
using System.Collections.Generic;
using static DefEquip;
using static DefSkill;
//新获得或升级的物体表现
public class UiNewGet : MonoBehaviour 
{
	/// <summary>
	/// Items at this level have no next level, so the progress bar is hidden.
	/// </summary>
	private const int MAX_ITEM_LEVEL = 5;
	/// <summary>
	/// Bag items with this ID count toward every upgrade, added to the item's own point item.
	/// </summary>
	private const int UPGRADE_ITEM_ID = 210013;

	public GameObject ObjCardBgLight;				/// 卡牌散射的光
	public GameObject ObjCardEffect;				/// 出现的卡背后的效果

	public GameObject ObjStarEffect;				///星星特效

	public UILabel LabUpgradeInfo;					/// 升级的文字描述

	public GameObject ObjNewGet;					///新获得的物品
	public GameObject ObjUpgrade;					///升级的物品

	public UILabel LabProcess;						/// 进度
	public UISlider SliProcess;						/// 进度条显示

	public UILabel labGetSkill;						///获得物品还是技能
	public GameObject ObjBg;						/// 背景

	public GameObject ObjRank;                      /// 星级


	private List<GameObject> m_ObjRankList;		/// 这次进来新增加的星级
	private GameObject m_ObjLastStar;												/// 最后获得的星级

	public IcoInfo icoInfo;

	void Start()
	{
		BaseUiPanel.SetBtnBaseInfo(ObjBg, false);
		// Clicking the background is the only way the popup closes itself.
		UIEventListener.Get(ObjBg).onClick = _objClick;
    }
	
	void _objClick(GameObject obj) 
	{
		Main.sound.PlayBtnAudio();
		NGUITools.Destroy(this.gameObject );
	}

	/// <summary>
	/// 新增加或升级的装备的装备情况
	/// </summary>
	/// <param name="equipData"></param>
	public void ShowEquipInfo(EquipData equipData)
	{
		ObjNewGet.SetActive(false);
		ObjUpgrade.SetActive(true);
	
		// The upgrade icon grows over 0.1 seconds, so the last star shows 0.4 seconds after the
		// call.
		_setItemIco(equipData.ID.ToString(), 0.1f, equipData.quality);
		//设置最后星级及process
		_setLastStarInfo(equipData.level);
		_setProcess(equipData.ID, equipData.level);
		var str = Main.config.language.GetInfoByIndex(51022);
		// Text 51022 is a format template that takes the name as {0} and the level as {1}.
		LabUpgradeInfo.text = string.Format(str, equipData.name, equipData.level);
	}

	public void ShowSkillInfo(DefSkill.SkillData skillData)
    {
        ObjNewGet.SetActive(false);
        ObjUpgrade.SetActive(true);

        _setItemIco(skillData.skillID.ToString(), 0.1f, skillData.quality);
        //设置最后星级及process
        _setLastStarInfo(skillData.level);
        _setProcess(skillData.skillID, skillData.level);
        var str = Main.config.language.GetInfoByIndex(51022);
        LabUpgradeInfo.text = string.Format(str, skillData.name, skillData.level);
    }

	private void _setLastStarInfo(int level)
	{
		// SetRankInfo returns the newest star. It stays hidden until _showLastStar, and the star
		// effect is added as its child so both appear together.
		m_ObjLastStar =icoInfo.SetRankInfo(level, 25, -95);
		m_ObjLastStar.SetActive(false);
		//物品获得后的显示Start光效
		var objStar = NGUITools.AddChild(m_ObjLastStar, ObjStarEffect);
		objStar.SetActive(true);
	}

	/// <summary>
	/// Example: 7 matching items held and 20 needed for the next level give "7/20" and a slider
	/// value of 0.35.
	/// </summary>
	private void _setProcess(int itemId, int itemLevel)
	{
		if (itemLevel != MAX_ITEM_LEVEL)
		{
			var objPointItemId = Main.config.goods.GetPointItemId(itemId);
			var curNum = Main.data.bag.GetCount(objPointItemId) + Main.data.bag.GetCount(UPGRADE_ITEM_ID);

            var vo = Main.config.goods.GetPointItemData(itemId, itemLevel + 1);

            LabProcess.text = string.Format("{0}/{1}",curNum,vo.num);
			SliProcess.value = curNum* 1.0f / vo.num;

			SliProcess.transform.parent.gameObject.SetActive(true);
		}else
		{
			SliProcess.transform.parent.gameObject.SetActive(false);
		}
	}

	void _showLastStar()
	{
		//最后一颗星显示
		if (m_ObjLastStar != null)
		{
			m_ObjLastStar.SetActive(true);
		}
		// Makes up the chain of reveals: the star, then the card effect 0.3 seconds later, then
		// the background light 1.0 second after that.
		Invoke("_showCardEffct",0.3f);
	}

	void _showCardEffct()
	{
		//新出现卡牌后，缩放时后面散射的光
		ObjCardEffect.SetActive(true);
		Invoke("_showBgLightEffect",1.0f);
	}

	void _showBgLightEffect()
	{
		ObjCardBgLight.SetActive(true);
	}

	/// <summary>
	/// 新获得物品
	/// </summary>
	/// <param name="objId"></param>
	public void SetNewGetInfo(int objId)
	{

        ObjNewGet.SetActive(true);
		ObjUpgrade.SetActive(false);
        bool isGetSkill;
		string itemName;
		int quality;
		// Looks up the ID as a level-1 equipment. An empty result (ID 0) means the ID is treated
		// as a skill.
		var equipData = Main.config.equip.GetEquipData(objId, 1);
		if(equipData.ID == 0)
        {
            isGetSkill = true;
            var skillData = Main.config.skill.GetSkillData(objId);
            itemName = skillData.name;
            quality = skillData.quality;
		}
		else
        {
            isGetSkill = false;
            itemName = equipData.name;
            quality = equipData.quality;
        }
		_setNewGetInfo(objId,itemName,isGetSkill, quality);
	}

    /// <summary>
    /// 通过装备或技能的名字
    /// </summary>
    /// <param name="objId">对象Id</param>
    /// <param name="itemName">对象名称</param>
    /// <param name="isGetSkill">是否为技能</param>
    /// <param name="quality">对象品质</param>
    private void _setNewGetInfo(int objId,string itemName,bool isGetSkill,int quality)
    {

		_setItemIco(objId.ToString(), 0.3f, quality);

		itemName = SystemTools.GetStr(itemName);
        icoInfo.LabName.text = itemName;
	    if (isGetSkill)
	    {
	        // Text 1049 is used for skills and 1050 for equipment.
	        labGetSkill.text = Main.config.language.GetInfoByIndex(1049);
	    }
	    else
	    {
	        labGetSkill.text = Main.config.language.GetInfoByIndex(1050);
	    }
	}

	/// <summary>
	/// Sizes the icon to its sprite's pixel size and then shrinks it to a tenth, which is the
	/// tween's starting scale.
	/// </summary>
	private void _setItemIco(string itemIcoName,float tweenTime,int quality)
	{
		//设置物品的品质
		icoInfo.SetIcoFrameByQuality(quality);
		icoInfo.SetTex(itemIcoName);
		//确定Sprite的尺寸
		icoInfo.iconspr.MakePixelPerfect();
		icoInfo.iconspr.transform.localScale = Vector3.one * 0.1f;
		_addTexTween(tweenTime);
	}

	private void _addTexTween(float tweenTime)
	{
        // The object must be active for the scale tween to run.
        gameObject.SetActive(true);

        var tweenSca = icoInfo.iconspr.GetComponent<TweenScale>();
        if (tweenSca != null)
        {
            // An existing tween is only re-enabled, so it keeps the from, to and duration it was
            // first given, not the new tweenTime.
            tweenSca.enabled = true;
        }
        else
        {
            tweenSca = icoInfo.iconspr.gameObject.AddComponent<TweenScale>();
            tweenSca.from = Vector3.one * 0.1f;
            tweenSca.to = Vector3.one * 1.5f;
            tweenSca.duration = tweenTime;
            tweenSca.enabled = true;
        }
		//在卡牌动画放到最大的时候再放一颗星
		Invoke("_showLastStar",tweenTime + 0.3f);
	}
}
