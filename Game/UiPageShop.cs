/*
 * Runs the shop page: it wires the box buttons, opens the item and reward windows, and moves the
 * page's scroll view to fixed offsets. It also lays out the shop sections depending on whether the
 * special lottery block is open. The item and reward windows are created lazily under the UI root
 * and kept in fields. `shopItems` and `itemPosition` are indexed together, so each item's resting
 * position is the entry at its own index. Whether `ObjLotteryAndMark` is active decides which
 * scroll offset each Show method springs to.
 */
using Boomlagoon.JSON;
using VALBEZA;
using UnityEngine;

public class UiPageShop : UiPageBase
{
    public GameObject ObjUnLockPvp;
    private UiOpenShopBox openShopBox;
    private UiOpenShopItem openShopItem;
    public GameObject[] objEffectArray;
    public GameObject[] shopItems;

    public UiSpecialLottery specialLottery;
    public UiBlackMark blackMark;
    public UiCardGroupInfo cardGroupInfo;
    public UiCharge uiCharge;

    private const float specialLotteryHeight = 530f;
    public GameObject[] Boxes;
    public UiOpenShopBox OpenShopBox
    {
        get
        {
            // The prefab is instantiated under the UI root on first read only; later reads return
            // the same instance until the setter clears the field.
            if (openShopBox == null)
            {
                var Box = Main.netResource.GetPrefab("OpenShopBox");
                openShopBox = NGUITools.AddChild(Main.scene.ui.uiRoot.gameObject, Box).GetComponent<UiOpenShopBox>();
                openShopBox.gameObject.SetActive(true);
            }

            return openShopBox;
        }
        set
        {
            // Assigning null destroys the current window's GameObject before clearing the field,
            // so the next read builds a fresh one; UiShopLottery closes the reward window this
            // way.
            if (value == null)
                if (openShopBox != null)
                    NGUITools.Destroy(openShopBox.gameObject);
            openShopBox = value;
        }
    }

    public UiOpenShopItem OpenShopItem
    {
        get
        {
            // Unlike OpenShopBox, the new instance is not activated here and the setter never
            // destroys it; ShowBox only hides it.
            if (openShopItem == null)
            {
                var Box = Main.netResource.GetPrefab("OpenShopItem");
                openShopItem = NGUITools.AddChild(Main.scene.ui.uiRoot.gameObject, Box).GetComponent<UiOpenShopItem>();
            }

            return openShopItem;
        }
        set { openShopItem = value; }
    }

    public void ShowUnlockPvp()
    {
        // Invoke looks the method up by its name string, so renaming `_waitTimeShowUnlockPvp`
        // breaks the 0.5 s delayed call without a compile error.
        Invoke("_waitTimeShowUnlockPvp", 0.5f);
    }

    private void _waitTimeShowUnlockPvp()
    {
        Main.cmd.lottery.GetLottery(9);
        ObjUnLockPvp.SetActive(true);
    }

    // 设置箱子上特殊光效的状态
    public void SetEffectStatus(bool enableStatus)
    {
        var iCount = objEffectArray.Length;
        for (var i = 0; i < iCount; i++)
            objEffectArray[i].SetActive(enableStatus);
    }

    protected override void Awake()
    {
        base.Awake();
        // Charge prices from the shop config are handed to monoTool in Awake, before Start wires
        // any buttons.
        _setChargeInfo();
    }

    protected override void Start()
    {
        base.Start();

        foreach (var go in Boxes)
        {
            // Every entry in Boxes needs a UiShopBox component, because both GetBox and
            // UpdateShopBoxItem fetch it without a null check.
            UIEventListener.Get(go).onClick = GetBox;
            Main.monoTool.AddBtnSound(go, "Sound/ButtonDown");
        }
    }

    private void _setChargeInfo()
    {
        var chargeStr = Main.config.shop.GetChargeDataStr();
        Main.monoTool.SetShopItemPrice(chargeStr);
    }

    public void SetChargePos()
    {
        var height = cardGroupInfo.GetItemsHeight();
        var pos = cardGroupInfo.transform.localPosition;

        // Places the charge block directly under the card group. For example, a group at y = -1200
        // with 300 of item height puts the charge block at y = -1500, with x reset to 0.
        uiCharge.transform.localPosition = new Vector3(0, pos.y - height);
    }

    private void GetBox(GameObject go)
    {
        // Taps made while two or more touches are down are ignored, so multi-finger gestures do
        // not open a box.
        if (Input.touchCount < 2)
        {
            Main.sound.PlayBtnAudio();
            // The guide is advanced with the clicked object's name before the item window is
            // filled with that box's id.
            Main.guide.Next(go.name, true);
            OpenShopItem.SetInfo(go.GetComponent<UiShopBox>().boxId);
        }
    }

    public void ShowBox(sbyte type, Reward reward)
    {
        // Hides the item window; reading OpenShopBox then creates the reward window if none
        // exists.
        OpenShopItem.gameObject.SetActive(false);
        OpenShopBox.SetInfo(type, reward);
    }

    public void UpdateShopBoxItem()
    {
        for (var i = 0; i < Boxes.Length; i++)
        {
            Boxes[i].GetComponent<UiShopBox>().SetInfo();
        }
    }

