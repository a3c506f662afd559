/*
 * Drives one slot of a cumulative charge reward track. SetInfo takes a reward config row plus the
 * slot's index and the track length. It shows the required diamond count, styles the progress node
 * by position, then resolves the reward object and picks its quality frame and effect.
 * SetGetStatus is called separately to show the claimed, claimable or pending state on the slot
 * and its background sprite. Tapping the icon opens either a skill tip or an equipment tip, chosen
 * by isSkill, which _setObjInfo sets.
 */
using UnityEngine;

public class ChargeRewardItem : MonoBehaviour
{
    public GameObject[] qualityEffect;
    /// <summary>
    /// Set only by _setObjInfo; ShowEffect acts on whichever qualityEffect entry was picked last.
    /// </summary>
    private GameObject ObjEffect;

    public string ObjName;                        // 获得物品名称
    public UITexture TexContent;                    // 物品图标
    public UISprite SprFrame;                       // 物品框
    public GameObject ObjFinished;              // 完成领取标志
    public GameObject ObjGoldInfo;                  // 充值标志
    public UILabel LabGoldCount;                    // 充值钻石数量
    public UISprite SprPoint;                       // 充值点
    public GameObject ObjGet;                       // 领取点
    public GameObject ObjNotGet;                        // 未领取
    public UISlider SliderProgress;                 // 充值进度条
    public GameObject ObjSprBar;                    // 充值进度的背景 
    public int ItemId;                              // 道具绑定id
    private bool isSkill;
    /// <summary>
    /// Holds the equipment id for equipment rewards, or the goods row's resID for skill rewards;
    /// both the icon texture and the tip lookup on click use it.
    /// </summary>
    public int ObjId;                               // objId
    public int itemStatus;                              // 领取状况

    private int needGoldCount;                      // 充值钻石

    public GameObject ObjClickGetEffect;            // 可领取点击特效

    /// <summary>
    /// The setter also writes LabGoldCount, so assigning the property instead of the field keeps
    /// the label in step.
    /// </summary>
    public int NeedGoldCount
    {
        get { return needGoldCount; }
        set
        {
            needGoldCount = value;
            LabGoldCount.text = needGoldCount.ToString();
        }
    }

    public UISlider GetSlider()
    {
        return SliderProgress;
    }

    private void Start()
    {
        UIEventListener.Get(TexContent.gameObject).onClick = _objClick;
        Main.monoTool.AddBtnSound(TexContent.gameObject, "Sound/ButtonDown");
    }

    private void OnDisable()
    {
        // Clears the claimable click effect whenever the slot is disabled; SetGetStatus turns it
        // back on for status 1.
        ObjClickGetEffect.SetActive(false);
    }

    // 点击图标时
    private void _objClick(GameObject obj)
    {
        // Taps made while two or more fingers touch the screen are ignored, so multi-touch
        // gestures don't open a tip.
        if (Input.touchCount < 2)
        {
            Main.sound.PlayBtnAudio();
            Main.scene.ui.pageShop.specialLottery.CheckUnlockSpecialLottery();
            // isSkill is true when the reward was found in the goods table, and ObjId then holds
            // that row's resID, which is looked up as a skill.
            if (isSkill)
            {
                DefSkill.SkillData skill = Main.config.skill.GetSkillData(ObjId);
                Main.scene.ui.SkillInfoTip.SetInfo(skill);
            }
            else
            {
                DefEquip.EquipData equip = Main.config.equip.GetEquipData(ObjId);
                Main.scene.ui.EquipInfoTip.SetInfo(equip);
            }
        }
    }

    //查看面板信息时
    public void SetInfo(DefShop.ShopChargeRewardData rewardData, int index, int totalCount)
    {
        // Object info is set last because _setObjInfo also switches on the quality effect.
        NeedGoldCount = rewardData.needNum;
        ItemId = rewardData.itemId;
        _setNodeInfo(index, totalCount);
        _setObjInfo(rewardData.getObjId);
    }

