/*
 * Shows a row of recharge reward tiers and one claim area that follows the first claimable tier,
 * or else the next tier still to reach. SetInfo builds one ChargeRewardItem per data entry by
 * cloning the template ObjRewardItem, and only on its first call. A subclass's RefreshData then
 * gives each item a status and calls refreshByStatus, which decides what the claim area shows.
 * Scroll-view callbacks turn each item's effect on or off by its on-screen x position. Clicks on
 * the listeners reach the subclass's objClick, which calls clickToGet with its own limited flag
 * and then refreshes.
 */
using System.Collections.Generic;
using static DefShop;
using UnityEngine;

public abstract class BaseChargeReward : MonoBehaviour
{
    //第一项
    private const float START_X = -185f;
    //两项之间的距离
    private const float ITEM_GAP = 150f;
    public UISprite SprClickToGet;
    public UITexture TexClickToGet;
    public UISprite SprWaitGet;
    public UITexture TexWaitGet;
    public UILabel LabRemainGoldCount;
    public GameObject ObjGetAll;
    public GameObject ObjWaitGet;
    public GameObject ObjClickToGet;
    public GameObject ObjRewardItem;
    /// <summary>
    /// Stays null until the first SetInfo call, and refreshByStatus returns early while it is null;
    /// SetInfo only builds items while it is null, so data lists passed in later are ignored.
    /// </summary>
    protected List<ChargeRewardItem> rewardItemList;
    public UIEventListener[] clickListeners;
    /// <summary>
    /// Item id and object id of the tier that refreshByStatus picked for the claim button;
    /// clickToGet reads these values, so they hold the last tier that was picked.
    /// </summary>
    protected int clickGetItemId;
    protected int clickGetObjId;

    protected void OnEnable()
    {
        refreshByStatus();
    }

    /// <summary>
    /// 初始化按钮
    /// </summary>
    void Start()
    {
        // Every listener is routed to the subclass's objClick, which acts only on an object named
        // BtnGet.
        for (int i = 0, iMax = clickListeners.Length; i < iMax; i++)
        {
            clickListeners[i].onClick = objClick;
            Main.monoTool.AddBtnSound(clickListeners[i].gameObject, "Sound/ButtonDown");
        }
		
        // The scroll view is found among the template's parents, so the template must sit inside a
        // UIScrollView; the same visibility check runs while dragging, when dragging ends and when
        // movement stops.
        UIScrollView uiscrollView = ObjRewardItem.transform.GetComponentInParent<UIScrollView>();
        uiscrollView.onDragFinished = _dragFinished;
        uiscrollView.onDraging = _dragFinished;
        uiscrollView.onStoppedMoving = _dragFinished;
    }

    private void _dragFinished()
    {
        if(rewardItemList!=null)
        {
            for (int i = 0, iMax = rewardItemList.Count; i < iMax; i++)
            {
                // Converts each item's world position into this panel's local space; an item more
                // than 210 units to either side of the centre has its effect hidden.
                Vector3 pos = NGUIMath.WorldToLocalPoint(rewardItemList[i].transform.position, UICamera.mainCamera, UICamera.mainCamera, transform);
                if (pos.x < -210 || pos.x > 210)
                {
                    rewardItemList[i].ShowEffect(false);
                }
                else
                {
                    rewardItemList[i].ShowEffect(true);
                }
            }
        }
        

    }
    
    protected abstract void objClick(GameObject obj);

    /// <summary>
    /// 设置充值奖励显示情况
    /// </summary>
    /// <param name="dataList"></param>
    public void SetInfo(List<ShopChargeRewardData> dataList)
    {
        if(rewardItemList==null)
        {
            rewardItemList = new List<ChargeRewardItem>();
            for (int i = 0, iMax = dataList.Count; i < iMax; i++)
            {
                GameObject obj = NGUITools.AddChild(ObjRewardItem.transform.parent.gameObject, ObjRewardItem);
                // Items are laid out left to right from START_X: index 0 at -185, 1 at -35, 2 at
                // 115 and 3 at 265, so the fourth and later items start outside the ±210 band and
                // _dragFinished hides their effect.
                obj.transform.localPosition = new Vector3(START_X + ITEM_GAP * i, -17, 0);
                obj.SetActive(true);
                ChargeRewardItem checkData = obj.GetComponent<ChargeRewardItem>();
                checkData.SetInfo(dataList[i], i, iMax);
                rewardItemList.Add(checkData);
            }
            // Runs the visibility check once so the effects match the initial layout before any
            // drag.
            _dragFinished();
        }
    }

