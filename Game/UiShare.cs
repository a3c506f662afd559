/*
 * Drives the invite-and-share panel: reward rows per invite milestone, a list of rule text rows,
 * the player's invite code, and sharing buttons. Each time the panel is enabled, it replays its
 * scale tween and puts up a mask behind itself. Closing hides the mask and rewinds the tween so
 * the next open animates again. Start builds the reward and rule rows once and sends two
 * invite-code requests. The server's replies are expected to come back through SetInviteKey and
 * RefreshRewardItem, which fill in the code labels and the state of each reward row.
 */
using UnityEngine;
using VALBEZA;
using System.Collections.Generic;

public class UiShare : MonoBehaviour {
    /// <summary>
    /// Layout offsets in local units. Rule rows start at -120 and step -90; reward rows start at 38
    /// and step -100.
    /// </summary>
    private const float FIRST_ROLE_ITEM_HEIGHT = -120;
    private const float ROLE_ITEM_HEIGHT = -90;
    private const float ITEM_HEIGHT = -100;
    private const float FIRST_ITEM_HEIGHT = 38;
    
    public UITexture TexIcon;
    public UIInviteInfo inviteInfo;
    public UISprite SprShareFriend;
    public UISprite SprShareCircle;
    public UILabel LabRuleStr;
    public GameObject ObjRuleItem;
    public GameObject ObjShowRole;
    public GameObject ObjCopy;
    public UILabel labObjCopy;
    public GameObject ObjSharePanel;
    public UILabel LabInviteCode;
    public UIEventListener[] objClickListeners;
    public TweenScale tweenScale;
    public GameObject ObjInviteItem;
    UiMask uiMask;
    /// <summary>
    /// Filled once in _createRewardItem and then only re-marked by RefreshRewardItem, never
    /// rebuilt.
    /// </summary>
    List<UIInviteItem> inviteItemList;
    void OnEnable() {
        tweenScale.enabled = true;
        // A new mask is created on every enable. The BtnClose case hides the one from the latest
        // enable.
        uiMask = Main.tips.CreateMask(transform.parent.gameObject);
        uiMask.ShowMaskPanel(gameObject.GetComponent<UIPanel>());
    }
    void Start() {
        for (int i = 0, iMax = objClickListeners.Length; i < iMax; ++i) {
            Main.monoTool.AddBtnSound(objClickListeners[i].gameObject, "Sound/ButtonDown");
            objClickListeners[i].onClick = _objClick;
        }
        _createRewardItem();
        _createRoleItem();
        Main.cmd.invite.InputInviteCode(string.Empty, 4);
        _setShareInfo();

        //头像
        TexIcon.mainTexture = Main.netResource.GetImageFromAB("people_9");
        TexIcon.MakePixelPerfect();
    }
    /// <summary>
    /// 设置分享界面
    /// </summary>
    void _setShareInfo() {
        ConfigLanguage lang = Main.config.language;
        // The sprite pair depends on the language setting: one pair for CHINESE, the other for
        // every other language.
        SprShareFriend.spriteName = MonoTool.languageType == MonoTool.langType.CHINESE ? "weixingfenxiang" : "facehaoyou";
        SprShareFriend.MakePixelPerfect();
        SprShareCircle.spriteName = MonoTool.languageType == MonoTool.langType.CHINESE ? "pengyouquan" : "facebook";
        SprShareCircle.MakePixelPerfect();
    }
    void _objClick(GameObject obj) {
        if (Input.touchCount < 2) {
            Main.sound.PlayBtnAudio();
            switch (obj.name) {
                case "BtnClose":
                    uiMask.HideMaskPanel();
                    // The scale is put back to 0.9 and the tween rewound so the intro animation
                    // plays again when the panel is re-enabled.
                    tweenScale.transform.localScale = Vector3.one * 0.9f;
                    tweenScale.ResetToBeginning();
                    gameObject.SetActive(false);
                    break;
                case "BtnCancelShare":
                    ObjSharePanel.SetActive(false);
                    break;
                case "BtnCopy":
                    ObjCopy.SetActive(true);
                    break;
                case "BtnShowRole":
                    ObjShowRole.SetActive(true);
                    break;
                case "BtnCloseRule":
                    ObjShowRole.SetActive(false);
                    break;
                case "BtnInputCode":
                    inviteInfo.ShowInputInviteCode();
                    break;
                case "BtnShare":
                    ObjSharePanel.SetActive(true);
                    break;
                case "BtnFriend":
                    _shareInfo(true);
                    break;
                case "BtnFriendCircle":
                    _shareInfo(false);
                    break;
                case "BtnCloseObjCopy":
                    ObjCopy.SetActive(false);
                    break;
            }
        }
    }
    /// <summary>
    /// 分享华人服游戏
    /// </summary>
    void _shareInfo(bool isShareFriend) {
        ConfigLanguage lang = Main.config.language;
        if (isShareFriend) {
            if (MonoTool.languageType != MonoTool.langType.CHINESE_TRADITIONAL) {
                Main.monoTool.WXShare(lang.GetInfoByIndex(30154), lang.GetInfoByIndex(30139), lang.GetInfoByIndex(10), false);
            }
        } else {
            string desStr = lang.GetInfoByIndex(30139);
            string titleStr = lang.GetInfoByIndex(30154);
            if (MonoTool.languageType != MonoTool.langType.CHINESE_TRADITIONAL) {
                Main.monoTool.WXShare(titleStr, desStr, lang.GetInfoByIndex(10), true);
            }
        }
    }
    /// <summary>
    /// One row is cloned per invite config entry at y = i * -100 + 38, so the third row (i = 2)
    /// lands at -162. Each row keeps its script so its status can be changed later.
    /// </summary>
    void _createRewardItem() {
        inviteItemList = new List<UIInviteItem>();
        List<DefInvite.InviteData> inviteDataList = Main.config.invite.GetInviteData();
        for (int i = 0, iMax = inviteDataList.Count; i < iMax; i++) {
            GameObject tempItemObj = NGUITools.AddChild(ObjInviteItem.transform.parent.gameObject, ObjInviteItem);
            tempItemObj.transform.localPosition = new Vector3(0, i * ITEM_HEIGHT + FIRST_ITEM_HEIGHT, 0);
            UIInviteItem tempItemScript = tempItemObj.GetComponent<UIInviteItem>();
            tempItemScript.SetInfo(inviteDataList[i]);
            inviteItemList.Add(tempItemScript);
            tempItemObj.SetActive(true);
        }
        Main.cmd.invite.InputInviteCode(string.Empty, 3);
    }
    /// <summary>
    /// 刷新getList和waitList
    /// </summary>
    public void RefreshRewardItem(List<string> getList, List<string> waitGetList) {
        // If the rows have not been built yet, the call does nothing.
        if (inviteItemList != null) {
            List<int> getInvitedList = new List<int>();
            List<int> getRewardList = new List<int>();
            for (int i = 0, iMax = getList.Count; i < iMax; ++i) {
                // Entries that are not integers are skipped, so they cannot make int.Parse throw.
                if (SystemTools.IsInteger(getList[i])) {
                    getInvitedList.Add(int.Parse(getList[i]));
                }
            }
            for (int j = 0, jMax = waitGetList.Count; j < jMax; ++j) {
                if (SystemTools.IsInteger(waitGetList[j])) {
                    getRewardList.Add(int.Parse(waitGetList[j]));
                }
            }
            // Status 0 wins when an id appears in both lists, because getList is checked first.
            // Ids in neither list get status 2.
            for (int i = 0, iMax = inviteItemList.Count; i < iMax; i++) {
                if (getInvitedList.Contains(inviteItemList[i].id)) {
                    inviteItemList[i].SetStatus(0);
                } else if (getRewardList.Contains(inviteItemList[i].id)) {
                    inviteItemList[i].SetStatus(1);
                } else {
                    inviteItemList[i].SetStatus(2);
                }
            }
        }
    }
    /// <summary>
    /// 设置邀请码
    /// </summary>
    /// <param name="keyStr"></param>
    public void SetInviteKey(string keyStr) {
        // The code is written to both the panel label and the copy popup's label.
        LabInviteCode.text = keyStr;
        labObjCopy.text = keyStr;
    }
    #region 生成规则列表
    void _createRoleItem() {
        List<string> ruleList = Main.config.global.ruleDesList;
        // LabRuleStr is written before each clone is made. Rows step down by 90 from -120, so row
        // 1 sits at -210.
        for (int i = 0, iMax = ruleList.Count; i < iMax; i++) {
            LabRuleStr.text = string.Format("[b]{0}[-]", ruleList[i]);
            GameObject roleItemObj = NGUITools.AddChild(ObjRuleItem.transform.parent.gameObject, ObjRuleItem);
            roleItemObj.SetActive(true);
            roleItemObj.transform.localPosition = new Vector3(0, i * ROLE_ITEM_HEIGHT + FIRST_ROLE_ITEM_HEIGHT, 0);
        }
    }
    #endregion
}