    // 设置领取状态
    public void SetGetStatus(int status)
    {
        itemStatus = status;

        // Each call first resets to the pending layout (ObjGet hidden, ObjNotGet shown, click
        // effect off), then overrides it per status. Any status other than 0 or 1 keeps that
        // layout with the unfinished sprite. ObjFinished and ObjGoldInfo are only changed for
        // status 0.
        UISprite boldSpr = transform.GetComponent<UISprite>();
        ObjGet.SetActive(false);
        ObjNotGet.SetActive(true);
        ObjClickGetEffect.SetActive(false);
        if (status == 0)            // 已经领取过
        {
            ObjFinished.SetActive(true);
            ObjGoldInfo.SetActive(false);
            ObjGet.SetActive(true);
            ObjNotGet.SetActive(false);
            boldSpr.spriteName = "yiwanchengchizhi";
        }
        else
        {
            if (status == 1)            // 可领取
            {
                ObjClickGetEffect.SetActive(true);
                boldSpr.spriteName = "weiwancheng";
                ObjGet.SetActive(true);
                ObjNotGet.SetActive(false);
            }
            else
                boldSpr.spriteName = "weiwancheng";
        }
    }

    /// <summary>
    /// ID赋值
    /// </summary>
    /// <param name="objId"></param>
    private void _setObjInfo(int objId)
    {
        ObjId = objId;
        int quality = 0;
        DefGoods.GoodsData goodsData = Main.config.goods.GetGoodsData(objId);
        // A goods row with ID 0 means the id is not a goods item, so it is read as equipment.
        // Otherwise the reward counts as a skill, and ObjId switches to the row's resID for the
        // icon and the click tip.
        if (goodsData.ID == 0)
        {
            DefEquip.EquipData getEquipData = Main.config.equip.GetEquipData(ObjId);
            quality = getEquipData.quality;
            ObjName = getEquipData.name;
            isSkill = false;
        }
        else
        {
            isSkill = true;
            quality = goodsData.quality;
            ObjName = goodsData.name;
            ObjId = goodsData.resID;
        }
        TexContent.mainTexture = Main.netResource.GetImageFromAB(ObjId);
        // Quality 3 and quality 4 get a visible frame and qualityEffect[1] or [2]. Every other
        // quality hides the frame and uses qualityEffect[0], so the array needs at least three
        // entries.
        if (quality == 3)
        {
            SprFrame.spriteName = "lanfaguang";
            SprFrame.gameObject.SetActive(true);
            ObjEffect = qualityEffect[1];
        }
        else
            if (quality == 4)
            {
                SprFrame.spriteName = "zifaguang";
                SprFrame.gameObject.SetActive(true);
                ObjEffect = qualityEffect[2];
            }
            else
            {
                SprFrame.gameObject.SetActive(false);
                ObjEffect = qualityEffect[0];
            }
        ShowEffect(true);
    }

    /// <summary>
    /// 设置改礼包品质相关的特效
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowEffect(bool isShow)
    {
        ObjEffect.SetActive(isShow);
    }

    /// <summary>
    /// 进度条设置
    /// </summary>
    private void _setNodeInfo(int index, int totalCount)
    {
        // The last slot gets the end-cap sprite rotated 180 degrees, its parent moved to y = -1
        // and the bar background hidden. The first slot gets the same end-cap unrotated. Middle
        // slots get node sprites, and ObjGet's sprite changes too. With totalCount 1, index 0
        // takes the last-slot branch.
        UISprite getSpr = ObjGet.GetComponent<UISprite>();
        if (index == totalCount - 1)
        {
            SprPoint.transform.parent.localPosition = new Vector3(0, -1, 0);
            SprPoint.spriteName = "chongzhitiaotoudi";
            SprPoint.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 180.0f);
            ObjSprBar.gameObject.SetActive(false);
        }
        else
        {
            if (index == 0)
            {
                SprPoint.spriteName = "chongzhitiaotoudi";
                SprPoint.transform.localEulerAngles = Vector3.zero;
                ObjSprBar.gameObject.SetActive(true);
            }
            else
            {
                SprPoint.spriteName = "chongzhijingdutiaojiediandi";
                getSpr.spriteName = "chongzhijingdutiaojiedian";
                ObjSprBar.gameObject.SetActive(true);
            }
        }
    }
}
