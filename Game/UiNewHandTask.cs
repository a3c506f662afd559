/*
 * Drives a newcomer sign-in panel: a row of day items, each offering a sign reward and a mission
 * reward for a 1-based day index held in m_CurDayIndex. Enabling the panel selects the day that
 * GetNotFinishMission returns. Every selection change goes through _showInfoByIndex: an item
 * click, a left or right arrow, or a claim. That method builds the day items on first use,
 * refreshes the sign and mission details, updates the arrows and enlarges the selected item.
 * Reward visuals come from the new-hand task config and state markers from Main.data.newHandSign.
 * A claim sends a command, updates the local record and redraws.
 */
using UnityEngine;
using System.Collections.Generic;

public class UiNewHandTask : BaseUiPanel {

    /// <summary>
    /// Per-day handles to a cloned item's widgets plus the task id it shows; as a struct it is
    /// copied out of signDayInfoList, so any change must be written back into the list.
    /// </summary>
    private struct SignDayInfo {
        public int SignDayIndex;
        public bool IsTaskOver;

        public UILabel LabSignDay;
        public UISprite SprFrame;
        public UISprite SprIcon;
        public UISprite SprIsSign;
        public UISprite SprFlag;
        public UISprite SprIsSoul;
        public GameObject ObjScale;
    }

    /// <summary>
    /// Built once by _setSignDayItem; entry i holds day i + 1.
    /// </summary>
    List<SignDayInfo> signDayInfoList = null;

    public GameObject ObjDayItem;

    public GameObject BtnLeft;
    public GameObject BtnRight;

    public UILabel LabSignItemName;
    public UISprite SprSignItem;
    public UISprite SprSignSoulFrame;
    public UILabel LabSignCount;

    public UILabel LabTaskCount;
    public UILabel LabTaskName;
    public UISprite SprTaskItem;
    public UILabel LabTaskInfo;
    public UILabel LabTaskProcess;
    public UISprite SprTaskSoulFrame;

    public GameObject BtnSignGet;

    /// <summary>
    /// 1-based day index; it matches the cloned item names and the ids passed to
    /// GetNewHandTaskById.
    /// </summary>
    int m_CurDayIndex = 0;

    #region unity callback method

    void OnEnable() {
        base.OnEnable();

        VALBEZA.FreshMissionReward reward = Main.data.newHandSign.GetNotFinishMission();
        // Without an unfinished mission nothing is redrawn and the previous selection stays.
        if (reward != null) {
            m_CurDayIndex = reward.index;
            _showInfoByIndex();
        }
    }

