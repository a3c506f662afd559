/*
 * The detail popup for one piece of equipment. SetInfo fills the labels, the quality frame and the
 * icon. It then loads composeData before the shared compose helpers read it, and shows either the
 * refining section or the recommended item. The Use, Compose and Upgrade handlers act on the
 * equipment and recipe stored there. The upgrade button leads through setCanUpgrade to
 * clickUpgrade.
 */
using UnityEngine;

public class UiPageSkillEquipInfoTip : UiGoodsItemInfoTip
{

    public delegate void EquipUseClick(GameObject obj);

    public EquipUseClick equipUseClickFun;

    private DefEquip.EquipData equipData;
    private GameObject objEquip;

    public IcoEquip equipIco;

    public void SetInfo(GameObject objEquip, bool _isCompose = false,
        bool _showCompose = true, bool showUpgrade = true)
    {
        SetInfo(objEquip.GetComponent<IcoEquip>().GetData(), _isCompose, _showCompose, showUpgrade);
        // objEquip is stored after the data overload runs. UseClick passes it back, and calling
        // the data overload directly leaves the previous objEquip in place.
        this.objEquip = objEquip;
    }
    public void SetInfo(DefEquip.EquipData _data, bool _isCompose = false,
        bool _showCompose = true, bool showUpgrade = true)
    {
        gameObject.SetActive(true);
        equipData = _data;

        // Must come before SetComposeInfo, which reads composeData for the segment cost.
        composeData = Main.config.compose.GetComposeData(equipData.equipItemId);

        nameLabel.text = equipData.name;
        desLabel.text = string.Format("[1B0000FF]{0}[-]", equipData.des);
        des2Label.text = string.Format("[1B0000FF]{0}[-]", equipData.itemDes);
        btnComposeLabel.text = "0";
        qualityLabel.text = string.Format("[b]{0}[-]", equipData.qualityDes);
        typeLabel.text = string.Format("[b]{0}[-]", equipData.typeDes);


        SetQualityInfo(equipData.quality);

        equipIco.SetInfo(_data);
        SetComposeInfo(_isCompose, equipData.ifGet, equipData.isCompose, equipData.equipItemId, false);
        SetShowCompose(_showCompose);
        // The refining section is shown only below full level, and it previews level + 1. Example:
        // an item at level 2 loads the cost for level 3.
        if (showUpgrade == true && _data.level != DataBag.ITEM_FULL_LEVEL)
        {
            ObjSoulInfo.SetActive(true);
            setSoulInfo(equipData.ID, equipData.level + 1);
            // The compose button sits at x = -185 when the refining panel is shown and is centred
            // at x = 0 when it is hidden.
            SprCompose.transform.localPosition = new Vector3(-185, -390, 0);
        }
        else
        {//这里放在最上面了，因为修改表中的数据，有些慢不会即时更新
            // Clearing recommendId on the passed data makes setRecommendInfo hide the
            // recommendation.
            _data.recommendId = 0;
            ObjSoulInfo.SetActive(false);
            setUpgradeDesInfo(string.Empty);
            SprCompose.transform.localPosition = new Vector3(0, -390, 0);
        }
        setRecommendInfo(_data.recommendId);
    }
    public override void UseClick(GameObject _obj)
    {
        gameObject.SetActive(false);
        // Closes the popup, then passes the stored icon object to the callback.
        equipUseClickFun(objEquip);
    }

    public override void ComposeClick(GameObject _obj)
    {
        if (IsSegmentPlenty)
        {
            // The segments are deducted locally by needSegCount, the count SetComposeInfo showed,
            // right after the command is sent.
            Main.cmd.bag.ComposeItem(composeData.ID, true);
            //扣除碎片装备道具
            Main.data.bag.AddCount(DataBag.EQUIP_SEGMENT_ID,
                -1 * needSegCount);

            //成功之后弹出装备界面
            Main.scene.ui.NewGetObj.SetNewGetInfo((int)composeData.ID);

        }
        else
        {
            // Without enough segments, the player is sent to the place to get equipment segments
            // instead. The popup closes in both cases.
            Main.scene.ui.GoCharge.ShowGoCharge(
                gameObject.GetComponent<UIPanel>(), UiGoLocation.GoType.EQUIP_SEGMENT, 0);
        }
        gameObject.SetActive(false);
    }

    public override void UpgradeClick(GameObject obj)
    {
        // Reads upgradeData, so setSoulInfo must have run for this equipment during SetInfo.
        bool exist = Main.data.equipData.IsHaveEquip(equipData.ID);
        int soulPoint = Main.data.bag.GetCount(upgradeData.pointItemID);
        setCanUpgrade(soulPoint, upgradeData.num, exist, equipData.name);
    }

    protected override void clickUpgrade(GameObject obj)
    {
        // The dialog reports every button. Only the one named btnConfirm performs the upgrade.
        if (obj.name == "btnConfirm")
        {
            // The order matters. The command is sent, the cost is spent from bag data, the list is
            // refreshed, and then the local equipment level is raised before the result is shown.
            Main.cmd.character.Strenthenlevel(1, false, equipData.pID);
            deductSoulInfo();
            Main.scene.ui.pageSkill.skillList.UpdateUi();

            equipData = Main.data.equipData.EquipUpgrade(equipData.ID, 1);
            gameObject.SetActive(false);
            //成功之后弹出装备界面
            Main.scene.ui.NewGetObj.ShowEquipInfo(equipData);
        }
    }
}
