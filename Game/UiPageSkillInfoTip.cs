using UnityEngine;

/// <summary>
/// Detail popup for a skill; the object overload keeps the list icon so Use can pass it to
/// skillUseClickFun.
/// </summary>
public class UiPageSkillInfoTip : UiGoodsItemInfoTip
{
    /// <summary>
    /// CS_StrengthenLevel type for a skill (equipment is 1); itemId carries the skill id.
    /// </summary>
    private const int STRENGTHEN_TYPE_SKILL = 2;

    public delegate void SkillUseClick(GameObject obj);

    public SkillUseClick skillUseClickFun;

    private DefSkill.SkillData skillData;
    private GameObject objSkill;

    public IcoSkill skillIco;
    public UiPageSkillIcoMagic skillMagic;

    public void SetInfo(GameObject objSkill, bool _isCompose = false,
        bool _showCompose = true, bool showUpgrade = true)
    {
        SetInfo(objSkill.GetComponent<IcoSkill>().GetData(), _isCompose, _showCompose, showUpgrade);
        this.objSkill = objSkill;
    }

    /// <summary>
    /// Callers showing a skill that may not be owned (list, rewards, another player's set) leave
    /// _isCompose at its default, so the compose button shows; owned skills pass false.
    /// </summary>
    public void SetInfo(DefSkill.SkillData _data, bool _isCompose = true,
        bool _showCompose = true, bool showUpgrade = true)
    {
        gameObject.SetActive(true);
        skillData = _data;
        objSkill = null;

        composeData = Main.config.compose.GetComposeData(skillData.skillItemId);

        nameLabel.text = skillData.name;
        desLabel.text = string.Format("[1B0000FF]{0}[-]", skillData.des);
        des2Label.text = string.Format("[1B0000FF]{0}[-]", skillData.des2);
        btnComposeLabel.text = "0";
        qualityLabel.text = string.Format("[b]{0}[-]", skillData.qualityDes);
        typeLabel.text = string.Format("[b]{0}[-]", skillData.skillTypeDes);

        SetQualityInfo(skillData.quality);

        skillIco.SetInfo(_data);
        skillMagic.SetInfo(_data);
        // A skill that cannot be composed gets the not-composable view (ifGet 2).
        SetComposeInfo(_isCompose, skillData.isCompose == 0 ? 2 : 1, skillData.isCompose, skillData.skillItemId, true);
        SetShowCompose(_showCompose);
        // Level 5 is the top level, so the soul section is hidden and compose is centred.
        if (showUpgrade == true && _data.level != DataBag.ITEM_FULL_LEVEL)
        {
            ObjSoulInfo.SetActive(true);
            setSoulInfo(skillData.skillID, skillData.level + 1);
            SprCompose.transform.localPosition = new Vector3(-185, -390, 0);
        }
        else
        {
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
        skillUseClickFun(objSkill);
    }

    public override void ComposeClick(GameObject _obj)
    {
        if (IsSegmentPlenty)
        {
            Main.cmd.bag.ComposeItem(composeData.ID, true);
            //扣除技能碎片
            Main.data.bag.AddCount(DataBag.SKILL_SEGMENT_ID, -1 * needSegCount);
            Main.data.skillData.AddHaveSkill(skillData.skillID);
            Main.scene.ui.pageSkill.skillList.createSkillList.AddNewGetSkill(skillData.skillID);
            UpdateOtherUi();
            //成功之后弹出技能界面
            Main.scene.ui.NewGetObj.SetNewGetInfo(skillData.skillID);
        }
        else
        {
            Main.scene.ui.GoCharge.ShowGoCharge(
                gameObject.GetComponent<UIPanel>(), UiGoLocation.GoType.SKILL_SEGMENT, 0);
        }
        gameObject.SetActive(false);
    }

    public override void UpgradeClick(GameObject obj)
    {
        bool exist = Main.data.skillData.IsHaveSkill(skillData.skillID);
        int soulPoint = Main.data.bag.GetCount(upgradeData.pointItemID);
        setCanUpgrade(soulPoint, upgradeData.num, exist, skillData.name);
    }

    protected override void clickUpgrade(GameObject obj)
    {
        // Only the confirm button upgrades; any other button just closes the dialog.
        if (obj.name == "btnConfirm")
        {
            int skillId = skillData.skillID;
            Main.cmd.character.Strenthenlevel(STRENGTHEN_TYPE_SKILL, false, skillId.ToString());
            // Reads upgradeData of the level being paid for, so it runs before the upgrade.
            deductSoulInfo();
            skillData = Main.data.skillData.SkillUpgrade(skillId, 1);
            Main.data.character.ResetSkillSlot(skillId);
            UiPageSkill pageSkill = Main.scene.ui.pageSkill;
            pageSkill.skillList.createSkillList.ResetHaveIcoData(skillId);
            pageSkill.skillGrid.UpdateUi();
            UpdateOtherUi();
            gameObject.SetActive(false);
            //成功之后弹出技能界面
            Main.scene.ui.NewGetObj.ShowSkillInfo(skillData);
        }
    }
}