    /// <summary>
    /// Clones ObjDayItem once per configured task the first time it runs (list null or empty), then
    /// on every call refreshes each item's label and reward art from config and ends with
    /// _freshSignItem.
    /// </summary>
    void _setSignDayItem() {
        if (signDayInfoList == null || signDayInfoList.Count == 0) {
            signDayInfoList = new List<SignDayInfo>();

            int count = Main.config.newHankTask.GetNewHandTaskCount();
            for (int i = 0; i < count; i++) {
                // Clones are added under the template's parent, so they share its layout space.
                GameObject objChild = NGUITools.AddChild(ObjDayItem.transform.parent.gameObject, ObjDayItem);
                objChild.SetActive(true);
                UIEventListener.Get(objChild).onClick = _signItemClick;
                // Naming the clone "1", "2", ... lets _signItemClick recover the day index with
                // int.Parse.
                objChild.name = (i + 1).ToString();
                // Items sit 70 units apart starting at x = -210, so the fourth item (i = 3) lands
                // at x = 0.
                objChild.transform.localPosition = new Vector3(70 * i - 210, 150, 0);

                SignDayInfo info = new SignDayInfo();
                info.LabSignDay = MonoTool.GetGameObjectByName(objChild, "LabDayInfo").GetComponent<UILabel>();
                info.SprFrame = MonoTool.GetGameObjectByName(objChild, "SprFrame").GetComponent<UISprite>();
                info.SprIcon = MonoTool.GetGameObjectByName(objChild, "SprIcon").GetComponent<UISprite>();
                info.SprIsSign = MonoTool.GetGameObjectByName(objChild, "SprIsSign").GetComponent<UISprite>();
                info.SprFlag = MonoTool.GetGameObjectByName(objChild, "SprFlag").GetComponent<UISprite>();
                info.SprIsSoul = MonoTool.GetGameObjectByName(objChild, "SprIsSoul").GetComponent<UISprite>();
                info.ObjScale = MonoTool.GetGameObjectByName(objChild, "ObjScale");

                signDayInfoList.Add(info);
            }
        }

        ConfigNewHandTask config = Main.config.newHankTask;
        // The language entry is a format string that receives the day's task id.
        string tip = Main.config.language.GetInfoByIndex(39091);
        for (int i = 0; i < signDayInfoList.Count; i++) {
            ConfigNewHandTask.NewHandTask task = config.GetNewHandTaskById(i + 1);
            SignDayInfo dayInfo = signDayInfoList[i];

            dayInfo.SignDayIndex = task.TaskId;
            dayInfo.LabSignDay.text = string.Format(tip, dayInfo.SignDayIndex);

            // GetSoulType returning -1 marks a non-soul reward: its frame comes from the bag and
            // its icon sprite is named by the reward id; otherwise the frame follows the goods
            // quality, the icon uses its resID and the soul marker is shown.
            if (DataBag.GetSoulType(task.SignRewardId) == -1) {
                dayInfo.SprIsSoul.gameObject.SetActive(false);
                dayInfo.SprFrame.spriteName = Main.data.bag.GetGoodsFrame(task.SignRewardId);
                dayInfo.SprIcon.spriteName = task.SignRewardId.ToString();
            }
            else {
                DefGoods.GoodsData goods = Main.config.goods.GetGoodsData(task.SignRewardId);
                dayInfo.SprIsSoul.gameObject.SetActive(true);
                dayInfo.SprFrame.spriteName = DataBag.GetSoulFrameByQuality(goods.quality);
                dayInfo.SprIcon.spriteName = goods.resID.ToString();
            }

            // Storing the edited copy back keeps SignDayIndex available to _freshSignItem.
            signDayInfoList[i] = dayInfo;
            // Rescales the icon to width 50 after its sprite changes.
            MonoTool.SetSprByWidth(50, signDayInfoList[i].SprIcon);
        }

        _freshSignItem();
    }

    /// <summary>
    /// Click handler for day items; the item's name is its 1-based day.
    /// </summary>
    void _signItemClick(GameObject objItem) {
        m_CurDayIndex = int.Parse(objItem.name);
        _showInfoByIndex();
    }

    /// <summary>
    /// Sets each item's two markers from that day's reward record: signtype 2 together with type 2
    /// shows SprIsSign only; otherwise signtype 1 or type 1 shows SprFlag only; anything else hides
    /// both.
    /// </summary>
    void _freshSignItem() {
        for (int i = 0; i < signDayInfoList.Count; i++) {
            VALBEZA.FreshMissionReward reward = Main.data.newHandSign.GetMissionReward(signDayInfoList[i].SignDayIndex);
            if (reward.signtype == 2 && reward.type == 2) {
                SignDayInfo info = signDayInfoList[i];
                info.IsTaskOver = true;
                signDayInfoList[i].SprIsSign.gameObject.SetActive(true);
                signDayInfoList[i].SprFlag.gameObject.SetActive(false);
            }
            else if (reward.signtype == 1 || reward.type == 1) {
                signDayInfoList[i].SprFlag.gameObject.SetActive(true);
                signDayInfoList[i].SprIsSign.gameObject.SetActive(false);
            }
            else {
                signDayInfoList[i].SprFlag.gameObject.SetActive(false);
                signDayInfoList[i].SprIsSign.gameObject.SetActive(false);
            }
        }
    }

    #endregion

