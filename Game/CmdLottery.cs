/*
 * Sends lottery, special-lottery, charge-reward and black-market requests to the server, and
 * applies the replies to character or market data and to the shop or PvP pages. Every request
 * follows the same steps: build a protocol object, wrap it in a Message, and send its bytes
 * through the current login service. The special lottery keeps one piece of state, the ID from the
 * last successful reply, which SpecialLottery sends back. Charge-reward replies of type 0, and
 * black-market lists received during loading, count toward the loading scene's command tally.
 */
using ProtocolClient;
using UnityEngine;

public class CmdLottery : CmdBase
{
    /// <summary>
    /// The last ID reported in soulBoxInfo. It stays 0 until a successful reply carries that info,
    /// and is cast to sbyte when sent.
    /// </summary>
    private int specialLotteryId;

    public void GetLotteryInfo()
    {
        var _buff = new CS_RollLotteryInfo();
        var _msg = new Message(_buff);
        var _buffData = _msg.ToBytes();
        NetService.LoginService.CurrentService().SendCmd(_buffData);
    }

    public void RT_LotteryInfo(SC_RollLotteryInfo _data)
    {
        Main.data.character.SaveLotteryInfo(_data.lotteryInfo);
    }

    public void GetLottery(sbyte type)
    {
        var _buff = new CS_RollLottery();
        _buff.type = type;
        var _msg = new Message(_buff);
        var _buffData = _msg.ToBytes();
        NetService.LoginService.CurrentService().SendCmd(_buffData);
    }

    public void RT_LotteryBack(SC_RollLottery _data)
    {
        // Failed draws are ignored. Type 8 refreshes the whole lottery info and shows the PvP
        // page's free box; other types update only the two remaining counts and show the reward in
        // the shop. Both branches need the main UI scene loaded.
        if (_data.result == 0)
        {
            if (_data.type == 8)
            {
                Main.data.character.SaveLotteryInfo(_data.lotteryInfo);
                Main.scene.ui.pagePvp.freeBoxInfo.ShowBox(_data);
            }
            else
            {
                Main.data.character.SaveLotteryCount(_data.lotteryInfo.skillRemainCount,_data.lotteryInfo.equipRemainCount);
                Main.scene.ui.pageShop.ShowBox(_data.type, _data.reward); 
            }     
        }
    }

    public void RT_SpecialLottery(SC_RollSoulBox buff)
    {
        if (Main.scene.ui != null)
        {
            UiPageShop pageShop = Main.scene.ui.pageShop;

            // Result -3 turns off both unlock flags and closes the special lottery. Result -4 sets
            // only the time flag and closes it. Result 0 opens it, refreshes money in the top bar,
            // stores the ID from soulBoxInfo and shows any reward as box 7. Other results are only
            // logged.
            if (buff.result == -3)
            {
                Main.config.global.isTimeUnlockLottery = false;
                Main.config.global.isUnLockSpecialLottery = false; 
                pageShop.OpenSpecialLottery(false);
            }
            else if (buff.result == 0)
            {
                Main.scene.ui.topBar.SetBaseInfo(UiGoLocation.GoType.MONEY);
                Main.config.global.isUnLockSpecialLottery = true;
                pageShop.OpenSpecialLottery(true);

                if(buff.soulBoxInfo != null)
                {
                    specialLotteryId = buff.soulBoxInfo.soulId;
                    Main.scene.ui.pageShop.specialLottery.SetBaseInfo(buff);
                }

                if(buff.reward != null)
                {
                    Main.scene.ui.pageShop.ShowBox(7,buff.reward);
                }                
            }
            else if (buff.result == -4)
            {
                Main.config.global.isTimeUnlockLottery = true;
                pageShop.OpenSpecialLottery(false);
            }
            else
            {
                Debug.Log("抽取失败");
            }
        }
    }

    public void GetSpecialLotteryInfo()
    {
        CS_RollSoulBox _buff = new CS_RollSoulBox();
        // GetSpecialLotteryInfo sends type 1, while SpecialLottery sends type 0 together with the
        // stored ID.
        _buff.type = 1;
        Message _msg = new Message(_buff);
        byte[] _buffData = _msg.ToBytes();
        NetService.LoginService.CurrentService().SendCmd(_buffData);
    }

