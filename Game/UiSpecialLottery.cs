/*
 * Drives the special lottery panel: it requests lottery info on start, and SetBaseInfo fills the
 * count, price, drop items and refresh countdown from the server reply. The countdown ticks
 * through Invoke once per second and requests the info again once it runs out. IsFree switches the
 * buy button between a key icon and a price label. The buy, tips and black-market buttons hand off
 * to the shop page.
 */
using UnityEngine;

public class UiSpecialLottery : MonoBehaviour {

    public TweenScale tweenScale;
    public UILabel labBornName;
    public UILabel labPrice;
    public GameObject ObjKey;
    public UILabel labLotCount;
    public UIEventListener[] listeners;

    public UILabel labRefreshTime;

    public GameObject objShowInfo;

    public UiSpecialLotteryItem[] mainItem;
    public UiSpecialLotteryItem[] secondItem;

    int remainTime = 0;
    int price = 0;

    UiMask uiMask;
    bool isFree = false;
    string refresh_day = null;
    string refresh_hour = null;

    /// <summary>
    /// Setting it also restyles the button: free shows ObjKey and the green sprite, otherwise the
    /// price label and the normal sprite.
    /// </summary>
    public bool IsFree {
        get {
            return isFree;
        }
        set {
            isFree = value;
            ObjKey.SetActive(isFree);
            labPrice.gameObject.SetActive(!isFree);
            UISprite temp = ObjKey.transform.parent.GetComponent<UISprite>();
            temp.spriteName = isFree ? "xiaobutlvse" : "xiaobut";
        }
    }

    #region unity callback method

    void Start() {
        for (int i = 0; i < listeners.Length; i++) {
            listeners[i].onClick = _objClick;
            BaseUiPanel.SetBtnBaseInfo(listeners[i].gameObject, true);
        }

        Main.cmd.lottery.GetSpecialLotteryInfo();
    }

    void _objClick(GameObject obj) {
        UiPageShop shop = Main.scene.ui.pageShop;
        if (Input.touchCount < 2) {
            Main.sound.PlayBtnAudio();
            switch (obj.name) {
                case "BtnShowTips":
                    _showTips();
                    break;

                case "BtnCloseShowInfo":
                    // Closes the view opened by _showTips and hides the mask it created, so
                    // _showTips must have run first for uiMask to be set.
                    tweenScale.ResetToBeginning();
                    uiMask.HideMaskPanel();
                    objShowInfo.SetActive(false);
                    break;

                case "BtnLottery":
                    // 购买鸡蛋
                    shop.OpenShopItem.SetSpecialLottery(price, IsFree);
                    break;

                case "BtnGoBlackMark":
                    shop.blackMark.gameObject.SetActive(true);
                    this.gameObject.SetActive(false);
                    break;

                default:
                    break;
            }
        }
    }

    void _showTips() {
        tweenScale.enabled = true;
        objShowInfo.SetActive(true);
        objShowInfo.GetComponentInChildren<TweenScale>().enabled = true;

        // debug 添加mask变量获得放置mask的panel
        uiMask = Main.tips.CreateMask(this.transform.parent.gameObject);
        uiMask.ShowMaskPanel(objShowInfo.GetComponentInParent<UIPanel>());
    }

    #endregion

    public string[] GetLotInfo() {
        // Returns the count, born name and price text, in that order.
        return new string[3] { labLotCount.text, labBornName.text, labPrice.text };
    }

    public void SetBaseInfo(ProtocolClient.SC_RollSoulBox buff) {
        // Shown count is soulCount divided by 4, rounded up: 10 gives 2.5, shown as 3.
        labLotCount.text = Mathf.CeilToInt(buff.soulBoxInfo.soulCount * 1.0f / 4.0f).ToString();
        price = buff.soulBoxInfo.soulPrice;
        labPrice.text = price.ToString();

        string bornName = string.Empty;
        // Drops and countdown are reset only when the reply carries no reward; the name label
        // takes the value returned by the last main item.
        if (buff.reward == null) {
            this.remainTime = (int)buff.remainTime;
            string[] main = buff.soulBoxInfo.mainDrop.Split(',');
            for (int i = 0; i < mainItem.Length; i++) {
                // Main drop entries are parsed as floats and truncated, secondary ones as ints.
                bornName = mainItem[i].SetBaseInfo((int)float.Parse(main[i]));
            }

            string[] sub = buff.soulBoxInfo.secDrop.Split(',');
            for (int i = 0; i < secondItem.Length; i++) {
                secondItem[i].SetBaseInfo(int.Parse(sub[i]));
            }
            labBornName.text = bornName.ToString();
        }

        // Localized formats are fetched once and reused by _countDown.
        if (string.IsNullOrEmpty(refresh_day)) {
            refresh_day = Main.config.language.GetInfoByIndex(30099);
            refresh_hour = Main.config.language.GetInfoByIndex(30100);
        }

        // Cancelling a pending tick first keeps a single countdown chain when new info arrives.
        if (IsInvoking("_countDown")) {
            CancelInvoke("_countDown");
        }

        _countDown();

        SetIsFree();
    }

    /// <summary>
    /// Displays remainTime, then decrements it.
    /// </summary>
    void _countDown() {
        if (remainTime > 0) {
            Invoke("_countDown", 1.0f);
        }
        else {
            Main.cmd.lottery.GetSpecialLotteryInfo();
        }

        // Above 24 hours it shows hours / 24 + 1 days, e.g. 90000 s is 25 h, giving 2; otherwise
        // the first two values of SystemTools.GetTimeArray fill the hour format.
        if (remainTime > 24 * 60 * 60) {
            int h = remainTime / 3600;
            int d = h / 24 + 1;
            labRefreshTime.text = string.Format(refresh_day, d);
        }
        else {
            int[] array = SystemTools.GetTimeArray(remainTime);
            labRefreshTime.text = string.Format(refresh_hour, array[0], array[1]);
        }
        remainTime--;
    }

    public void CheckUnlockSpecialLottery() {
        // Counts skills plus equipment; the popup appears only when not yet unlocked, the count
        // reaches unlockNeedNum and the time flag is set, and isUnLockSpecialLottery then keeps it
        // from repeating.
        int temp = Main.data.skillData.GetSkillCount() + Main.data.equipData.GetEquipDataList().Count;
        // 解锁条件
        ConfigGlobal globalConfig = Main.config.global;
        if (!globalConfig.isUnLockSpecialLottery && temp >= globalConfig.unlockNeedNum && globalConfig.isTimeUnlockLottery) {
            GameObject objTips = Main.netResource.GetPrefab("UiOpenSpecialLottery");
            objTips = NGUITools.AddChild(Main.scene.ui.uiRoot.gameObject, objTips);
            objTips.SetActive(true);
            globalConfig.isUnLockSpecialLottery = true;
        }
    }

    public void ShowItemEffect() {
        for (int i = 0; i < mainItem.Length; i++) {
            mainItem[i].ShowItemEffect();
        }
        for (int i = 0; i < secondItem.Length; i++) {
            secondItem[i].ShowItemEffect();
        }
    }

    public void SetIsFree() {
        // Goes through the IsFree setter so the button restyles with the bag's free state.
        IsFree = Main.data.bag.IsFreeSpecialLottery();
    }
}
