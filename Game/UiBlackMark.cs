/*
 * Drives a market panel. SetBlackMarketnfo shows the refresh price and fills a grid of
 * MarketItemInfo cells from the market data, creating the cells only on the first call. A
 * self-rescheduling Invoke shows the refresh countdown every second and requests a new list when
 * it reaches zero. The refresh button sends the refresh command, deducts the price locally and
 * plays a spin on the button.
 */
using VALBEZA;
using UnityEngine;
using System.Collections.Generic;

public class UiBlackMark : MonoBehaviour
{
    public GameObject ObjPrice;
    public GameObject[] ObjClick;
    public GameObject ObjItem;
    public UILabel LabFreshPrice;
    public UILabel LabRefreshTime;

    /// <summary>
    /// 物品格子列表
    /// </summary>
    List<MarketItemInfo> itemInfoList;
    /// <summary>
    /// 刷新价格
    /// </summary>
    private int refreshPrice;

    private void Start()
    {
        for (int i = 0; i < ObjClick.Length; i++)
        {
            UIEventListener.Get(ObjClick[i]).onClick = _objClick;
            BaseUiPanel.SetBtnBaseInfo(ObjClick[i], true);
        }
        //创建物品信息
        SetBlackMarketnfo();
    }

    public void SetBlackMarketnfo()
    {
        //刷新价格处理
        refreshPrice = Main.data.blackMarket.GetRefreshPrice();
        // A price of 0 hides the price object and shows language entry 52156; otherwise entry
        // 51018 and the price are shown on two lines.
        if (refreshPrice == 0)
        {
            ObjPrice.SetActive(false);
            LabFreshPrice.text = Main.config.language.GetInfoByIndex(52156);
        }
        else
        {
            ObjPrice.SetActive(true);
            LabFreshPrice.text = string.Format("{0}\n{1}[-]", Main.config.language.GetInfoByIndex(51018),
                refreshPrice);
        }
        //物品信息列表
        Dictionary<int, BlackMarketItem> itemInfo = Main.data.blackMarket.GetMarketItemInfo();
        // Cells are created once from the item count at that moment; later calls reuse them, so
        // the cell list must have at least as many cells as the dictionary has keys.
        if (itemInfoList == null || itemInfoList.Count == 0)
        {
            itemInfoList = new List<MarketItemInfo>();
            GameObject obj;
            for (int i = 0, MaxI = itemInfo.Count; i < MaxI; i++)
            {
                obj = NGUITools.AddChild(ObjItem.transform.parent.gameObject, ObjItem);
                obj.SetActive(true);
                // Three columns 105 apart and rows 150 apart; item 4 sits at (-170+105, 60-150) =
                // (-65, -90).
                obj.transform.localPosition = new Vector3(-170 + (i % 3) * 105, 60 - (i / 3) * 150, 0);
                itemInfoList.Add(obj.GetComponent<MarketItemInfo>());
            }
        }
        // Items are assigned to cells in the dictionary's key enumeration order.
        List<int> itemInfoKeys = new List<int>(itemInfo.Keys);
        for (int i = 0, maxI = itemInfoKeys.Count; i < maxI; i++)
        {
            itemInfoList[i].SetInfo(itemInfo[itemInfoKeys[i]]);
        }
    }

    private void OnEnable()
    {
        // Cancels any pending call first, so enabling the object again does not stack two
        // once-per-second loops.
        if (IsInvoking("_showRefreshTime"))
            CancelInvoke("_showRefreshTime");
        _showRefreshTime();
    }

    private void _objClick(GameObject obj)
    {
        //屏蔽双点
        if (Input.touchCount < 2)
        {
            Main.sound.PlayBtnAudio();
            switch (obj.name)
            {
                //跳转到特惠商品(特兰的秘密了)
                case "BtnGoSpecialLottery":
                    this.gameObject.SetActive(false);
                    Main.scene.ui.pageShop.specialLottery.gameObject.SetActive(true);
                    break;
                //刷新
                case "BtnRefresh":
                    // Sends the refresh, subtracts refreshPrice from local gold immediately and
                    // redraws the top bar.
                    Main.cmd.lottery.BlackMarketManage(0, 0);
                    Main.data.bag.AddGold(-refreshPrice);
                    Main.scene.ui.topBar.SetBarBaseInfo();

                    TweenRotation tl = obj.GetComponent<TweenRotation>();
                    tl.PlayForward();
                    // The finish callback is bound by method name; _rotateFinished resets the
                    // angle and the tween so the next click spins from the start.
                    EventDelegate myOnFinished = new EventDelegate();
                    myOnFinished.target = this;
                    myOnFinished.methodName = "_rotateFinished";
                    myOnFinished.parameters[0] = new EventDelegate.Parameter(obj);
                    tl.SetOnFinished(myOnFinished);
                    break;
            }
        }
    }

    private void _rotateFinished(GameObject obj)
    {
        obj.transform.localEulerAngles = Vector3.zero;
        obj.GetComponent<TweenRotation>().ResetToBeginning();
    }

    /// <summary>
    /// 显示刷新时间
    /// </summary>
    private void _showRefreshTime()
    {
        int refreshFinishTime = Main.data.blackMarket.GetRefreshFinishTime();
        //如果时间结束则重新获取数据
        if (refreshFinishTime == 0)
        {
            // At zero a new list is requested, and the label then reads the finish time again.
            Main.cmd.lottery.GetBlackMarketList();
        }
        LabRefreshTime.text = SystemTools.AutoFormatTime(Main.data.blackMarket.GetRefreshFinishTime());
        // Reschedules itself every second while the component runs.
        Invoke("_showRefreshTime", 1f);
    }
}
