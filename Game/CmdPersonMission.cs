/*
 * Sends personal-mission and reward-mission requests and stores the list replies in Main.data.
 * Each list reply saves its data first, then refreshes the PvP page if the UI exists, and reports
 * to the loading scene when one is active. The replies for single-mission refresh and reward
 * actions do nothing here.
 */
using UnityEngine;
using ProtocolClient;

public class CmdPersonMission: CmdBase
{
    public CmdPersonMission()
    {
    }

    public void NewHandSign(int type, int index)
    {
        CS_FreshPersonMission req = new CS_FreshPersonMission();
        req.type = type;
        req.index = index;

        // Passes the Message itself to SendCmd rather than its bytes, unlike RewardMissionManage
        // below.
        NetService.LoginService.CurrentService().SendCmd(new Message(req));
    }
    public void RtFreshPersonMission(SC_FreshPersonMission buff)
    {

    }

    public void NewHandMissionList()
    {
        CS_FreshPersonMissionList req = new CS_FreshPersonMissionList();

        NetService.LoginService.CurrentService().SendCmd(new Message(req));
    }
    public void RtFreshPersonMissionList(SC_FreshPersonMissionList buff)
    {
        // The data is saved before the UI refresh, so FreshNewHandMission reads the new state.
        Main.data.newHandSign.SaveData(buff);

        if (Main.scene.ui != null)
        {
            Main.scene.ui.pagePvp.FreshNewHandMission();
        }

        if (Main.scene.loading != null)
        {
            Main.scene.loading.CountCmd();
        }
    }

    public void RewardMissionManage(int type, int rewardIndex, int missionIndex)
    {
        CS_RewardMission req = new CS_RewardMission();
        req.rewardindex = rewardIndex;
        req.type = type;
        req.missionindex = missionIndex;
        Message msg = new Message(req);
        NetService.LoginService.CurrentService().SendCmd(msg.ToBytes());
    }
    public void RtRewardMission(SC_RewardMission buff)
    {
        
    }

    public void GetRewardMissionList()
    {
        CS_RewardMissionList req = new CS_RewardMissionList();
        Message msg = new Message(req);
        NetService.LoginService.CurrentService().SendCmd(msg.ToBytes());
    }
    public void RtRewardMissionList(SC_RewardMissionList buff)
    {
        Debug.Log("任务刷新:"+buff.finishTime);

        Main.data.mission.SaveData(buff);

        if (Main.scene.loading != null)
        {
            Main.scene.loading.CountCmd();
        }
        if (Main.scene.ui != null)
        {
            // Any type other than 1 refreshes the reward detail view. Type 1 only marks the
            // mission as taken on the offer panel.
            if (buff.type != 1)
            {
                Main.scene.ui.pagePvp.OfferReward.offerRewardDetail.SetInfo();
           }
            else
           {
                Main.scene.ui.pagePvp.OfferReward.SetIsGetMission(true);
           }
        }

    }


}
