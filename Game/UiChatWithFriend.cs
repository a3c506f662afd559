/*
 * Shows a one-to-one chat with a single friend as a vertical stack of pooled ChatInfoItem bubbles.
 * SetInfo fills the header and calls ResetMsg, which lays out the stored history for that player.
 * AddNewMsg appends one bubble, reusing the first hidden item or cloning the ObjInfoItem template.
 * Both place each bubble under the previous one by its background height, then start
 * _setScrollBar, which moves the scroll bar after a short delay. Typing toggles the send button,
 * and sending is refused with an alert while IsOnline is false.
 */
using UnityEngine;
using System.Collections;
using VALBEZA;
using System.Collections.Generic;

public class UiChatWithFriend : MonoBehaviour
{
    /// <summary>
    /// Extra vertical offset between bubbles; it is negative because each later bubble sits lower
    /// in local Y.
    /// </summary>
    const float ITEM_GAP = -20f;
    /// <summary>
    /// Local Y below which a bubble's bottom edge counts as past the visible area in _setScrollBar.
    /// </summary>
    const float BG_HEIGTH = -325f;
    /// <summary>
    /// Pool of bubbles; ResetMsg, AddNewMsg and BtnBack keep the shown ones as a prefix of this
    /// list, which AddNewMsg relies on when it places a reused item under index i - 1.
    /// </summary>
    public List<ChatInfoItem> infoItemList = new List<ChatInfoItem>();
    private float FIRST_ITEM_Y = 355f;
    bool isOnline;
    public GameObject ObjIsVip;

    public bool IsOnline
    {
        get
        {
            return isOnline;
        }
        set
        {
            isOnline = value;
            // Offline players get a grey shader on the avatar, and online ones get the normal
            // colored shader.
            string shaderName = isOnline ? "Unlit/Transparent Colored" : "Unlit/GrayShader";
            TexIcon.shader = Shader.Find(shaderName);
        }
    }

    public SpringPanel SpChat;
    public GameObject ObjInfoItem;
    public UILabel LabPlayerName;
    public UITexture TexIcon;
    public UISprite SprFrame;
    public GameObject ObjBtnSend;
    public UIInput InputMsg;

    int playerId;


    void OnEnable()
    {
        // Each time the panel opens, the send button starts with its disabled look and its
        // collider off, matching the empty-input branch of _inputValueChange.
        ObjBtnSend.GetComponent<UISprite>().spriteName = "xiaobuthui";
        ObjBtnSend.GetComponent<BoxCollider>().enabled = false;
    }

    void Start()
    {
        for (int i = 0, count = objListeners.Length; i < count; i++)
        {
            objListeners[i].onClick = _objClick;
            Main.monoTool.AddBtnSound(objListeners[i].gameObject, "Sound/ButtonDown");
        }

        // Wired by method name: edits refresh the send button, and submitting the input sends by
        // the same path as BtnSend.
        EventDelegate inputDelegate = new EventDelegate(this, "_inputValueChange");
        InputMsg.onChange.Add(inputDelegate);

        EventDelegate sendDelegate = new EventDelegate(this, "_sendMsg");
        InputMsg.onSubmit.Add(sendDelegate);
    }

    public UIEventListener[] objListeners;
    void _objClick(GameObject obj)
    {
        // Clicks are ignored while two or more fingers touch the screen.
        if (Input.touchCount < 2)
        {
            Main.sound.PlayBtnAudio();
            switch (obj.name)
            {
                case "BtnBack":
                    // Leaving the chat clears the draft and hides every bubble. It clears this
                    // player's stored messages through ClearMsg and rebuilds the friend list from
                    // data, so the rows' message counts follow.
                    InputMsg.value = string.Empty;
                    UIPageFriends pageFriend = Main.scene.ui.pageFriends;
                    pageFriend.ShowFriendListOrChat(true);
                    for (int i = 0, count = infoItemList.Count; i < count; i++)
                    {
                        infoItemList[i].gameObject.SetActive(false);
                    }
                    Main.data.friends.ClearMsg(playerId);
                    pageFriend.friendList.SetFriendList(Main.data.friends.GetFriendList().ToArray());
                    break;
                case "BtnSend":
                    _sendMsg();
                    break;
                case "playerIcon":
                    Main.scene.ui.PlayerInfo.gameObject.SetActive(true);
                    Main.cmd.character.PlayerDetailInfo(playerId);
                    break;
            }
        }
    }

