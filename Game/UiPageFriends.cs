/*
 * Drives the friends page and its list rows. FriendItem draws one friend: name, avatar, head
 * frame, online look, an invite button that only acts for status 2, and an unread badge whose
 * zero/nonzero changes adjust UIPageFriends.BottomFlagRelatedCount. UIPageFriends switches among
 * the FRIENDS_LIST, WORLD_CHAT and FRIEND_DEMAND tabs and flips between the friend list and the
 * one-to-one chat. On Start it draws cached friend and invite lists or requests them. It also
 * opens any stored invite and shows a pending cancel or return-from-PvP notice once.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using VALBEZA;

/// <summary>
/// 好友单项
/// </summary>
public class FriendItem : MonoBehaviour
{

    public GameObject ObjIsVip;
    public UILabel LabLastLoginTime;
    public UISprite SprBg;
    public UIEventListener[] clickListeners;
    public UITexture TexIcon;
    public UISprite SprFrame;
    public UISprite SprInviteEnable;
    public UILabel LabFriendName;
    public UISprite SprInvite;
    public GameObject ObjMsg;
    public UILabel LabNewMsgCount;


    FriendLink friendInfo;
    bool isInvite;
    int newMsgCount;

    /// <summary>
    /// Both invite sprites are swapped together; true picks the enabled pair.
    /// </summary>
    public bool IsInvite
    {
        get
        {
            return isInvite;
        }
        set
        {
            isInvite = value;
            if (!isInvite)
            {
                SprInviteEnable.spriteName = "bukeyaoqing";
                SprInvite.spriteName = "duizhanbukeyong";
            }
            else
            {
                SprInviteEnable.spriteName = "keyaoqing";
                SprInvite.spriteName = "duizhankeyong";
            }
        }
    }

    public int NewMsgCount
    {
        get
        {
            return newMsgCount;
        }
        set
        {
            // Example: going from 0 to 3 adds one to the page count, 3 to 5 leaves it unchanged,
            // and 5 to 0 removes one, so the page count tracks how many rows have unread messages.
            if (newMsgCount == 0 && value != 0)
                Main.scene.ui.pageFriends.BottomFlagRelatedCount++;
            else if (newMsgCount != 0 && value == 0)
                Main.scene.ui.pageFriends.BottomFlagRelatedCount--;

            newMsgCount = value;
            LabNewMsgCount.text = newMsgCount.ToString();
            // The badge's parent is hidden at zero.
            LabNewMsgCount.transform.parent.gameObject.SetActive(!(newMsgCount == 0));
        }
    }

    void Start()
    {
        for (int i = 0, count = clickListeners.Length; i < count; i++)
        {
            clickListeners[i].onClick = _objClick;
            Main.monoTool.AddBtnSound(clickListeners[i].gameObject, "Sound/ButtonDown");
        }
    }



    void _objClick(GameObject obj)
    {
        if (Input.touchCount < 2)
        {
            SceneUi scene = Main.scene.ui;
            Main.sound.PlayBtnAudio();
            // The invite goes out only while IsInvite is true; otherwise the click just plays the
            // sound.
            if (obj.name == "BtnInvite")
            {
                if (IsInvite)
                {
                    scene.pageFriends.InviteDialog.SetInfo(2);
                    Main.cmd.invitePvp.InviteFriendPvp(friendInfo.playerid);
                }
            }
            else if (obj.name == "BtnChat")
            {
                // Clearing the badge first lowers the bottom-flag count. SetItemMsgCount then
                // recounts rows for the page's message flag after the chat has been filled.
                HideNewMsg();
                scene.pageFriends.ShowFriendListOrChat(false);
                scene.pageFriends.chatWithFriend.SetInfo(friendInfo);
                scene.pageFriends.friendList.SetItemMsgCount();
            }
            else if (obj.name.Contains("Item"))
            {
                Main.data.friends.isShowControlFriend = true;
                Main.scene.ui.PlayerInfo.gameObject.SetActive(true);
                Main.cmd.character.PlayerDetailInfo(friendInfo.playerid);
            }
        }
    }

    public void SetUserOnlineStatus(bool isOnline, bool isInvite)
    {
        // IsInvite is set first because its setter writes SprInviteEnable; the offline sprite
        // below has to overwrite it afterwards.
        IsInvite = isInvite;
        string shaderName = isOnline ? "Unlit/Transparent Colored" : "Unlit/GrayShader";
        TexIcon.shader = Shader.Find(shaderName);
        if (!isOnline)
            SprInviteEnable.spriteName = "lixian";

        // Offline friends get a gray name and lose the message and invite widgets.
        LabFriendName.color = isOnline ? Color.white : Color.gray;
        ObjMsg.SetActive(isOnline);
        SprInvite.gameObject.SetActive(isOnline);
    }

    public void SetInfo(DataFriends.FriendInfo friendInfo, UiFriendList friendList, int index)
    {
        // Kept for later clicks and for GetPlayerId lookups.
        this.friendInfo = friendInfo.friendLink;
        if (index % 2 == 0)
            SprBg.spriteName = "hei";
        else
            SprBg.spriteName = "bai";


        LabFriendName.text = friendInfo.friendLink.name;
        TexIcon.mainTexture = Main.netResource.GetImageFromAB(friendInfo.friendLink.iconid);
        SprFrame.spriteName = Main.config.fightModel.GetStageScoreInfo(friendInfo.friendLink.pvppoint).headFrame;

        // A friend counts as offline when type is nonzero or status is 0. Only online friends get
        // the unread count and add to the list's online counter.
        if (friendInfo.friendLink.type != 0 || friendInfo.friendLink.status == 0)
        {
            SetUserOnlineStatus(false, false);
            LabLastLoginTime.gameObject.SetActive(true);
            LabLastLoginTime.text = SystemTools.GetTimeFormat(friendInfo.friendLink.lastLoginTime);
        }
        else
        {
            LabLastLoginTime.gameObject.SetActive(false);
            NewMsgCount = friendInfo.msgCount;
            friendList.PlayerOnline();
            // IsInvite ends true only for status 2; status 1 and any other online status leave it
            // false.
            SetUserOnlineStatus(true, (friendInfo.friendLink.status == 2));

            if (friendInfo.friendLink.status == 1)
            {

                IsInvite = false;
            }
            else if (friendInfo.friendLink.status == 2)
            {
                IsInvite = true;
            }
        }

        ObjIsVip.SetActive(!(friendInfo.friendLink.vipLevel == 0));
    }


    public int GetPlayerId()
    {
        return friendInfo.playerid;
    }

    public void HideNewMsg()
    {
        NewMsgCount = 0;
    }

}


/// <summary>
/// 朋友界面脚本
/// </summary>
public class UIPageFriends : UiPageBase
{



    public UIEventListener[] objClickListeners;

    public UISprite SprPlayer;
    public UISprite SprWorldChat;
    public UISprite SprInviteFriend;
    public UiFriendList friendList;
    public UiChatWithFriend chatWithFriend;
    public GameObject ObjPlayer;
    public UiWorldChat worldChat;
    public UiPlayerInvite playerInvite;
    public GameObject ObjShareFlag;
    public GameObject ObjBottomFlag;
    public GameObject ObjHaveMsgFlag;

    /// <summary>
    /// Number of friend rows with unread messages, maintained by FriendItem.NewMsgCount; the bottom
    /// flag shows while it is nonzero.
    /// </summary>
    int bottomFlagRelatedCount;

    public int BottomFlagRelatedCount
    {
        get
        {
            return bottomFlagRelatedCount;
        }
        set
        {
            bottomFlagRelatedCount = value;
            ObjBottomFlag.SetActive(!(bottomFlagRelatedCount == 0));
        }
    }

    /// <summary>
    /// Replaced as a whole by UiFriendList.SetItemMsgCount; it drives the have-message flag.
    /// </summary>
    int msgItemCount;

    public int MsgItemCount
    {
        get
        {
            return msgItemCount;
        }
        set
        {
            msgItemCount = value;
            ObjHaveMsgFlag.SetActive(!(msgItemCount == 0));
        }
    }

    UIInviteDialog inviteDialog;
    /// <summary>
    /// Instantiated from the UIInviteDia prefab under the UI root on first access, then cached.
    /// </summary>
    public UIInviteDialog InviteDialog
    {
        get
        {
            if (inviteDialog == null)
            {
                GameObject obj = Main.netResource.GetPrefab("UIInviteDia");
                obj = NGUITools.AddChild(Main.scene.ui.uiRoot.gameObject, obj);
                inviteDialog = obj.GetComponent<UIInviteDialog>();
            }
            return inviteDialog;
        }
    }

    UiShare uiShare;
    /// <summary>
    /// Uses the same lazy creation as InviteDialog. The setter can replace the cached instance, and
    /// a null value makes the next get create a new one.
    /// </summary>
    public UiShare UiShare
    {
        get
        {
            if (uiShare == null)
            {
                GameObject obj = Main.netResource.GetPrefab("UiShare");
                obj = NGUITools.AddChild(Main.scene.ui.uiRoot.gameObject, obj);
                uiShare = obj.GetComponent<UiShare>();
            }
            return uiShare;
        }
        set
        {
            uiShare = value;
        }
    }

    #region UIPageBase implementation

    void Start()
    {


        // curType starts as NONE so that the same-type check in _showUIByType lets the first
        // switch to FRIENDS_LIST through.
        curType = ShowType.NONE;
        for (int i = 0, count = objClickListeners.Length; i < count; i++)
        {
            objClickListeners[i].onClick = _objClick;
            Main.monoTool.AddBtnSound(objClickListeners[i].gameObject, "Sound/ButtonDown");

        }
        _showUIByType(ShowType.FRIENDS_LIST);
        _getFriendList();
        GetNewInviteNotInUI();

        // A nonzero cancel status shows one of two alerts, with 1 choosing the first text, and is
        // reset to 0 so it shows once. Only when no cancel status is pending does the
        // return-from-PvP flag open the dialog with 4 and clear that flag.
        int cancelStatus = Main.cmd.invitePvp.GetCancelStatus();
        if (cancelStatus != 0)
        {
            if (cancelStatus == 1)
            {
                Main.tips.AlertTip(Main.config.language.GetInfoByIndex(39027), null, "提示");
            }
            else
            {
                Main.tips.AlertTip(Main.config.language.GetInfoByIndex(39030), null, "提示");
            }
            Main.cmd.invitePvp.SetCancelStatus(0);
        }
        else if (Main.cmd.invitePvp.GetIsFromPvp())
        {
            InviteDialog.SetInfo(4);
            Main.cmd.invitePvp.SetIsFromPvp(false);
        }
    }

    void GetNewInviteNotInUI()
    {
        // An invite stored while the page was closed opens the dialog with 3 and passes the
        // inviter to the confirm panel; the stored notice is cleared either way.
        if (Main.cmd.invitePvp.inviteNotify != null)
        {
            InviteDialog.SetInfo(3);
            InviteDialog.ObjInviteConfirm.GetComponent<DiaInviteConfirm>().SetInfo(Main.cmd.invitePvp.inviteNotify.inviter);
        }

        Main.cmd.invitePvp.inviteNotify = null;
    }

    void _objClick(GameObject obj)
    {
        if (Input.touchCount < 2)
        {
            Main.sound.PlayBtnAudio();
            switch (obj.name)
            {
                case "BtnWorldChat":
                    // Each tab button acts only when its tab is not already current; opening
                    // FRIENDS_LIST also re-requests list type 0.
                    if (curType != ShowType.WORLD_CHAT)
                    {
                        _showUIByType(ShowType.WORLD_CHAT);
                    }
                    break;
                case "BtnPlayer":
                    if (curType != ShowType.FRIENDS_LIST)
                    {
                        Main.cmd.friendChat.GetListInfoByType(0, 0);
                        _showUIByType(ShowType.FRIENDS_LIST);
                    }
                    break;
                case "BtnInviteFriend":
                    if (curType != ShowType.FRIEND_DEMAND)
                    {
                        _showUIByType(ShowType.FRIEND_DEMAND);
                    }
                    break;

                default:
                    break;

            }
        }
    }


    void _getFriendList()
    {
        List<DataFriends.FriendInfo> friendList = Main.data.friends.GetFriendList();
        // A null list triggers a type 0 request instead of drawing; the invite list below does the
        // same with type 1.
        if (friendList == null)
        {
            Main.cmd.friendChat.GetListInfoByType(0, 0);
        }
        else
        {
            this.friendList.SetFriendList(friendList.ToArray());
        }

        List<VALBEZA.FriendLink> inviteList = Main.data.friends.GetInviteList();
        if (inviteList == null)
        {
            Main.cmd.friendChat.GetListInfoByType(1, 0);
        }
        else
        {
            playerInvite.SetInviteList(inviteList.ToArray());
        }
    }

    #endregion

    #region 切换UI
    /// <summary>
    /// NONE is never shown; it only marks that no tab has been selected yet.
    /// </summary>
    public enum ShowType
    {
        FRIENDS_LIST,
        WORLD_CHAT,
        FRIEND_DEMAND,
        NONE
    }
    ShowType curType;
    void _showUIByType(ShowType showType)
    {
        if (showType != curType)
        {
            // _markSelect gives the chosen tab depth 5, and the other two get 4 and 3 so they
            // layer under it. The FRIENDS_LIST case leaves the other tabs' depths as they were.
            switch (showType)
            {
                case ShowType.FRIENDS_LIST:
                    _markSelect(SprPlayer);
                    _markNotSelect(SprWorldChat);
                    _markNotSelect(SprInviteFriend);
                    ObjPlayer.SetActive(true);
                    playerInvite.gameObject.SetActive(false);
                    worldChat.gameObject.SetActive(false);
                    break;
                case ShowType.FRIEND_DEMAND:
                    _markSelect(SprInviteFriend);
                    _markNotSelect(SprPlayer);
                    _markNotSelect(SprWorldChat);
                    SprWorldChat.depth = 3;
                    SprPlayer.depth = 4;
                    playerInvite.gameObject.SetActive(true);
                    ObjPlayer.SetActive(false);
                    worldChat.gameObject.SetActive(false);
                    break;
                case ShowType.WORLD_CHAT:
                    _markSelect(SprWorldChat);
                    _markNotSelect(SprPlayer);
                    _markNotSelect(SprInviteFriend);
                    SprPlayer.depth = 4;
                    SprInviteFriend.depth = 3;
                    worldChat.gameObject.SetActive(true);
                    playerInvite.gameObject.SetActive(false);
                    ObjPlayer.SetActive(false);
                    break;
            }

            curType = showType;
        }
    }


    /// <summary>
    /// Selected and unselected tabs differ in sprite, height (57 vs 50), y (501 vs 497) and label
    /// size (35 vs 30); only the selected label uses a red-to-black gradient.
    /// </summary>
    void _markNotSelect(UISprite sprMark)
    {
        sprMark.spriteName = "biaoqianan";
        sprMark.height = 50;
        Vector3 markPos = sprMark.transform.localPosition;
        sprMark.transform.localPosition = new Vector3(markPos.x, 497f, 0);
        UILabel markLabel = sprMark.transform.GetComponentInChildren<UILabel>();
        markLabel.fontSize = 30;
        markLabel.applyGradient = false;
        markLabel.color = new Color(0.29f, 0, 0);
    }

    void _markSelect(UISprite sprMark)
    {
        sprMark.spriteName = "biaoqian liang2";
        sprMark.height = 57;
        sprMark.depth = 5;
        Vector3 markPos = sprMark.transform.localPosition;
        sprMark.transform.localPosition = new Vector3(markPos.x, 501f, 0);
        UILabel markLabel = sprMark.transform.GetComponentInChildren<UILabel>();
        markLabel.fontSize = 35;
        markLabel.applyGradient = true;
        markLabel.color = Color.white;
        markLabel.gradientTop = new Color(0.725f, 0, 0);
        markLabel.gradientBottom = Color.black;
    }
    #endregion

    /// <summary>
    /// 是否显示好友列表
    /// </summary>
    /// <param name="isShowFriendList">If set to <c>true</c> is show friend list.</param>
    public void ShowFriendListOrChat(bool isShowFriendList)
    {
        // After this call, exactly one of the friend list and the one-to-one chat is active.
        friendList.gameObject.SetActive(isShowFriendList);
        chatWithFriend.gameObject.SetActive(!isShowFriendList);
    }

    
    public void SetShareFlagInfo(int newItemCount)
    {
        // The flag is hidden at zero; the count goes to a UILabel on the flag's first child.
        ObjShareFlag.SetActive(!(newItemCount == 0));
        ObjShareFlag.transform.GetChild(0).GetComponent<UILabel>().text = newItemCount.ToString();
    }
}
