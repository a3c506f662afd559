/*
 * Runs the friend list panel. SetFriendList fills a pool of FriendItem rows from an array, cloning
 * rows as needed and hiding the extras, then refreshes the online counter and the page's count of
 * rows with unread messages. The online count is rebuilt indirectly: it resets to zero, and each
 * row that FriendItem.SetInfo treats as online calls PlayerOnline. While the panel is enabled, a
 * coroutine keeps hiding and reshowing the share button's parent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class UiFriendList : MonoBehaviour
{
    /// <summary>
    /// Row step in local Y; row i sits at 300 + i * -85, so row 2 is at 130.
    /// </summary>
    const float ITEM_HEIGHT = -85f;
    const float ITEM_STARTPOS_Y = 300f;
    public GameObject ObjBtnShare;
    public UILabel labOnLineCount;
    public UIEventListener[] clickListeners;
    public GameObject friendItem;
    List<FriendItem> friendItemList;

    int onLineCount = 0;
    int totalCount = 0;
    public TweenRotation tr;

    void OnEnable()
    {
        // Counters restart whenever the panel opens, and the next SetFriendList fills them again.
        onLineCount = 0;
        totalCount = 0;
        StartCoroutine(_resetShareBtn());
    }

    void OnDisable()
    {
        StopCoroutine(_resetShareBtn());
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
        UIPageFriends pageFriends = Main.scene.ui.pageFriends;
        if (Input.touchCount < 2)
        {
            Main.sound.PlayBtnAudio();
            switch (obj.name)
            {
                case "BtnAddFriend":
                    pageFriends.InviteDialog.SetInfo(1);
                    break;
                case "BtnRefresh":
                    // Replays the rotation tween from its start, then requests list type 0 again,
                    // the same request _getFriendList makes when no friend list is cached.
                    tr.ResetToBeginning();
					tr.PlayForward();
                    Main.cmd.friendChat.GetListInfoByType(0, 0);
                    break;
                case "BtnShareInfo":
                    Main.scene.ui.pageFriends.UiShare.gameObject.SetActive(true);
                    break;
                default:
                    break;

            }
        }
    }

    IEnumerator _resetShareBtn()
    {
        // Hides the button's parent for one frame and shows it again. It then waits three seconds
        // and starts a fresh copy of itself, so the cycle repeats while the object stays active.
        ObjBtnShare.transform.parent.gameObject.SetActive(false);
        yield return new WaitForEndOfFrame();
        ObjBtnShare.transform.parent.gameObject.SetActive(true);
        yield return new WaitForSeconds(3);
        StartCoroutine(_resetShareBtn());	
    }
    public void SetFriendList(DataFriends.FriendInfo[] friendArray)
    {
        // Reset before the loop, because each online row's SetInfo increments it through
        // PlayerOnline.
        onLineCount = 0;
        totalCount = friendArray.Length;
        // Created lazily here, which is why SetItemMsgCount checks it for null.
        if (friendItemList == null)
        {
            friendItemList = new List<FriendItem>();
        }

        FriendItem tempItem;
        GameObject tempObj;
        for (int i = 0, count = friendArray.Length; i < count; i++)
        {
            if (friendItemList.Count > i)
            {
                friendItemList[i].gameObject.SetActive(true);
                // Reused rows keep the position they got when they were cloned for this same
                // index.
                friendItemList[i].SetInfo(friendArray[i], this, i);
            }
            else
            {
                tempObj = NGUITools.AddChild(friendItem.transform.parent.gameObject, friendItem.gameObject);
                tempObj.transform.localPosition = new Vector3(0, ITEM_STARTPOS_Y + i * ITEM_HEIGHT, 0);
                tempObj.SetActive(true);
                tempItem = tempObj.GetComponent<FriendItem>();
                tempItem.SetInfo(friendArray[i], this, i);
                friendItemList.Add(tempItem);
            }
        }

        // Rows past the new array length are hidden, not destroyed, so later calls can reuse them.
        for (int i = friendItemList.Count - 1; i >= friendArray.Length; i--)
        {
            friendItemList[i].gameObject.SetActive(false);
        }
        ShowOnLineCount();
        SetItemMsgCount();
    }

    public void PlayerOnline()
    {
        onLineCount++;
        ShowOnLineCount();
    }

    public void ShowOnLineCount()
    {
        string onlineInfo = Main.config.language.GetInfoByIndex(39003);
        labOnLineCount.text = string.Format("[b]{0}{1}/{2}[-]", onlineInfo, onLineCount, totalCount);
    }

    /// <summary>
    /// Linear scan of the whole pool, hidden rows included; returns null when no row has that id.
    /// </summary>
    public FriendItem GetFriendItemById(int playerId)
    {
        for (int i = 0, count = friendItemList.Count; i < count; i++)
        {
            if (friendItemList[i].GetPlayerId() == playerId)
            {
                return friendItemList[i];
            }
        }
        return null;
    }

    public void SetItemMsgCount()
    {
        // Counts pooled rows with a nonzero unread count and hands the number to the page, whose
        // setter shows or hides its message flag.
        int haveMsgCount = 0;
        if(friendItemList != null)
        {
            for (int i = 0; i < friendItemList.Count; i++)
            {
                if (friendItemList[i].NewMsgCount != 0)
                {
                    haveMsgCount++;
                }
            }
        }
        Main.scene.ui.pageFriends.MsgItemCount = haveMsgCount;
    }


}
