/*
 * A shared base for the item detail popups. Subclasses fill in the labels and then call the
 * protected helpers, which set the quality frame, the compose button, the soul-refining panel and
 * the recommended-item icon. Button taps reach ClickEvent, which routes them by object name to the
 * abstract Use, Compose and Upgrade handlers. The upgrade flow relies on state set earlier:
 * setSoulInfo loads upgradeData, and setCanUpgrade and deductSoulInfo later read it. The compose
 * helpers read composeData, which the subclass must assign beforehand.
 */
using UnityEngine;

public abstract class UiGoodsItemInfoTip : BaseUiPanel
{

    public UILabel typeLabel;
    public UILabel qualityLabel;
    public UILabel btnComposeLabel;
    public UISprite qualityBg;
    public UILabel nameLabel;
    public UILabel desLabel;
    public UILabel des2Label;

    public GameObject ObjSoulInfo;
    public UISprite SprSoulFrame;
    public UISprite SprSoul;
    public GameObject ObjFullLevel;
    public UILabel LabAppointCount;
    public UILabel LabAllCount;

    /// <summary>
    /// The number of segments the current recipe needs. It is set by SetComposeInfo so that the
    /// compose handler can deduct the same amount.
    /// </summary>
    protected int needSegCount;
    public UISprite SprUse;
    public UISprite SprCompose;
    public GameObject objCompose;
    public GameObject objNotCompose;
    public GameObject ObjRecommend;
    protected DefCompose.ComposeData composeData;
    /// <summary>
    /// Backing field for IsSegmentPlenty. Always assign through the property so the button's look
    /// and collider stay in step.
    /// </summary>
    protected bool isSegmentPlenty;

    #region 炼魂信息

    protected DefGoods.ObjUpgradeData upgradeData;
    public GameObject ObjUpgradeInfo;
    public GameObject ObjLift;
    public UILabel LabUpgradeInfo;

    #endregion

    #region Property


    public bool IsSegmentPlenty
    {
        get { return isSegmentPlenty; }
        // One flag drives three things together: whether the compose button can be clicked, which
        // sprite it shows, and the label colour (white when there are enough segments, red when
        // there are not).
        set
        {
            isSegmentPlenty = value;
            SprCompose.GetComponent<BoxCollider>().enabled = isSegmentPlenty;
            SprCompose.spriteName = isSegmentPlenty ? "dabut" : "dabuthui";
            btnComposeLabel.color = isSegmentPlenty ? Color.white : Color.red;
        }
    }
    #endregion
    public abstract void UseClick(GameObject obj);
    public abstract void ComposeClick(GameObject obj);
    public abstract void UpgradeClick(GameObject obj);
    protected abstract void clickUpgrade(GameObject obj);

    protected void SetQualityInfo(int quality)
    {
        // Quality 3 and quality 4 each get their own frame and background. Every other value falls
        // back to the common pair.
        if (quality == 3)
        {
            SprSoulFrame.spriteName = "lansehun";
            qualityBg.spriteName = "lan-di";
        }
        else if (quality == 4)
        {
            SprSoulFrame.spriteName = "zisehun";
            qualityBg.spriteName = "shishidi";
        }
        else
        {
            SprSoulFrame.spriteName = "putonghun";
            qualityBg.spriteName = "putongdi";
        }
    }
    /// <summary>
    /// isCompose picks the compose button over the use button. ifGet == 2 shows the compose button
    /// in a disabled state. Otherwise the cost and affordability are filled in only when both
    /// compose and itemId are non-zero. composeData must already be loaded for this branch.
    /// </summary>
    protected void SetComposeInfo(bool isCompose, int ifGet, int compose, int itemId, bool isSkill)
    {
        if (isCompose)
        {
            SprUse.gameObject.SetActive(false);
            SprCompose.gameObject.SetActive(true);
            if (ifGet == 2)
            {
                SprCompose.spriteName = "dabuthui";
                SprCompose.GetComponent<BoxCollider>().enabled = false;
                objCompose.SetActive(false);
                objNotCompose.SetActive(true);
            }
            else
            {
                objCompose.SetActive(true);
                objNotCompose.SetActive(false);
                if (compose != 0 &&
                    itemId != 0)
                {
                    // The label shows the recipe's segment count. Example: a recipe needing 30
                    // segments with 25 in the bag displays 30, and IsSegmentPlenty becomes false.
                    btnComposeLabel.text = composeData.num.ToString();
                    needSegCount = composeData.num;

                    int count = 0;
                    // Skills and equipment take segments from different bag entries.
                    if (isSkill)
                    {
                        count = Main.data.bag.GetCount(DataBag.SKILL_SEGMENT_ID);
                    }
                    else
                    {
                        count = Main.data.bag.GetCount(DataBag.EQUIP_SEGMENT_ID);
                    }

                    IsSegmentPlenty = count >= composeData.num;

                }

            }
        }
        else
        {
            SprUse.gameObject.SetActive(true);
            SprCompose.gameObject.SetActive(false);
        }
    }

