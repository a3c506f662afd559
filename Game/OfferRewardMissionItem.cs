/*
 * One row in the reward mission list. A click with fewer than two touches opens a confirm dialog.
 * Confirming sends ItemId together with the currently selected reward ID to the mission command.
 */
using UnityEngine;
using VALBEZA;

public class OfferRewardMissionItem : MonoBehaviour
{
    public int ItemId;
    public GameObject ObjItemClick;
    public UILabel LabTaskInfo;

    void Start()
    {
        BaseUiPanel.SetBtnBaseInfo(ObjItemClick, true);

        UIEventListener.Get(ObjItemClick).onClick = _objClick;
    }

    private void _objClick(GameObject obj)
    {
        if (Input.touchCount < 2)
        {
            Main.sound.PlayBtnAudio();
            Main.scene.ui.pagePvp.OfferReward.ShowMissionDia(Main.config.language.GetInfoByIndex(51036), _getMissionConfirm);
        }
    }

    private void _getMissionConfirm(GameObject obj)
    {
        // The dialog passes the clicked button, and only the one named "BtnConfirm" sends the
        // command.
        if (obj.name == "BtnConfirm")
        {
            Main.cmd.personMission.RewardMissionManage(1, Main.data.mission.CurSelectRewardId, ItemId);
        }
    }

    public void SetInfo(MissionReward missionReward)
    {
        ItemId = missionReward.index;
        LabTaskInfo.text = Main.config.taskPool.GetTaskInfoById(missionReward.taskId).TaskInfo;
    }
}
