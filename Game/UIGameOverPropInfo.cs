/*
 * Fills one reward card from an item id and returns whether it is a skill: an id with goods data
 * is shown as a skill and also added to the player's skills, while any other id is read as level-1
 * equipment, and the quality picks the border and name background sprites.
 */
using UnityEngine;
using static DefEquip;
using static DefSkill;
using static DefGoods;

public class UIGameOverPropInfo : MonoBehaviour {

	public UISprite SprBorder;
	public UISprite SprNameShadow;
	public UITexture texImage;
	public UILabel labName;
	public UILabel labType;
	public UILabel labExplain;

	/// <summary>
	/// 返回 是否为技能
	/// </summary>
	/// <param name="itemId">Item identifier.</param>
	public bool SetInfo(int itemId)
	{

		int quality;
		bool isSkill;
		string name;

		GoodsData goodsData=Main.config.goods.GetGoodsData(itemId);
		// 物品
		if(goodsData.ID==0)
		{
			EquipData equipData=Main.config.equip.GetEquipData(itemId,1);
			name=equipData.name;
			// Set so the image lookup below loads by the equipment's own id.
			goodsData.resID=itemId;
			isSkill=false;
			quality=equipData.quality;

			labExplain.text=equipData.des;
		}
		else
		{
			name=goodsData.name;
			// 更改数据
			Main.data.skillData.AddHaveSkill(goodsData.resID,1);
			isSkill=true;
			SkillData _skillData=Main.config.skill.GetSkillData(goodsData.value);
			quality=_skillData.quality;
			
			labExplain.text=_skillData.des;
		}

		// 文字特效
		labExplain.alpha=0;
		TweenAlpha.Begin(labExplain.gameObject,2f,1f);

		int _type=(isSkill)?39056:39057;
		labType.text=Main.config.language.GetInfoByIndex(_type);
		texImage.mainTexture=Main.netResource.GetImageFromAB(goodsData.resID);
		labName.text=SystemTools.GetStr(name);

		SprBorder.spriteName=_getQuality(quality,true);
		SprNameShadow.spriteName=_getQuality(quality,false);
	
		return isSkill;
	}

	/// <summary>
	/// isBorder chooses the border glow sprite; otherwise the name background sprite is returned.
	/// </summary>
	private string _getQuality(int quality,bool isBorder)
	{
		if(quality==3)
		{
			if(isBorder)
				return "lanfaguang";
				return "kapaiwenzilandi";
		}
		else if(quality==4)
		{
			if(isBorder)
				return "zifaguang";
				return "kapai wenzi zidi";
		}

		// Qualities other than 3 and 4 get no border and the plain name background.
		if(isBorder)
			return string.Empty;
		return "kapai wenzi di";



	}

}
