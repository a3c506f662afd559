/*
 * Limited-time form of the recharge reward panel. It builds its tier list from the character's
 * limited reward records rather than from shop config, and checks against the limited charge total
 * and the limited claimed list. A countdown that ticks once a second closes the charge reward
 * panel when time runs out.
 */
using System;
using System.Collections.Generic;
using static DefShop;
using UnityEngine;

public class ChargeRewardByTime : BaseChargeReward
{
    public UILabel LabCountDown;
    private int curTime;
    protected override void objClick(GameObject obj)
    {
        if (Input.touchCount < 2)
        {
            Main.sound.PlayBtnAudio();
            switch (obj.name)
            {
                case "BtnGet":
                    clickToGet(true);
                    RefreshData();
                    break;
            }
        }
    }

    /// <summary>
    /// 设置限时充值信息
    /// </summary>
    public void SetInfo()
    {
        // Converts each limited reward record into the data shape the base SetInfo expects, with
        // key becoming itemId and the reward item becoming getObjId.
        List<ShopChargeRewardData> dataList = new List<ShopChargeRewardData>();
        VALBEZA.ChargeReward[] chargeRewardInfo = Main.data.character.GetChargeRewardLimit();
        for (int i = 0, iMax = chargeRewardInfo.Length; i < iMax; i++)
        {
            VALBEZA.ChargeReward rewardInfo = chargeRewardInfo[i];
            ShopChargeRewardData d = new DefShop.ShopChargeRewardData();
            d.getObjCount = rewardInfo.itemCount;
            d.getObjId = rewardInfo.itemId;
            d.itemId = rewardInfo.key;
            d.needNum = rewardInfo.needNum;
            dataList.Add(d);
        }

        SetInfo(dataList);
        RefreshData();
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    public void RefreshData()
    {
        // Applies the same status and slider rules as ChargeReward.RefreshData, but against the
        // limited-time total and claimed list.
        int[] chargeLimit = Main.data.character.GetAlreadyRewardLimit();
        List<int> alreadyRewardIndex = new List<int>(chargeLimit);
        
        for (int i = 0, iMax = rewardItemList.Count; i < iMax; i++)
        {
            int chargeValue = Main.data.character.GetTotalChargeCount(true);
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

            if (alreadyRewardIndex.Contains(rewardItemList[i].ItemId))
            {
                rewardItemList[i].SetGetStatus(0);
            }
            else
            {
                if (rewardItemList[i].NeedGoldCount <= Main.data.character.GetTotalChargeCount(true))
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

    /// <summary>
    /// Hides the base OnEnable, so it calls the base version itself to keep the claim button
    /// refresh, then starts the countdown from the seconds left until the limit end time.
    /// </summary>
    private void OnEnable()
    {
        base.OnEnable();
        curTime = (int)(Main.data.character.GetLimitEndTime() - DateTime.Now).TotalSeconds;
        CountDown(curTime);
    }

    /// <summary>
    /// CancelInvoke drops any tick still waiting before a new chain starts, so repeated calls do
    /// not run two countdowns at once.
    /// </summary>
    public void CountDown(int curTime)
    {
        this.curTime = curTime;
        CancelInvoke("_countDown");
        _countDown();
    }

    /// <summary>
    /// Shows the current value, schedules the next tick in one second, then decrements. Starting at
    /// 2, for example, it shows 2, 1 and 0; after showing 0 the value drops to -1 and the panel is
    /// closed.
    /// </summary>
    private void _countDown()
    {
        LabCountDown.text = SystemTools.GetFormatTime(curTime, true);
        Invoke("_countDown", 1f);
        curTime--;
        if(curTime<0)
        {
            Main.scene.ui.pageShop.uiCharge.ChargeReward.ClosePanel();
        }
    }
}