    public override void ClickEvent(GameObject obj) {
        // Taps are ignored while two or more touches are down.
        if (Input.touchCount < 2) {
            Main.sound.PlayBtnAudio();
            switch (obj.name) {
                case "BtnClose":
                    this.gameObject.SetActive(false);
                    break;

                case "BtnLeft":
                    // _setBtnDirStatus hides the left arrow on day 1 and the right arrow on the
                    // last day, which keeps these steps inside the day range.
                    m_CurDayIndex--;
                    _showInfoByIndex();
                    break;

                case "BtnRight":
                    m_CurDayIndex++;
                    _showInfoByIndex();
                    break;

                case "BtnSignGet":
                    // The claim is sent and also recorded locally before the redraw, so the reward
                    // popup, _showInfoByIndex and _freshSignItem all read the updated record.
                    Main.cmd.personMission.NewHandSign(1, m_CurDayIndex);
                    Main.data.newHandSign.NewPlayerHandSign(m_CurDayIndex);

                    // 显示物品获得
                    VALBEZA.FreshMissionReward rewardData = Main.data.newHandSign.GetDataByDayIndex(m_CurDayIndex);
                    Main.scene.ui.GetItem.SetInfo(rewardData.signId, rewardData.signCount);

                    _showInfoByIndex();
                    _freshSignItem();

                    // Lets the PVP page refresh its own new-hand mission display after a claim.
                    Main.scene.ui.pagePvp.FreshNewHandMission();

                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Single redraw path for every selection change; _setSignDayItem runs first because it creates
    /// signDayInfoList on first use.
    /// </summary>
    void _showInfoByIndex() {
        _setSignDayItem();
        _showSignDetailInfo();
        _showMissionDetailInfo();
        _setBtnDirStatus();
        for (int i = 0; i < signDayInfoList.Count; i++) {
            // The selected item (i + 1 equal to m_CurDayIndex) grows to 1.15 and every other item
            // resets to 1.
            if (i + 1 == m_CurDayIndex) {
                signDayInfoList[i].ObjScale.transform.localScale = Vector3.one * 1.15f;
            }
            else {
                signDayInfoList[i].ObjScale.transform.localScale = Vector3.one;
            }
        }
    }

    /// <summary>
    /// Fills the sign reward box for the current day from config, then sets the claim button from
    /// the day's signtype.
    /// </summary>
    void _showSignDetailInfo() {
        ConfigNewHandTask.NewHandTask task = Main.config.newHankTask.GetNewHandTaskById(m_CurDayIndex);
        DefGoods.GoodsData goodsData = Main.config.goods.GetGoodsData(task.SignRewardId);
        LabSignCount.text = task.SignRewardCount.ToString();
        LabSignItemName.text = goodsData.name;

        SprSignItem.spriteName = goodsData.resID.ToString();
        SprSignItem.MakePixelPerfect();

        // The soul frame is shown only for soul rewards and takes its sprite from the goods
        // quality.
        bool isSoul = DataBag.GetSoulType(task.SignRewardId) != -1;
        SprSignSoulFrame.gameObject.SetActive(isSoul);
        if (isSoul) {
            SprSignSoulFrame.spriteName = DataBag.GetSoulFrameByQuality(goodsData.quality);
        }

        VALBEZA.FreshMissionReward reward = Main.data.newHandSign.GetMissionReward(m_CurDayIndex);
        // Only signtype 1 gives the active sprite with the collider enabled; 0 shows the same
        // label greyed and unclickable, and any other value shows a different label, also greyed
        // and unclickable.
        if (reward.signtype == 0) {
            BtnSignGet.GetComponent<UISprite>().spriteName = "xiaobuthui";
            BtnSignGet.GetComponentInChildren<UILabel>().text = Main.config.language.GetInfoByIndex(51033);
            BtnSignGet.GetComponent<BoxCollider>().enabled = false;
        }
        else if (reward.signtype == 1) {
            BtnSignGet.GetComponent<UISprite>().spriteName = "xiaobut";
            BtnSignGet.GetComponentInChildren<UILabel>().text = Main.config.language.GetInfoByIndex(51033);
            BtnSignGet.GetComponent<BoxCollider>().enabled = true;
        }
        else {
            BtnSignGet.GetComponent<UISprite>().spriteName = "xiaobuthui";
            BtnSignGet.GetComponentInChildren<UILabel>().text = Main.config.language.GetInfoByIndex(51034);
            BtnSignGet.GetComponent<BoxCollider>().enabled = false;
        }

        // Pressing the reward's parent shows the goods description tip; the handler is reassigned
        // on each redraw, so it captures the current day's goodsData.
        GameObject objTemp = LabSignItemName.transform.parent.gameObject;
        UIEventListener.Get(objTemp).onPress = delegate(GameObject go, bool state) {
            if (state) {
                Main.scene.ui.TouchShowTip.SetInfo(objTemp.transform.GetComponentInParent<UIPanel>(), goodsData.DesInfo);
            }
            else {
                Main.scene.ui.TouchShowTip = null;
            }
        };
    }

    /// <summary>
    /// Fills the mission reward box for the current day and writes the progress text from
    /// reward.type.
    /// </summary>
    void _showMissionDetailInfo() {
        VALBEZA.FreshMissionReward reward = Main.data.newHandSign.GetMissionReward(m_CurDayIndex);
        ConfigNewHandTask.NewHandTask task = Main.config.newHankTask.GetNewHandTaskById(m_CurDayIndex);
        DefGoods.GoodsData goodsData = Main.config.goods.GetGoodsData(task.MissionRewardId);
        LabTaskCount.text = task.MissionRewardAmount.ToString();
        LabTaskName.text = goodsData.name;

        SprTaskItem.spriteName = goodsData.resID.ToString();
        SprTaskItem.MakePixelPerfect();

        bool isSoul = DataBag.GetSoulType(task.MissionRewardId) != -1;
        if (isSoul) {
            SprTaskSoulFrame.spriteName = DataBag.GetSoulFrameByQuality(goodsData.quality);
        }
        SprTaskSoulFrame.gameObject.SetActive(isSoul);

        LabTaskInfo.text = task.des;
        // Types 2 and 0 show fixed language entries; type 1 shows have/need, e.g. havaCount 3 and
        // needCount 5 give "3/5", passed through DataChapter.GetChapterCount when havaCount is a
        // chapter id.
        if (reward.type == 2) {
            LabTaskProcess.text = Main.config.language.GetInfoByIndex(51040);
        }
        else if (reward.type == 1) {
            if (DataChapter.IsChapterId(reward.havaCount)) {
                LabTaskProcess.text = string.Format("{0}/{1}", DataChapter.GetChapterCount(reward.havaCount), DataChapter.GetChapterCount(reward.needCount));
            }
            else {
                LabTaskProcess.text = string.Format("{0}/{1}", reward.havaCount, reward.needCount);
            }
        }
        else if (reward.type == 0) {
            LabTaskProcess.text = Main.config.language.GetInfoByIndex(51041);
        }

        GameObject objTemp = LabTaskName.transform.parent.gameObject;
        UIEventListener.Get(objTemp).onPress = delegate(GameObject go, bool state) {
            if (state) {
                Main.scene.ui.TouchShowTip.SetInfo(objTemp.transform.GetComponentInParent<UIPanel>(), goodsData.DesInfo);
            }
            else {
                Main.scene.ui.TouchShowTip.gameObject.SetActive(false);
            }
        };
    }

    /// <summary>
    /// Day 1 hides the left arrow, day MissionRewardArray.Length hides the right arrow, and any
    /// other day shows both.
    /// </summary>
    void _setBtnDirStatus() {
        if (m_CurDayIndex == 1) {
            BtnLeft.SetActive(false);
            BtnRight.SetActive(true);
        }
        else if (m_CurDayIndex == Main.data.newHandSign.MissionRewardArray.Length) {
            BtnRight.SetActive(false);
            BtnLeft.SetActive(true);
        }
        else {
            BtnRight.SetActive(true);
            BtnLeft.SetActive(true);
        }
    }

}