    void _inputValueChange()
    {
        // Whitespace-only text counts as empty, so the button stays disabled until real text is
        // typed.
        if (string.IsNullOrEmpty(InputMsg.value.Trim()))
        {
            ObjBtnSend.GetComponent<BoxCollider>().enabled = false;
            ObjBtnSend.GetComponent<UISprite>().spriteName = "xiaobuthui";
        }
        else
        {
            ObjBtnSend.GetComponent<BoxCollider>().enabled = true;
            ObjBtnSend.GetComponent<UISprite>().spriteName = "xiaobut";
        }
    }

    public void _sendMsg()
    {
        if (IsOnline)
        {
            // This check also covers the submit path, which does not go through the button's
            // collider.
            if (!string.IsNullOrEmpty(InputMsg.value.Trim()))
            {
                int myId = Main.data.character.ID;
                // The raw text is sent through Main.cmd, while the local bubble shows it after
                // ReplaceWords filtering; the input is cleared only after both steps.
                Main.cmd.friendChat.FriendChat(playerId, InputMsg.value);
                DataFriends.ChatInfo chatInfo = new DataFriends.ChatInfo();
                chatInfo.chatInfo = Main.config.words.ReplaceWords(InputMsg.value);
                chatInfo.fromId = myId;
                chatInfo.targetId = playerId;
                AddNewMsg(chatInfo);
                InputMsg.value = string.Empty;
            }
        }
        else
        {
            string tip = Main.config.language.GetInfoByIndex(39013);
            Main.tips.AlertTip(tip, null, Main.config.language.GetInfoByIndex(39014));
        }
    }

    /// <summary>
    /// Fills the first hidden pooled item; because shown items form a prefix, index i - 1 is then
    /// the last visible bubble. A new item is cloned and appended only when every pooled item is
    /// shown.
    /// </summary>
    public void AddNewMsg(DataFriends.ChatInfo chatInfo)
    {
        Vector3 lastItemPos;

        for (int i = 0, count = infoItemList.Count; i < count; i++)
        {
            if (!infoItemList[i].gameObject.activeInHierarchy)
            {
                if (i == 0)
                {
                    infoItemList[i].transform.localPosition = new Vector3(0f, FIRST_ITEM_Y, 0);
                }
                else
                {
                    lastItemPos = infoItemList[i - 1].transform.localPosition;
                    float lastItemHeight = infoItemList[i - 1].GetItemBgHeight();
                    // Example: a previous bubble at y 355 with a background height of 60 puts this
                    // one at 355 - 60 - 20 = 275.
                    infoItemList[i].transform.localPosition = new Vector3(0f, lastItemPos.y - lastItemHeight + ITEM_GAP, 0);
                }
                infoItemList[i].SetInfo(LabPlayerName.text, chatInfo);
                StartCoroutine(_setScrollBar(infoItemList[i]));
                return;
            }
        }


        // The clone gets the template's parent, which is where _setScrollBar looks for the
        // UIScrollBar.
        GameObject item = NGUITools.AddChild(ObjInfoItem.transform.parent.gameObject, ObjInfoItem);
        item.SetActive(true);
        float itemPosY;
        float lastItemPos0 = 0;
        if (infoItemList.Count == 0)
        {
            itemPosY = FIRST_ITEM_Y;
        }
        else
        {
            ChatInfoItem lastItem = infoItemList[infoItemList.Count - 1];
            lastItemPos0 = lastItem.GetItemBgHeight();
            itemPosY = lastItem.transform.localPosition.y - lastItemPos0 + ITEM_GAP;
        }
        item.transform.localPosition = new Vector3(0, itemPosY, 0);
        infoItemList.Add(item.GetComponent<ChatInfoItem>());
        infoItemList[infoItemList.Count - 1].SetInfo(LabPlayerName.text, chatInfo);
        StartCoroutine(_setScrollBar(infoItemList[infoItemList.Count - 1]));
    }