    public void SetShowCompose(bool showCompose)
    {
        // This can only hide both buttons. Passing true leaves the state from SetComposeInfo
        // unchanged.
        if (!showCompose)
        {
            SprUse.gameObject.SetActive(false);
            SprCompose.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 更新其他UI的显示
    /// </summary>
    public void UpdateOtherUi()
    {
        var scene = Main.scene.ui;
        scene.topBar.SetBarBaseInfo();
    }

    public override void ClickEvent(GameObject obj)
    {
        // Taps made while two or more fingers are down are ignored, which keeps pinch gestures
        // from pressing buttons.
        if (Input.touchCount < 2)
        {
            playBtnSound();
            // Routing is by the tapped object's name, so renaming a button in the scene silently
            // breaks it.
            switch (obj.name)
            {
                case "BtnClose":
                    gameObject.SetActive(false);
                    break;
                case "BtnUse":
                    UseClick(obj);
                    break;
                case "BtnCompose":
                    ComposeClick(obj);
                    break;
                case "BtnUpgrade":
                    UpgradeClick(obj);
                    break;
                default:
                    break;
            }
        }
    }
    #region 炼魂
    /// <summary>
    /// 扣除炼魂信息
    /// </summary>
    protected void deductSoulInfo()
    {
        //魂力点数量
        int havePointCount = Main.data.bag.GetCount(upgradeData.pointItemID);
        //差值 当这个值为负数时表示，ID物品的：魂力值不足
        int differval = havePointCount - upgradeData.num;
        if (differval < 0)
        {
            Main.data.bag.AddCount(DataBag.ALL_POWERFUL_SOUL,
                differval);
            Main.data.bag.AddCount(upgradeData.pointItemID, havePointCount * -1);
        }
        else
        {
            Main.data.bag.AddCount(upgradeData.pointItemID, -upgradeData.num);
        }
    }

    /// <summary>
    /// 设置炼魂信息
    /// </summary>
    protected void setSoulInfo(int itemId, int level)
    {
        if (LabAllCount != null)
        {
            LabAllCount.text = Main.data.bag.GetCount(DataBag.ALL_POWERFUL_SOUL).ToString();
        }
        upgradeData = Main.config.goods.GetPointItemData(itemId, level);
        int havePointCount = Main.data.bag.GetCount(upgradeData.pointItemID);
        LabAppointCount.text = havePointCount.ToString();
        setUpgradeDesInfo(upgradeData.des);
        //物品图标
        int pointIcon = Main.config.goods.GetGoodsData(upgradeData.pointItemID).resID;
        // The icon sprite is named after the goods resource ID.
        SprSoul.spriteName = pointIcon.ToString();
    }
    /// <summary>
    /// 设置升格信息
    /// </summary>
    /// <param name="des"></param>
    protected void setUpgradeDesInfo(string des)
    {//如果没有标准信息，那么挪动相应UI对象
        LabUpgradeInfo.text = des;
        // With no description, the info block is hidden and ObjLift moves up to y = 70, keeping
        // its x. Otherwise ObjLift goes back to the origin.
        if (des == string.Empty)
        {
            ObjUpgradeInfo.SetActive(false);
            Vector3 po = ObjLift.transform.localPosition;
            ObjLift.transform.localPosition = new Vector3(po.x, 70, 0);
        }
        else
        {
            ObjLift.transform.localPosition = Vector3.zero;
            ObjUpgradeInfo.SetActive(true);
        }
    }
    #endregion
    /// <summary>
    /// 设置推荐信息
    /// </summary>
    /// <param name="recomendId"></param>
    protected void setRecommendInfo(int recomendId)
    {
        // An ID of 0 means there is no recommendation. The description then widens to 340 to fill
        // the space, and narrows to 255 when the icon is shown.
        if (recomendId == 0)
        {
            ObjRecommend.SetActive(false);
            desLabel.width = 340;
            return;
        }
        else
        {
            ObjRecommend.SetActive(true);
            desLabel.width = 255;
            //这里默认是技能
            DefSkill.SkillData skillData = Main.config.skill.GetSkillData(recomendId);
            skillData.level = 0;
            if (skillData.skillID != 0)
            {
                // A skill the player owns is shown with the player's own data. Otherwise the
                // config entry is shown with its level forced to 0.
                if (Main.data.skillData.IsHaveSkill(skillData.skillID))
                {
                    skillData = Main.data.skillData.GetSkillData(skillData.skillID);
                }

                // The recommend slot carries both icon components. Only the one that matches the
                // data is enabled, and the other's click callback is cleared.
                IcoEquip icoEquip =
                    ObjRecommend.GetComponent<IcoEquip>();
                icoEquip.enabled = false;
                icoEquip.clickFun = null;
                IcoSkill icoSkill =
                    ObjRecommend.GetComponent<IcoSkill>();
                icoSkill.enabled = true;
                icoSkill.SetInfo(skillData,
                    delegate(IcoSkill ico)
                    {
                        // Tapping the recommended skill closes the equipment popup and opens the
                        // skill popup. The equipment branch does the reverse.
                        Main.scene.ui.EquipInfoTip.gameObject.SetActive(false);
                        Main.scene.ui.SkillInfoTip.SetInfo(
                            ico.GetData(), false, false, true);
                    });
            }
            else
            {
                // Equipment is looked up at level 1 and shown at level 0 unless the player owns
                // it.
                DefEquip.EquipData equipData = Main.config.equip.GetEquipData(recomendId, 1);
                equipData.level = 0;
                if (Main.data.equipData.IsHaveEquip(equipData.ID))
                {
                    equipData = Main.data.equipData.GetEquipData(equipData.ID);
                }
                IcoEquip icoEquip =
                    ObjRecommend.GetComponent<IcoEquip>();
                icoEquip.enabled = true;
                IcoSkill icoSkill =
                    ObjRecommend.GetComponent<IcoSkill>();
                icoSkill.enabled = false;
                icoSkill.clickFun = null;
                icoEquip.SetInfo(equipData,
                    delegate(IcoEquip ico)
                    {
                        Main.scene.ui.SkillInfoTip.gameObject.SetActive(false);
                        Main.scene.ui.EquipInfoTip.SetInfo(ico.GetData(), false, false, true);
                    });
            }
        }
    }

    protected void setAllPowerCount()
    {
        if (LabAllCount != null)
        {
            LabAllCount.text = Main.data.bag.GetCount(DataBag.ALL_POWERFUL_SOUL).ToString();
        }
    }

    protected void setIsFullLevel(int itemLevel)
    {
        // Only level 5 counts as full. In that case ObjFullLevel is hidden and the upgrade text is
        // replaced with a fixed language entry.
        bool isFull = itemLevel == 5;
        ObjFullLevel.SetActive(!isFull);
        if (isFull)
        {
            LabUpgradeInfo.text = Main.config.language.GetInfoByIndex(50001);
        }
    }

    /// <summary>
    /// Checks whether an upgrade is possible before asking for confirmation. If the item is not
    /// owned, or soulCount plus the all-powerful souls is still below needCount, an alert is shown
    /// and nothing else happens. Otherwise a two-button dialog opens, and a confirm calls
    /// clickUpgrade.
    /// </summary>
    protected void setCanUpgrade(int soulCount, int needCount, bool isExist, string itemName)
    {
        //拥有魂魄数量
        int currentSoulCount = Main.data.bag.GetCount(DataBag.ALL_POWERFUL_SOUL);
        //没有TIP
        if (false == isExist)
        {
            Main.tips.AlertTip(Main.config.language.GetInfoByIndex(51020), null, "提示");
            return;
        }
        //魂魄数不够
        int differVal = currentSoulCount + soulCount - needCount;
        if (differVal < 0)
        {
            string alarmStr = string.Format(
                    Main.config.language.GetInfoByIndex(51019), -differVal);
            Main.tips.AlertTip(alarmStr, null, "提示");
            return;
        }
        //物品缺材料TIP
        string dialogStr = string.Empty;
        var lang = Main.config.language;
        dialogStr += lang.GetInfoByIndex(52155);

        // The dialog text depends on the item points. With none, it lists only the all-powerful
        // souls to be used. If the points cover the whole cost, it lists only the item points. If
        // they cover part of it, it lists the remainder from all-powerful souls and all of the
        // held points.
        if (soulCount != 0)
        {
            if (soulCount >= upgradeData.num)
            {
                dialogStr += string.Format(lang.GetInfoByIndex(52152), upgradeData.num, itemName);
            }
            else
            {
                dialogStr += string.Format(lang.GetInfoByIndex(52153),
                    upgradeData.num - soulCount);
                dialogStr = dialogStr + "\n" + string.Format(lang.GetInfoByIndex(52152), soulCount, itemName);
            }
        }
        else
        {

            dialogStr += string.Format(lang.GetInfoByIndex(52153),
                    upgradeData.num);
        }

        Main.tips.ShowDialogTwoBtn(dialogStr, clickUpgrade);

    }
}
