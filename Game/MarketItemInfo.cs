/*
 * One black market entry that shows the item icon, amount, price and the currency used to pay,
 * plus a buy button. SetInfo copies the price and item name into fields and enables the button
 * only for entries of type 0. On click, the bag count of the needed item is compared with the
 * price. If it is enough, the item is marked bought, the buy command is sent, the cost is deducted
 * from the bag, and the top bar and reward view are refreshed; otherwise a recharge prompt opens
 * for the shortfall. Holding the icon shows a tip with the item name.
 */
using UnityEngine;
using VALBEZA;

public class MarketItemInfo : MonoBehaviour
{
    public UISprite SprItemIcon;
    public UISprite SprSoulFrame;
    public UILabel LabGetCount;
    public GameObject ObjBtnBuy;
    public UILabel LabNeedSegCount;
    public UISprite SprSegType;

    private BlackMarketItem itemData;
    private string m_ItemName;
    private int m_NeedItemId;
    private int m_NeedCount;

    /// <summary>
    /// Chosen from the needed item id on each click, before either branch uses it.
    /// </summary>
    private UiGoLocation.GoType goType;

    void Start()
    {
        UIEventListener.Get(SprItemIcon.gameObject).onPress = _pressShowItemInfo;
        UIEventListener.Get(ObjBtnBuy).onClick = _objClick;
        BaseUiPanel.SetBtnBaseInfo(ObjBtnBuy);
    }
    private void _pressShowItemInfo(GameObject obj, bool state)
    {
        if (state)
        {
            // The tip is placed inside the panel that encloses the pressed icon.
            Main.scene.ui.TouchShowTip.SetInfo(obj.transform.GetComponentInParent<UIPanel>(), m_ItemName);
        }
        else
        {
            Main.scene.ui.TouchShowTip = null;
        }
       
    }
    public void SetInfo(BlackMarketItem item)
    {
        itemData = item;
        DefGoods.GoodsData goodsData = Main.config.goods.GetGoodsData(item.itemId);
        // The currency sprite is named after the needed item's id.
        SprSegType.spriteName = item.needitemId.ToString();
        // Items with a soul type get a frame based on their quality and a wider icon, 65 against
        // 50 for other items.
        if (DataBag.GetSoulType(item.itemId) != -1)
        {
            SprSoulFrame.gameObject.SetActive(true);
            SprSoulFrame.spriteName = DataBag.GetSoulFrameByQuality(goodsData.quality) ;
            SprItemIcon.spriteName = goodsData.resID.ToString();
            MonoTool.SetSprByWidth(65, SprItemIcon);
        }
        else
        {
            SprSoulFrame.gameObject.SetActive(false);
            SprItemIcon.spriteName = goodsData.resID.ToString();
            MonoTool.SetSprByWidth(50, SprItemIcon);
        }
        m_NeedCount = item.needitemNum;
        m_NeedItemId = item.needitemId;
        m_ItemName = goodsData.name;

        LabGetCount.text = item.itemnum.ToString();
        LabNeedSegCount.text = item.needitemNum.ToString();
        UISprite btnSpr = ObjBtnBuy.GetComponent<UISprite>();
        // Type 0 entries can be bought; any other type loses its collider and shows the same
        // sprite the button gets after a purchase.
        btnSpr.GetComponent<BoxCollider>().enabled = (item.type == 0);
        btnSpr.spriteName = (item.type == 0) ? "xiaobut" : "xiaobuthui";
    }

    private void _objClick(GameObject obj)
    {
        if (Input.touchCount < 2)
        {
            Main.sound.PlayBtnAudio();
            _setLocationType();
            int segCount = Main.data.bag.GetCount(m_NeedItemId);
            if (segCount >= m_NeedCount)
            {
                // The entry is marked bought and the button locked before the command goes out,
                // and the cost is deducted locally afterwards, so a second click cannot repeat the
                // purchase.
                Main.data.blackMarket.SetMarketItemIsBuy(itemData.index);
                obj.GetComponent<UISprite>().spriteName = "xiaobuthui";
                obj.GetComponent<BoxCollider>().enabled = false;

                Main.cmd.lottery.BlackMarketManage(itemData.index, 1);
                Main.data.bag.AddCount(itemData.needitemId, -itemData.needitemNum);
                Main.scene.ui.topBar.SetBarBaseInfo();
                Main.scene.ui.GetItem.SetInfo(itemData.itemId, itemData.itemnum);
            }
            else
            {
                // The amount passed is the shortfall: with 30 needed and 12 owned, it is 18.
                Main.scene.ui.GoCharge.ShowGoCharge(null, goType, Mathf.Abs(segCount - m_NeedCount));
            }
        }
    }
    private void _setLocationType()
    {
        // Any currency not listed here falls back to the money type, the same as gold.
        switch(m_NeedItemId)
        {
            case DataBag.EQUIP_SEGMENT_ID:
                goType = UiGoLocation.GoType.EQUIP_SEGMENT;
                break;
            case DataBag.SKILL_SEGMENT_ID:
                goType = UiGoLocation.GoType.SKILL_SEGMENT;
                break;
            case DataBag.GOLD_ID:
                goType = UiGoLocation.GoType.MONEY;
                break;
            default:
                goType = UiGoLocation.GoType.MONEY;
                break;
        }

    }
}