    IEnumerator _setScrollBar(ChatInfoItem infoItem)
    {
        // Runs 0.1 s after the item was filled, then reads its position and background height.
        yield return new WaitForSeconds(0.1f);
        UIScrollBar sb = infoItem.transform.parent.GetComponent<UIScrollBar>();
        // This is the bubble's bottom edge. Example: y -300 with height 40 gives -340, which is
        // below -325, so the bar goes to 1; a bottom edge at -200 sets it to 0.
        float tempHeight = infoItem.transform.localPosition.y - infoItem.GetItemBgHeight();
        if (tempHeight < BG_HEIGTH)
        {
            sb.value = 1;
        }
        else
        {
            sb.value = 0;
        }
    }

    /// <summary>
    /// Item i is reused or cloned, filled with message i and placed below item i - 1. Pooled items
    /// past the history length are hidden.
    /// </summary>
    public void ResetMsg(int playerId)
    {
        Vector3 lastItemPos;
        List<DataFriends.ChatInfo> chatInfo = Main.data.friends.GetChatInfoById(playerId);
        GameObject tempObj;

        int i = 0;
        int count = chatInfo.Count;
        for (; i < count; i++)
        {
            if (infoItemList.Count > i)
            {
                infoItemList[i].gameObject.SetActive(true);
                // The text is set before positioning, because the next iteration reads this item's
                // background height to place the one after it.
                infoItemList[i].SetInfo(LabPlayerName.text, chatInfo[i]);
                if (i == 0)
                {
                    infoItemList[i].transform.localPosition = new Vector3(0f, FIRST_ITEM_Y, 0);
                }
                else
                {
                    lastItemPos = infoItemList[i - 1].transform.localPosition;
                    float lastItemHeight = infoItemList[i - 1].GetItemBgHeight();
                    infoItemList[i].transform.localPosition = new Vector3(0f, lastItemPos.y - lastItemHeight + ITEM_GAP, 0);
                }
            }
            else
            {
                tempObj = NGUITools.AddChild(ObjInfoItem.transform.parent.gameObject, ObjInfoItem);
                if (i == 0)
                {
                    tempObj.transform.localPosition = new Vector3(0, FIRST_ITEM_Y, 0);
                }
                else
                {
                    lastItemPos = infoItemList[infoItemList.Count - 1].transform.localPosition;
                    float lastItemHeight = infoItemList[i - 1].GetItemBgHeight();
                    tempObj.transform.localPosition = new Vector3(0f, lastItemPos.y - lastItemHeight + ITEM_GAP, 0);
                }
                tempObj.SetActive(true);
                infoItemList.Add(tempObj.GetComponent<ChatInfoItem>());
                infoItemList[infoItemList.Count - 1].SetInfo(LabPlayerName.text, chatInfo[i]);
            }
        }

        // After the loop i equals count, so i - 1 is the newest message; the count check avoids
        // index -1 for an empty history.
        if (count > 0)
            StartCoroutine(_setScrollBar(infoItemList[i - 1]));

        for (i = infoItemList.Count - 1; i >= chatInfo.Count; i--)
        {
            infoItemList[i].gameObject.SetActive(false);
        }
    }

    public void SetInfo(FriendLink friendInfo)
    {
        // The name label is set before ResetMsg because every bubble's SetInfo reads
        // LabPlayerName.text.
        playerId = friendInfo.playerid;
        LabPlayerName.text = friendInfo.name;
        TexIcon.mainTexture = Main.netResource.GetImageFromAB(friendInfo.iconid);
        // The chat opens as online; SetIsOnline can change that later.
        IsOnline = true;
        SprFrame.spriteName = Main.config.fightModel.GetStageScoreInfo(friendInfo.pvppoint).headFrame;
        ResetMsg(playerId);
        ObjIsVip.SetActive(true);
    }

    public int GetPlayerId()
    {
        return playerId;
    }

    public void SetIsOnline(int playerId, bool isOnline)
    {
        IsOnline = isOnline;
    }
}