    /// <summary>
    /// These are the resting local positions of `shopItems` while the special lottery is open. Both
    /// loops index this array with `shopItems` indices, so it must have at least as many entries as
    /// `shopItems`.
    /// </summary>
    private readonly Vector3[] itemPosition = {
        Vector3.zero, new Vector3(0, -480, 0), new Vector3(0, -950, 0),
        new Vector3(0, -1080, 0)
    };

    /// <summary>
    /// The shown code only initialises this to true, so ShowMeTheMoney and ShowChargeInfo always
    /// act.
    /// </summary>
    private bool isShowChargeInfo = true;
    public void ShowMeTheMoney()
    {
        if (isShowChargeInfo)
        {
            Main.scene.ui.MoveToPage(1);
            // Each Show method springs the first child to a fixed y offset. A larger offset is
            // chosen when the lottery and mark block is visible above, for example 1550 instead of
            // 1040.
            if (ObjLotteryAndMark.activeInHierarchy)
                SpringPanel.Begin(transform.GetChild(0).gameObject, new Vector3(0f, 1550f, 0f), 8f);
            else
                SpringPanel.Begin(transform.GetChild(0).gameObject, new Vector3(0f, 1040f, 0f), 8f);
        }
    }

    public void ShowMeTheLottery(bool isSkill)
    {
        Main.scene.ui.MoveToPage(1);
        if (isSkill == true)
        {
            if (ObjLotteryAndMark.activeInHierarchy)
                SpringPanel.Begin(transform.GetChild(0).gameObject, new Vector3(0f, 560f, 0f), 8f);
            else
                SpringPanel.Begin(transform.GetChild(0).gameObject, Vector3.zero, 8f);
        }
        else
        {
            if (ObjLotteryAndMark.activeInHierarchy == true)
                SpringPanel.Begin(transform.GetChild(0).gameObject, new Vector3(0f, 1060f, 0f), 8f);
            else
                SpringPanel.Begin(transform.GetChild(0).gameObject, new Vector3(0f, 505f, 0f), 8f);
        }
    }

    public void ShowMeTheSoul()
    {
        Main.scene.ui.MoveToPage(1);

        // Snaps straight to the bottom of the scroll view instead of springing to an offset.
        transform.GetChild(0).GetComponent<UIScrollView>().ResetPosition(UIWidget.Pivot.Bottom);
    }

    public void UnlockSpecialLottery()
    {
        // Springs the main UI view to x = 1536 and returns the shop scroll to its origin before
        // the items animate.
        SpringPanel.Begin(Main.scene.ui.View, new Vector3(1536f, 0f, 0f), 8f);
        SpringPanel.Begin(transform.GetChild(0).gameObject, Vector3.zero, 8f);

        _unlockSpecialLottery();
    }

    public void ResetScrollView()
    {
        transform.GetChild(0).GetComponent<UIScrollView>().ResetPosition();
    }

    private void _unlockSpecialLottery()
    {
        // Starts at 1 because item 0, the revealed section, grows in place instead of sliding; the
        // other items move from their current positions to `itemPosition[i]` over 0.5 s.
        for (var i = 1; i < shopItems.Length; i++)
        {
            var tweenPos0 = shopItems[i].AddComponent<TweenPosition>();
            tweenPos0.from = shopItems[i].transform.localPosition;
            tweenPos0.to = itemPosition[i];
            tweenPos0.duration = 0.5f;
            tweenPos0.enabled = true;
        }

        // The item is flattened to zero height so the scale tween grows it vertically from
        // nothing.
        shopItems[0].transform.localScale = new Vector3(1f, 0f, 1f);
        var tweenScale0 = shopItems[0].AddComponent<TweenScale>();
        tweenScale0.from = shopItems[0].transform.localScale;
        tweenScale0.to = Vector3.one;
        tweenScale0.duration = 0.5f;
        tweenScale0.enabled = true;
        shopItems[0].SetActive(true);

        // The special lottery's item effect plays only once the grow tween has finished.
        tweenScale0.SetOnFinished(_showItemEffect);
    }

    private void _showItemEffect()
    {
        specialLottery.ShowItemEffect();
    }

    public GameObject ObjLotteryAndMark;

    public void OpenSpecialLottery(bool isOpen)
    {
        // When closing, item 0 is left where it is and every other item sits 530 higher; for
        // example, item 1 moves from y = -480 to y = 50.
        var startIndex = isOpen ? 0 : 1;
        ObjLotteryAndMark.SetActive(isOpen);

        for (var i = startIndex; i < shopItems.Length; i++)
        {
            if (isOpen)
            {
                shopItems[i].transform.localPosition = itemPosition[i];
            }
            else
            {
                var pos = itemPosition[i];
                shopItems[i].transform.localPosition = new Vector3(0, pos.y + specialLotteryHeight);
            }
        }

        // The card group is refreshed first because SetChargePos positions the charge block from
        // the group's height.
        cardGroupInfo.SetInfo();
        SetChargePos();
    }

    public void ShowChargeInfo()
    {
        uiCharge.gameObject.SetActive(isShowChargeInfo);
    }
}