    public void SpecialLottery()
    {
        CS_RollSoulBox _buff = new CS_RollSoulBox();
        _buff.type = 0;
        // The stored ID is narrowed to sbyte, so values outside -128..127 wrap around.
        _buff.id = (sbyte)specialLotteryId;

        Message _msg = new Message(_buff);
        byte[] _buffData = _msg.ToBytes();
        NetService.LoginService.CurrentService().SendCmd(_buffData);
    }

    public void ChargeReward(int type, int rewardKey = 0)
    {
        var _buff = new CS_ChargeReward();
        _buff.type = type;
        _buff.rewardKey = rewardKey;
        var _msg = new Message(_buff);
        var _buffData = _msg.ToBytes();
        NetService.LoginService.CurrentService().SendCmd(_buffData);
    }

    public void RT_ChargeReward(SC_ChargeReward buff)
    {
        // Type 0 only ticks the loading counter, and only when the loading scene exists. Type 1
        // re-requests skills, equipment and bag, then refreshes the charge page, which needs the
        // main UI. Total and reward list are stored for every type.
        if (buff.type == 0)
        {
            if (Main.scene.loading != null)
            {
                Main.scene.loading.CountCmd();
            }
        }
        else if (buff.type == 1)
        {
            Main.cmd.character.GetMyHaveSkillList();
            Main.cmd.equip.GetEquipBag();
            Main.cmd.bag.GetBagList();
            Main.scene.ui.pageShop.uiCharge.RefreshGetedObjInfo();
        }
        Main.data.character.SetChargeRewardInfo(buff.totalCharge, buff.rewardList);
    }

    public void ChargeRewardLimit(int type, int rewardKey = 0)
    {
        var _buff = new CS_ChargeRewardTimeLimit();
        _buff.rewardKey = rewardKey;
        _buff.type = type;
        var _msg = new Message(_buff);
        var _buffData = _msg.ToBytes();
        NetService.LoginService.CurrentService().SendCmd(_buffData);
    }

    public void RT_ChargeRewardLimit(SC_ChargeRewardTimeLimit buff)
    {
        // Handled the same way as RT_ChargeReward, except the whole reply is stored as the
        // limited-time reward info.
        if (buff.type == 0)
        {
            if (Main.scene.loading != null)
            {
                Main.scene.loading.CountCmd();
            }
        }
        else if (buff.type == 1)
        {
            Main.cmd.character.GetMyHaveSkillList();
            Main.cmd.equip.GetEquipBag();
            Main.cmd.bag.GetBagList();
            Main.scene.ui.pageShop.uiCharge.RefreshGetedObjInfo();
        }
        Main.data.character.SetChargeRewardLimitInfo(buff);
    }

    public void BlackMarketManage(int index, int type)
    {
        var _buff = new CS_BlackMarket();
        _buff.index = index;
        _buff.type = type;
        var _msg = new Message(_buff);
        var _buffData = _msg.ToBytes();
        NetService.LoginService.CurrentService().SendCmd(_buffData);
    }

    public void RT_BlackMarketManage(SC_BlackMarket buff)
    {
        // Type 1 is only logged with its result. Any other type redraws the black-market panel,
        // which needs the main UI scene.
        if (buff.type == 1)
        {
            Debug.Log("碎片购买魂：" + buff.result);
        }
        else
        {
            Main.scene.ui.pageShop.blackMark.SetBlackMarketnfo();
        }
    }

    public void GetBlackMarketList()
    {
        var _buff = new CS_BlackMarketlist();
        var _msg = new Message(_buff);
        var _buffData = _msg.ToBytes();
        NetService.LoginService.CurrentService().SendCmd(_buffData);
    }

    public void BlackMarketList(SC_BlackMarketlist buff)
    {
        DataBlackMarket marketData = Main.data.blackMarket;
        // Items, refresh price and finish time (narrowed to int) are stored first, so the loading
        // tick or the panel redraw below works with fresh data.
        marketData.SaveMarketData(buff.BlackMarketItemlist);
        marketData.SetRefreshPrice(buff.price);
        marketData.SetRefreshFinishTime((int)buff.finishTime);

        if (Main.scene.loading != null)
        {
            Main.scene.loading.CountCmd();
        }
        else if (Main.scene.ui != null)
        {
            Main.scene.ui.pageShop.blackMark.SetBlackMarketnfo();
        }
    }
}
