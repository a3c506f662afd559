/*
 * Shows the pending friend invites as a vertical list of cloned rows and keeps an invite counter
 * in sync with a shared badge count on the friends page. ResetInviteInfo reads the invite list
 * from the friends data and passes it to SetInviteList, which reuses or clones rows and hides the
 * extras. The "refuse all" button sends one request with every inviter's id, clears the local
 * list, redraws, and sets the count to zero. Rows are built only on demand, so inviteItemList
 * stays null until SetInviteList is first called.
 */
using UnityEngine;
using System.Collections.Generic;
using VALBEZA;

public class UiPlayerInvite : MonoBehaviour {
    private const float START_Y = 345f;
    private const float WIDTH = -85f;

    public UILabel LabInviteInfo;
    public UIEventListener[] clickListeners;
    public UiFriendInviteItem inviteItem;
    List<GameObject> inviteItemList;
    public UILabel LabInviteCount;
    int inviteCount;
    /// <summary>
    /// Writing the count moves BottomFlagRelatedCount by the difference, not the new value. For
    /// example, going from 3 to 5 subtracts 3 and adds 5, so the shared total rises by 2, and
    /// setting 0 removes this panel's whole share.
    /// </summary>
    public int InviteCount {
        get {
            return inviteCount;
        }
        set {
            Main.scene.ui.pageFriends.BottomFlagRelatedCount -= inviteCount;
            inviteCount = value;
            Main.scene.ui.pageFriends.BottomFlagRelatedCount += inviteCount;
            LabInviteCount.text = value.ToString();
            // The badge's parent object is hidden whenever the count is zero.
            LabInviteCount.transform.parent.gameObject.SetActive(inviteCount != 0);
            string infoStr = Main.config.language.GetInfoByIndex(39011);
            LabInviteInfo.text = string.Format("[b]{0}{1}[-]", infoStr, inviteCount);
        }
    }
    void Start() {
        for (int i = 0, iMax = clickListeners.Length; i < iMax; ++i) {
            clickListeners[i].onClick = _objClick;
            Main.monoTool.AddBtnSound(clickListeners[i].gameObject, "Sound/ButtonDown");
        }
    }
    void _objClick(GameObject obj) {
        // Clicks are ignored while two or more fingers touch the screen.
        if (Input.touchCount < 2) {
            Main.sound.PlayBtnAudio();
            switch (obj.name) {
                case "BtnRefuseAll":
                    _refuseAll();
                    InviteCount = 0;
                    break;
            }
        }
    }
    /// <summary>
    /// 拒绝全部好友邀请
    /// </summary>
    void _refuseAll() {
        List<FriendLink> inviteList = Main.data.friends.GetInviteList();
        List<int> playerIdList = new List<int>();
        for (int i = 0; i < inviteList.Count; i++) {
            playerIdList.Add(inviteList[i].playerid);
        }
        // Every inviter id goes out in one ManageFriend call. With no invites the array is empty.
        Main.cmd.friendChat.ManageFriend(7, 0, string.Empty, playerIdList.ToArray());
        Main.data.friends.ClearFriendInviteList();
        ResetInviteInfo();
    }
    /// <summary>
    /// 设置邀请列表
    /// </summary>
    public void SetInviteList(FriendLink[] friendLinkArray) {
        if (friendLinkArray.Length > 0) {
            LabInviteCount.text = friendLinkArray.Length.ToString();
            LabInviteCount.transform.parent.gameObject.SetActive(true);
        } else {
            LabInviteCount.transform.parent.gameObject.SetActive(false);
        }
        if (inviteItemList == null) {
            inviteItemList = new List<GameObject>();
        }
        InviteCount = friendLinkArray.Length;
        // Rows are reused by position. A new row is cloned only when the list is shorter than the
        // input. It is placed START_Y + WIDTH * i down the list, so row 2 sits at 345 - 170 = 175.
        for (int i = 0, iMax = friendLinkArray.Length; i < iMax; i++) {
            if (inviteItemList.Count <= i) {
                GameObject tempItemObj = NGUITools.AddChild(inviteItem.transform.parent.gameObject, inviteItem.gameObject);
                tempItemObj.transform.localPosition = new Vector3(0, START_Y + WIDTH * i, 0);
                tempItemObj.GetComponent<UiFriendInviteItem>().SetInfo(friendLinkArray[i], i);
                tempItemObj.SetActive(true);
                inviteItemList.Add(tempItemObj);
            } else {
                inviteItemList[i].gameObject.SetActive(true);
                inviteItemList[i].GetComponent<UiFriendInviteItem>().SetInfo(friendLinkArray[i], i);
            }
        }
        // Rows beyond the current invite count are hidden, not destroyed, so a later, longer list
        // can reuse them.
        for (int i = inviteItemList.Count - 1; i >= friendLinkArray.Length; i--) {
            inviteItemList[i].gameObject.SetActive(false);
        }
    }
    public void ResetInviteInfo() {
        List<FriendLink> inviteList = Main.data.friends.GetInviteList();
        SetInviteList(inviteList.ToArray());
    }
}