    //根据充值显示的按钮状态,待领取,全部领取,不足
    protected void refreshByStatus()
    {
        ChargeRewardItem checkData = null;
        if(rewardItemList==null)
        {
            return;
        }

        for (int i = 0, iMax = rewardItemList.Count; i < iMax; i++)
        {
            // The first item with status 1 is picked, so list order decides when several are
            // claimable; RefreshData passes 1 for an unclaimed tier whose threshold has been met.
            if (rewardItemList[i].itemStatus == 1)
            {
                checkData = rewardItemList[i];
                break;
            }
        }

        if (checkData != null)
        {
            ObjClickToGet.SetActive(true);
            ObjWaitGet.SetActive(false);
            TexClickToGet.mainTexture = checkData.TexContent.mainTexture;
            SprClickToGet.spriteName = checkData.SprFrame.spriteName;
            TexClickToGet.MakePixelPerfect();
            SprClickToGet.MakePixelPerfect();
            clickGetItemId = checkData.ItemId;
            clickGetObjId = checkData.ObjId;
        }
        else
        {
            // When nothing is claimable, the first tier with status 2 (threshold not yet met) is
            // shown as the next goal.
            for (int i = 0, iMax = rewardItemList.Count; i < iMax; i++)
            {
                if (rewardItemList[i].itemStatus == 2)
                {
                    checkData = rewardItemList[i];
                    break;
                }
            }

            if (checkData != null)
            {
                ObjClickToGet.SetActive(false);
                ObjWaitGet.SetActive(true);
                TexWaitGet.mainTexture = checkData.TexContent.mainTexture;
                SprWaitGet.spriteName = checkData.SprFrame.spriteName;
                TexWaitGet.MakePixelPerfect();
                SprWaitGet.MakePixelPerfect();
                // The type test picks the limited-time total for ChargeRewardByTime and the
                // regular total otherwise; for example, NeedGoldCount 300 with 150 charged shows
                // 150 still needed.
                int nowCharge = Main.data.character.GetTotalChargeCount(this is ChargeRewardByTime);
                LabRemainGoldCount.text = string.Format("[b]{0}[-]", checkData.NeedGoldCount - nowCharge);
            }
            else
            {
                // No tier is claimable or pending, so only the all-claimed state is shown.
                ObjClickToGet.SetActive(false);
                ObjWaitGet.SetActive(false);
                ObjGetAll.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 点击领取奖励
    /// </summary>
    /// <param name="isLimit">是限时充值还是常规充值</param>
    protected void clickToGet(bool isLimit)
    {
        // Shows a notice if the object is already owned and the new-item display otherwise; in
        // both cases the claim request is sent and the tier is recorded locally as claimed, so the
        // following RefreshData gives it status 0.
        if (Main.data.character.IsHaveObj(clickGetObjId))
        {
            Main.tips.AlertTip(Main.config.language.GetInfoByIndex(39073), null, "提示");
        }
        else
        {
            Main.scene.ui.NewGetObj.SetNewGetInfo(clickGetObjId);
        }
        if (!isLimit)
        {
            Main.cmd.lottery.ChargeReward(1, clickGetItemId);
        }
        else
        {
            Main.cmd.lottery.ChargeRewardLimit(1, clickGetItemId);
        }

        Main.data.character.SetAlreadyRewardInfo(clickGetItemId, isLimit);
    }
}

public class ChargeReward : BaseChargeReward
{
    protected override void objClick(GameObject obj)
    {
        // Clicks are ignored while two or more touches are down.
        if (Input.touchCount < 2)
        {
            Main.sound.PlayBtnAudio();
            switch (obj.name)
            {
                case "BtnGet":
                    clickToGet(false);
                    RefreshData();
                    break;
            }
        }
    }

    /// <summary>
    /// 设置常规充值信息
    /// </summary>
    public void SetInfo()
    {
        List<ShopChargeRewardData> dataList = Main.config.shop.GetChargeRewardList();
        SetInfo(dataList);
        RefreshData();
    }

    /// <summary>
    /// 充值成功，刷新数据
    /// </summary>
    public void RefreshData()
    {
        // Copies the claimed ids into a list so that Contains can be checked for each item.
        List<int> alreadyRewardIndex = new List<int>(Main.data.character.GetAlreadyRewardInfo());

        for (int i = 0, iMax = rewardItemList.Count; i < iMax; i++)
        {
            int chargeValue = Main.data.character.GetTotalChargeCount(false);
            // Each item after the first fills the previous item's slider. Once the total reaches
            // the previous item's threshold, the value is the total divided by this item's
            // threshold; otherwise it is 0. For example, thresholds 100 and 300 with 150 charged
            // give the first slider 0.5.
            if (i != 0)
            {
                UISlider slider = rewardItemList[i - 1].GetSlider();
                if (chargeValue >= rewardItemList[i - 1].NeedGoldCount)
                {
                    slider.value = (chargeValue * 1f) / rewardItemList[i].NeedGoldCount;
                }
                else
                {
                    slider.value = 0;
                }
            }

            // Status 0 means claimed, 1 claimable and 2 not yet reached; refreshByStatus then
            // updates the claim button from these statuses.
            if (alreadyRewardIndex.Contains(rewardItemList[i].ItemId))
            {
                rewardItemList[i].SetGetStatus(0);
            }
            else
            {
                if (rewardItemList[i].NeedGoldCount <= chargeValue)
                {
                    rewardItemList[i].SetGetStatus(1);
                }
                else
                {
                    rewardItemList[i].SetGetStatus(2);
                }
            }
        }

        refreshByStatus();
    }

}
