/*
 * Runs the charge page. On Start it shows the VIP entry when config has a type-3 charge, lays out
 * one UiChargeItem per gold charge row in a three-column grid, and wires the reward button with a
 * repeating blink and a headline about the next reward. PaymentDone is the purchase callback. It
 * routes by the charge row's type to the VIP refresh (3), card groups (4), soul items (5 and 6) or
 * gold items (all others), then refreshes the headline. The reward and VIP panels are created
 * under the UI root on first property access.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiCharge : MonoBehaviour
{
    public GameObject ObjChargeItem;
    public UiBuyVip uiBuyVip;
    public UISprite sprObj;
    private List<UiChargeItem> chargeItems;
    private List<UiChargeItem> m_SoulItems;
    public UILabel labObjName;
    public GameObject ObjBtnChargeReward;

    private UiChargeReward chargeReward;
    /// <summary>
    /// First access instantiates the UIChargeReward prefab under the UI root and caches the
    /// component; later accesses reuse it.
    /// </summary>
    public UiChargeReward ChargeReward
    {
        get
        {
            if (chargeReward == null)
            {
                GameObject chargeRewObj = Main.netResource.GetPrefab("UIChargeReward");
                chargeRewObj = NGUITools.AddChild(Main.scene.ui.uiRoot.gameObject, chargeRewObj);
                chargeReward = chargeRewObj.GetComponent<UiChargeReward>();
            }
            return chargeReward;
        }
    }
    private UiVipInfo vipInfo;
    /// <summary>
    /// Creates the VIP info panel the same way, on first access only.
    /// </summary>
    public UiVipInfo VipInfo
    {
        get
        {
            if (vipInfo == null)
            {
                GameObject ViePaneliObj = Main.netResource.GetPrefab("UiVipInfo");
                ViePaneliObj = NGUITools.AddChild(Main.scene.ui.uiRoot.gameObject, ViePaneliObj);
                vipInfo = ViePaneliObj.GetComponent<UiVipInfo>();
            }
            return vipInfo;
        }
    }

    private void Start()
    {
        _setChargeVip();
        _setChargeMoney();

        _setTitle();
    }

    // vip设置
    private void _setChargeVip()
    {
        List<DefShop.ShopChargeData> shopChargeInfo = Main.config.shop.GetChargeDataByType(3);
        if (shopChargeInfo.Count > 0)
        {
            uiBuyVip.SetInfo(shopChargeInfo[0]);
            uiBuyVip.gameObject.SetActive(true);
        }
        else
        {
            uiBuyVip.gameObject.SetActive(false);
        }
    }

    //钻石配置
    private void _setChargeMoney()
    {
        chargeItems = new List<UiChargeItem>();
        int limitCount = 3;
        int yIndex, xIndex;
        float posX = 185f;
        float posY = 367f;
        Vector3 firstInfo = new Vector3(-185f, 117f, 0f);
        List<DefShop.ShopChargeData> chargeItemInfo = Main.config.shop.GetChargeGoldItem();
        for (int l = 0, end = chargeItemInfo.Count; l < end; l++)
        {
            // Each clone is added under the template's own parent; the template itself is only
            // copied.
            GameObject chargeObj = NGUITools.AddChild(ObjChargeItem.transform.parent.gameObject, ObjChargeItem);
            UiChargeItem chargeItem = chargeObj.GetComponent<UiChargeItem>();
            chargeItem.SetInfo(chargeItemInfo[l]);
            chargeItems.Add(chargeItem);
            // Item l goes to row l / 3 and column l % 3, starting at (-185, 117) with steps of 185
            // right and 367 down. Item 4 lands at column 1, row 1, which is (0, -250).
            yIndex = l / limitCount;
            xIndex = l % limitCount;
            chargeObj.transform.localPosition = new Vector3(firstInfo.x + xIndex * posX, firstInfo.y - yIndex * posY, 0f);
            chargeObj.SetActive(true);
        }
    }

    //标题设置
    private void _setTitle()
    {
        UIEventListener.Get(ObjBtnChargeReward).onClick = _showChargeReward;
        StartCoroutine(_showChargeEffect());
        RefreshGetedObjInfo();
    }

    public void RefreshGetedObjInfo()
    {
        int value = 0;
        int type = -1;
        // GetReadyGetItemId fills type and value by ref. If type stays -1, a fixed text is shown.
        // Type 1 fills a template with the object name, and type 2 fills one with value and name.
        // Any other type leaves the label unchanged.
        int itemId = Main.data.character.GetReadyGetItemId(ref type, ref value);
        ConfigLanguage lan = Main.config.language;
        if (type == -1)
        {
            labObjName.text = lan.GetInfoByIndex(39070);
        }
        else
            if (type == 1)
            {
                string baseInfo = lan.GetInfoByIndex(39071);
                labObjName.text = string.Format(baseInfo, _getObjName(itemId));
            }
            else
                if (type == 2)
                {
                    string baseInfo = lan.GetInfoByIndex(39072);
                    labObjName.text = string.Format(baseInfo, value, _getObjName(itemId));
                }
    }

    /// <summary>
    /// 返回带颜色的物品信息字段
    /// </summary>
    /// <param name="objId"></param>
    /// <returns></returns>
    private string _getObjName(int objId)
    {
        string name;
        int quality = 0;
        DefGoods.GoodsData goodsData = Main.config.goods.GetGoodsData(objId);
        // A goods row with ID 0 sends the lookup to equipment. Quality 3 and quality 4 wrap the
        // name in NGUI colour tags closed by [-]; other qualities return the plain name.
        if (goodsData.ID == 0)
        {
            DefEquip.EquipData getEquipData = Main.config.equip.GetEquipData(objId);
            name = getEquipData.name;
            quality = getEquipData.quality;
        }
        else
        {
            name = goodsData.name;
            quality = goodsData.quality;
        }

        if (quality == 3)
        {
            return string.Format("[70DB93]{0}[-]", name);
        }
        else
            if (quality == 4)
            {
                return string.Format("[e83bf7]{0}[-]", name);
            }
        return name;
    }

    /// <summary>
    /// 展示礼包时的操作
    /// </summary>
    /// <param name="obj"></param>
    private void _showChargeReward(GameObject obj)
    {
        ChargeReward.ShowInfo();
    }

    /// <summary>
    /// 点击特效
    /// </summary>
    /// <returns></returns>
    private IEnumerator _showChargeEffect()
    {
        // Hides the button's parent for one frame, shows it again, waits 3 seconds and restarts
        // itself. Unity stops the loop when this object is deactivated or destroyed.
        ObjBtnChargeReward.transform.parent.gameObject.SetActive(false);
        yield return new WaitForEndOfFrame();
        ObjBtnChargeReward.transform.parent.gameObject.SetActive(true);
        yield return new WaitForSeconds(3f);
        StartCoroutine(_showChargeEffect());
    }

    // 充值成功时
    public void PaymentDone(int buyId)
    {
        Main.monoTool.DestoryAlertWait();

        UiPageShop uiPageShop = Main.scene.ui.pageShop;
        DefShop.ShopChargeData chargeData = Main.config.shop.GetChargeDataById(buyId);

        if (chargeData.type == 3)
        {
            // This reads the field directly, so the VIP panel is only hidden if it has already been created.
            if (uiPageShop.uiCharge.vipInfo != null) uiPageShop.uiCharge.vipInfo.gameObject.SetActive(false);
            Main.cmd.character.GetVipInfo();
            Main.cmd.character.PlayerPower(Main.data.character.ID);
        }
        else if (chargeData.type == 4)
        {
            uiPageShop.cardGroupInfo.CardGroupBuySuccess(buyId);
        }
        else
        {
            if (chargeData.type == 5 || chargeData.type == 6)
            {
                _buySoulSuccess(buyId);
            }
            else
            {
                _buyGoldSuccess(buyId);
            }
        }
        RefreshGetedObjInfo();
    }

    //黄金购买成功
    private void _buyGoldSuccess(int buyId)
    {
        // Every entry whose chargeItemId equals buyId is updated. Soul purchases search this same
        // chargeItems list.
        for (int i = 0; i < chargeItems.Count; i++)
        {
            if (chargeItems[i].chargeItemId == buyId)
            {
                chargeItems[i].BuyGoldSuccess();
            }
        }
    }

    private void _buySoulSuccess(int buyId)
    {
        for (int i = 0; i < chargeItems.Count; i++)
        {
            if (chargeItems[i].chargeItemId == buyId)
            {
                chargeItems[i].BuySoulSuccess();
            }
        }
    }


    /// <summary>
    /// 给用户添加充值得到的物品
    /// </summary>
    /// <param name="isSkill"></param>
    /// <param name="itemId"></param>
    public void AddItemToUser(bool isSkill, int itemId)
    {
        // Skills are added to local data and the skill list at once; other items trigger bag and
        // equipment refresh requests instead.
        if (isSkill)
        {
            Main.data.skillData.AddHaveSkill(itemId);
            Main.scene.ui.pageSkill.skillList.createSkillList.AddNewGetSkill(itemId);
        }
        else
        {
            Main.cmd.bag.GetBagList();
            Main.cmd.equip.GetEquipBag();
        }
    }
}
