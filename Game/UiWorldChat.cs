/*
 * Shows the world chat channel as a hand-laid-out vertical stack of message items in a scroll
 * view, with the oldest at index 0 (top) and the newest last. Enabling requests the message list,
 * and AddWorldMsg receives replies. Type 3 rebuilds the stack one item per frame through
 * AddNewMsg, and type 1 inserts older messages above the top. Dragging far enough past the top
 * edge asks for older messages, starting from the first item's chatIndex. Sent messages appear
 * locally at once before the request is sent. Items are cloned from three templates (official,
 * own, other) and hidden rather than destroyed where possible. itemTemplates records each clone's
 * template so a hidden item is reused only for the same kind of message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using VALBEZA;

public class UiWorldChat : MonoBehaviour {
    private const float BG_HEIGHT = -345f;		//无论加多高的文本，Y坐标只会在这个以上
    /// <summary>
    /// Negative because each item sits below the previous one. Subtracting it adds 20 units of gap
    /// upward.
    /// </summary>
    private const float ITEM_GAP = -20f;
    private const float FIRST_ITEM_Y = 435;
    /// <summary>
    /// Caps both history loading and the number of items kept. Past this, the oldest item is
    /// destroyed.
    /// </summary>
    private const int MAX_ITEM_COUNT = 50;

    public GameObject ObjLoad;
    public UIEventListener[] clickListeners;
    public GameObject ObjWorldChatOther;
    public GameObject ObjWorldChatMe;
    public GameObject ObjWorldChatOffcial;
    public UIInput InputMsg;
    public GameObject ObjBtnSend;
    public UIScrollView sv;
    List<WorldChatItem> chatItemList = new List<WorldChatItem>();
    /// <summary>
    /// Maps each item to the template it was cloned from. AddNewMsg compares these to decide
    /// whether a hidden item can be reused. Entries are removed whenever their item is destroyed.
    /// </summary>
    Dictionary<WorldChatItem, GameObject> itemTemplates = new Dictionary<WorldChatItem, GameObject>();
    void OnEnable() {
        //每次打开，从第一条(0)加载数据
        Main.cmd.friendChat.WorldChat(3, string.Empty, 0);
        //置灰发送按钮
        ObjBtnSend.GetComponent<UISprite>().spriteName = "xiaobuthui";
        ObjBtnSend.GetComponent<BoxCollider>().enabled = false;
    }
    void Start() {
        for (int i = 0; i < clickListeners.Length; i++) {
            Main.monoTool.AddBtnSound(clickListeners[i].gameObject, "Sound/ButtonDown");
            clickListeners[i].onClick = _objClick;
        }
        // These handlers are bound by method name, so renaming _inputValueChange or _sendMsg
        // silently breaks input handling.
        EventDelegate tempOnChange = new EventDelegate(this, "_inputValueChange");
        InputMsg.onChange.Add(tempOnChange);
        EventDelegate tempOnSubmit = new EventDelegate(this, "_sendMsg");
        InputMsg.onSubmit.Add(tempOnSubmit);
        sv.onDragFinished = _dragToLoadItem;
    }
    void _dragToLoadItem() {
        SpringPanel sp = sv.GetComponent<SpringPanel>();
        if (sp == null) {
            //如果为空，则添加改脚本，执行同样的操作让他不显得很突兀
            sp = sv.gameObject.AddComponent<SpringPanel>();
        }
        Vector3 targetPos = sp.target;
        Vector3 locationPos = sv.transform.localPosition;
        // A load is considered only when the spring is still moving, the content has been pulled
        // more than 100 units below its target, and no load is already showing.
        if (sp.enabled && (locationPos.y - targetPos.y < -100f) && !ObjLoad.activeSelf) {
            //小于50条才向前请求数据
            if (chatItemList.Count >= MAX_ITEM_COUNT) {
                return;
            }
            // Past a 20-unit pull, the loader is placed 20 units above the first item and the
            // request is made 2 seconds later. This path reads chatItemList[0], so it assumes at
            // least one item exists.
            if (sv.transform.localPosition.y < (sp.target.y - 20f)) {
                ObjLoad.SetActive(true);
                float loadYPos = chatItemList[0].transform.localPosition.y - ITEM_GAP;
                ObjLoad.transform.localPosition = new Vector3(0, loadYPos, 0);
                Invoke("_loadData", 2);
            }
        }
    }
    void _loadData() {
        // Asks for messages older than the current top item by passing its chatIndex.
        Main.cmd.friendChat.WorldChat(1, string.Empty, chatItemList[0].chatIndex);
    }
    void OnDisable() {
        InputMsg.value = string.Empty;
        Main.cmd.friendChat.WorldChat(2, string.Empty, 0);
    }
    void _inputValueChange() {
        // The send button is enabled only when the input has non-whitespace text.
        if (string.IsNullOrEmpty(InputMsg.value.Trim())) {
            ObjBtnSend.GetComponent<BoxCollider>().enabled = false;
            ObjBtnSend.GetComponent<UISprite>().spriteName = "xiaobuthui";
        } else {
            ObjBtnSend.GetComponent<BoxCollider>().enabled = true;
            ObjBtnSend.GetComponent<UISprite>().spriteName = "xiaobut";
        }
    }
    void _objClick(GameObject obj) {
        if (Input.touchCount < 2) {
            Main.sound.PlayBtnAudio();
            switch (obj.name) {
                case "BtnSend":
                    _sendMsg();
                    break;

            }
        }
    }
    /// <summary>
    /// Public because it is also the input's submit handler.
    /// </summary>
    public void _sendMsg() {
        if (!string.IsNullOrEmpty(InputMsg.value.Trim())) {
            WeChatLink tempChatLink = new WeChatLink();
            // The local copy shows the filtered text from ReplaceWords, while the request passes
            // InputMsg.value as typed.
            tempChatLink.content = Main.config.words.ReplaceWords(InputMsg.value);
            tempChatLink.name = Main.data.character.name;
            tempChatLink.playerId = Main.data.character.ID;
            // The local index is one past the newest item, for example 41 becomes 42. With no
            // items the index keeps the new object's default.
            if (chatItemList.Count != 0) {
                tempChatLink.index = chatItemList[chatItemList.Count - 1].chatIndex + 1;
            }
            tempChatLink.type = 1;
            // headicon must be a numeric string, or int.Parse throws.
            tempChatLink.playerIcon = int.Parse(Main.data.character.headicon);
            tempChatLink.playerPVPPoint = Main.data.character.pvpPoint;
            tempChatLink.playerVipLevel = Main.data.character.viplevel;
            AddNewMsg(tempChatLink);
            Main.cmd.friendChat.WorldChat(0, InputMsg.value, 0);
            InputMsg.value = string.Empty;
        }
    }
    /// <summary>
    /// Returns the chatIndex of the newest visible item, or -1 when none are visible.
    /// </summary>
    int _getLastIndexInfo() {
        for (int i = chatItemList.Count - 1; i >= 0; i--) {
            if (chatItemList[i].gameObject.activeInHierarchy) {
                return chatItemList[i].chatIndex;
            }
        }
        return -1;
    }
    /// <summary>
    /// 加载所有信息
    /// </summary>
    /// <param name="chatInfo"></param>
    public void AddWorldMsg(WeChatLink[] chatInfoList, int infoType) {
        if (infoType == 3) {
            // Items are only rebuilt when the last visible index differs from the last index in the
            // received list, so reopening with no new messages keeps the layout.
            int infoIndex = chatInfoList.Length > 0 ? chatInfoList[chatInfoList.Length - 1].index : -1;
            if (_getLastIndexInfo() != infoIndex) {
                for (int i = 0, iMax = chatItemList.Count; i < iMax; i++) {
                    chatItemList[i].gameObject.SetActive(false);
                }
                StartCoroutine(_addWorldMsg(chatInfoList));
            }
        } else if (infoType == 1) {
            // The loader is hidden even when the panel is inactive. The insert coroutine runs only
            // if the object is active, because coroutines cannot start on an inactive GameObject.
            ObjLoad.SetActive(false);
            if (gameObject.activeSelf) {
                StartCoroutine(_addHisWorldMsg(chatInfoList));
            }
        }
    }
    /// <summary>
    /// 协程，插入旧数据
    /// </summary>
    /// <param name="chatInfo"></param>
    /// <returns></returns>
    IEnumerator _addHisWorldMsg(WeChatLink[] chatInfoList) {
        // The reply is walked from its end, so each message goes directly above the current top
        // item. This assumes chatItemList already has at least one item.
        for (int i = chatInfoList.Length - 1; i >= 0; i--) {
            WorldChatItem chatItem = AddInfoItem(chatInfoList[i].type, chatInfoList[i].playerId);
            chatItem.SetInfo(chatInfoList[i]);
            // The item is parked at y = 2000 for one frame so its background height is up to date
            // before it is placed.
            chatItem.transform.localPosition = new Vector3(0, 2000, 0);
            yield return new WaitForEndOfFrame();
            int bg_height = chatItem.GetBgHeight();
            // The new item is placed its own height plus 20 above the current top. For example, a
            // top at 435 and a height of 60 give 515.
            float itemPos_Y = chatItemList[0].transform.localPosition.y + bg_height - ITEM_GAP;
            chatItem.transform.localPosition = new Vector3(0, itemPos_Y, 0);
            chatItemList.Insert(0, chatItem);
            // Insertion stops once the stack reaches 50, even if some of the reply is not yet
            // shown.
            if (chatItemList.Count >= MAX_ITEM_COUNT) {
                break;
            }
        }
    }
    #region 协程--全部信息
    /// <summary>
    /// 初始化加载
    /// </summary>
    /// <returns></returns>
    IEnumerator _addWorldMsg(WeChatLink[] chatInfoList) {
        for (int i = 0, iMax = chatInfoList.Length; i < iMax; i++) {
            AddNewMsg(chatInfoList[i]);
            // One message is added per frame, so each item's height has settled before the next is
            // laid out below it.
            yield return new WaitForEndOfFrame();
        }
    }
    #endregion
    /// <summary>
    /// 增加新信息
    /// </summary>
    /// <param name="chatInfo"></param>
    public void AddNewMsg(WeChatLink chatInfo) {
        //注意布局问题
        for (int i = 0, iMax = chatItemList.Count; i < iMax; i++) {
            // The first hidden item is reused, or replaced when it was made from another template.
            // Items are placed top-down, each one below the previous item's bottom plus a 20-unit gap.
            if (!chatItemList[i].gameObject.activeInHierarchy) {
                GameObject template;
                if (!itemTemplates.TryGetValue(chatItemList[i], out template) || template != _getTemplate(chatInfo.type, chatInfo.playerId)) {
                    itemTemplates.Remove(chatItemList[i]);
                    NGUITools.Destroy(chatItemList[i].gameObject);
                    chatItemList[i] = AddInfoItem(chatInfo.type, chatInfo.playerId);
                }
                chatItemList[i].SetInfo(chatInfo);
                chatItemList[i].gameObject.SetActive(true);
                if (i == 0) {
                    chatItemList[i].transform.localPosition = new Vector3(0, FIRST_ITEM_Y, 0);
                } else {
                    Vector3 lastItemVector3 = chatItemList[i - 1].transform.localPosition;
                    float temp_bgheight = chatItemList[i - 1].GetBgHeight();
                    // Same rule as the append path below: previous y, minus the previous height,
                    // minus 20.
                    chatItemList[i].transform.localPosition = new Vector3(0, lastItemVector3.y - temp_bgheight + ITEM_GAP, 0);
                }
                StartCoroutine(_setScrollBar(chatItemList[i]));
                return;
            }
        }
        //否则表示没有冗余子项
        WorldChatItem chatItem = AddInfoItem(chatInfo.type, chatInfo.playerId);
        chatItem.SetInfo(chatInfo);
        float newItemPos_Y;
        if (chatItemList.Count == 0) {
            newItemPos_Y = FIRST_ITEM_Y;
        } else {
            float last_bgheight;
            WorldChatItem lastItem = chatItemList[chatItemList.Count - 1];
            last_bgheight = lastItem.GetBgHeight();
            newItemPos_Y = lastItem.transform.localPosition.y - last_bgheight + ITEM_GAP;
        }
        chatItem.transform.localPosition = new Vector3(0, newItemPos_Y, 0);
        chatItemList.Add(chatItem.GetComponent<WorldChatItem>());
        // Over the cap, the top item is destroyed and every remaining item moves up by its height
        // plus 20. A removed height of 80 shifts each item up by 100.
        if (chatItemList.Count > MAX_ITEM_COUNT) {
            float removeItemHeight = chatItemList[0].GetBgHeight();
            itemTemplates.Remove(chatItemList[0]);
            NGUITools.Destroy(chatItemList[0].gameObject);
            chatItemList.RemoveAt(0);
            for (int i = 0, iMax = chatItemList.Count; i < iMax; i++) {
                float tempPos = chatItemList[i].transform.localPosition.y;
                tempPos += removeItemHeight + Mathf.Abs(ITEM_GAP);
                chatItemList[i].transform.localPosition = new Vector3(0, tempPos, 0);
            }
        }
        // The scroll bar update is always for the newest item.
        StartCoroutine(_setScrollBar(chatItemList[chatItemList.Count - 1]));
    }
    /// <summary>
    /// 增加一个新条目
    /// </summary>
    /// <returns></returns>
    WorldChatItem AddInfoItem(int itemType, int playerId) {
        // The clone is parented next to its template, and the pair is recorded for the reuse check
        // in AddNewMsg.
        GameObject template = _getTemplate(itemType, playerId);
        GameObject tempItemObj = NGUITools.AddChild(template.transform.parent.gameObject, template);
        WorldChatItem chatItem = tempItemObj.GetComponent<WorldChatItem>();
        itemTemplates[chatItem] = template;
        tempItemObj.SetActive(true);
        return chatItem;
    }
    /// <summary>
    /// Type 0 always uses the official template, whatever the player id. Otherwise, the template
    /// depends on whether the id is the local player's.
    /// </summary>
    GameObject _getTemplate(int itemType, int playerId) {
        if (itemType == 0) {
            return ObjWorldChatOffcial;
        }
        if (playerId == Main.data.character.ID) {
            return ObjWorldChatMe;
        }
        return ObjWorldChatOther;
    }
    /// <summary>
    /// After 0.1 s, the bar is set to 1 when the item's bottom edge (y minus height) is below -345,
    /// otherwise to 0. For example, y = -300 with height 80 gives -380, so the bar is set to 1.
    /// </summary>
    IEnumerator _setScrollBar(WorldChatItem chatItem) {
        yield return new WaitForSeconds(0.1f);
        UIScrollBar sb = chatItem.transform.parent.GetComponent<UIScrollBar>();
        float tempHeight = chatItem.transform.localPosition.y - chatItem.GetBgHeight();
        if (tempHeight < BG_HEIGHT) {
            sb.value = 1;
        } else {
            sb.value = 0;
        }
    }
}
