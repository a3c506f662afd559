/*
 * Draws one row of the incoming friend-invite list: name, avatar, a head frame chosen from pvp
 * points, and a VIP mark. Its buttons answer the invite or open the inviter's player info panel.
 */
using UnityEngine;
using VALBEZA;

public class UiFriendInviteItem : MonoBehaviour
{
    int playerId;

    public GameObject ObjIsVip;
    public UITexture TexIcon;
    public UISprite SprFrame;
    public UILabel LabUserName;
    public UISprite SprBg;
    public UIEventListener[] objClickListeners;


    void Start()
    {
        for (int i = 0, count = objClickListeners.Length; i < count; i++)
        {
            objClickListeners[i].onClick = _objClick;
            Main.monoTool.AddBtnSound(objClickListeners[i].gameObject, "Sound/ButtonDown");
        }
    }

    void _objClick(GameObject obj)
    {
        UIPageFriends pageFriends = Main.scene.ui.pageFriends;
        // Multi-touch clicks are dropped, as in the other friend views.
        if (Input.touchCount < 2)
        {
            Main.sound.PlayBtnAudio();
            switch (obj.name)
            {
                case "BtnAccept":
                    // Accept and refuse differ only in the code passed to ManageFriend. Both then
                    // drop the invite from local data, redraw the invite list and hide the dialog.
                    Main.cmd.friendChat.ManageFriend(4, playerId, string.Empty, null);
                    Main.data.friends.RemoveInviteList(playerId);
                    pageFriends.playerInvite.ResetInviteInfo();
                    pageFriends.InviteDialog.HidePanel();
                    break;
                case "BtnRefuse":
                    Main.cmd.friendChat.ManageFriend(5, playerId, string.Empty, null);
                    Main.data.friends.RemoveInviteList(playerId);
                    pageFriends.playerInvite.ResetInviteInfo();
                    pageFriends.InviteDialog.HidePanel();
                    break;
                case "playerIcon":
                    Main.scene.ui.PlayerInfo.gameObject.SetActive(true);
                    // The friend-control flag is set before details are requested, which the chat
                    // view's avatar click does not do.
                    Main.data.friends.isShowControlFriend = true;
                    Main.cmd.character.PlayerDetailInfo(playerId);
                    break;
                default:
                    break;

            }
        }
    }

    public void SetInfo(VALBEZA.FriendLink inviteInfo, int index)
    {
        playerId = inviteInfo.playerid;
        LabUserName.text = inviteInfo.name;
        TexIcon.mainTexture = Main.netResource.GetImageFromAB(inviteInfo.iconid);
        SprFrame.spriteName = Main.config.fightModel.GetStageScoreInfo(inviteInfo.pvppoint).headFrame;
        // Backgrounds alternate by index parity: rows 0, 2 and 4 use one sprite, and rows 1, 3 and
        // 5 use the other.
        if (index % 2 == 0)
            SprBg.spriteName = "hei";
        else
            SprBg.spriteName = "bai";
        
        // The VIP mark shows for any nonzero VIP level.
        ObjIsVip.SetActive(!(inviteInfo.vipLevel == 0));
    }
}
