/*
 * Runs the monthly sign-in panel. The first Start or AutoSign calls _setSignBaseInfo, which reads
 * the current month and sign count, clones one UiSignItem per configured day, and lays them out in
 * a four-column grid. A signed day calls ShowGetedItem, which shows the reward popup and refreshes
 * the count label. OnEnable shows the gold flag only for VIP characters who have not taken the
 * daily bonus. AutoSign opens the panel and signs after one second.
 */
using UnityEngine;
using System.Collections.Generic;

public class UiSignInfo : BaseUiPanel
{
    public UILabel LabSignWord;
    public GameObject ObjGetItem;
    public UISprite SprGetItem;
    public UILabel LabGetItemCount;

    /// <summary>
    /// Cached from Main.data.sign; signCount is reread after each signing.
    /// </summary>
    int signMonth;
    int signCount;
    /// <summary>
    /// Stays null until the grid is built; Start and AutoSign use it as a built flag, so the grid
    /// is created only once.
    /// </summary>
    private List<UiSignItem> signItemList;

    public UiSignItem signItem;
    public GameObject objShowSignBtn;

    public UILabel LabSignMonth;
    public UILabel LabSignCount;

    void OnEnable()
    {
        base.OnEnable();

        DataCharacter dataCharacter = Main.data.character;
        if (dataCharacter.vipReamainday > 0)
        {
            ShowGetGoldFlag(!dataCharacter.isGetDailyBonus);
        }
        else
        {
            ShowGetGoldFlag(false);
        }
    }

    public void ShowGetedItem(string sprName, int getCount, string signWord)
    {
        LabSignWord.text = signWord;
        SprGetItem.spriteName = sprName;
        SprGetItem.MakePixelPerfect();
        LabGetItemCount.text = getCount.ToString();
        ObjGetItem.SetActive(true);

        signCount = Main.data.sign.GetCurSignCount();
        SetSignCount();
    }

    public void ShowGetGoldFlag(bool isShow)
    {
        objShowSignBtn.SetActive(isShow);
    }

    void Start()
    {
        base.Start();

        if (signItemList == null)
        {
            _setSignBaseInfo();
        }
    }

    private void _setSignBaseInfo()
    {
        signItemList = new List<UiSignItem>();

        signMonth = Main.data.sign.GetCurSignMonth();
        signCount = Main.data.sign.GetCurSignCount();

        string tempStr = Main.config.language.GetInfoByIndex(39087);
        LabSignMonth.text = string.Format(tempStr, signMonth);

        //计算月签到数
        SetSignCount();

        List<DefSign.SignData> signList = Main.config.sign.GetSignDataByMonth(signMonth);
        GameObject go;
        for (int i = 0, len = signList.Count; i < len; i++)
        {
            // Clones are added under the template's parent, and the template object itself is left
            // as it is.
            go = NGUITools.AddChild(signItem.transform.parent.gameObject, signItem.gameObject);
            go.SetActive(true);
            
            UiSignItem uiSignItem = go.GetComponent<UiSignItem>();
            // Days are numbered from 1 so each cell can compare its index with signCount.
            uiSignItem.SetInfo(signList[i], i + 1, signCount);
            signItemList.Add(uiSignItem);
            // Four columns 130 apart and rows 150 apart: i = 0 sits at (-195, 250), and i = 5,
            // column 1 in row 1, sits at (-65, 100).
            go.transform.localPosition = new Vector3(-195 + i % 4 * 130, 250 - i / 4 * 150, 0);
        }
    }

    public void AutoSign()
    {
        gameObject.SetActive(true);

        if (signItemList == null)
        {
            _setSignBaseInfo();
        }

        // The one-second delay lets the panel appear before the sign-in happens.
        Invoke("_sign", 1);
    }

    void _sign()
    {
        for (int i = 0, len = signItemList.Count; i < len; i++)
        {
            // Only a cell whose clickToSign flag is set reacts, and SetInfo sets it on at most one
            // cell, so at most one day is signed.
            signItemList[i].ClickToSign(null);
        }
        signCount = Main.data.sign.GetCurSignCount();
        SetSignCount();
    }

    /// <summary>
    /// 计算月签到数
    /// </summary>
    public void SetSignCount()
    {
        string tempStr = Main.config.language.GetInfoByIndex(39088);
        LabSignCount.text = string.Format(tempStr, (signCount));
    }

    public override void ClickEvent(GameObject obj)
    {
        if (Input.touchCount < 2)
        {
            playBtnSound();
            switch (obj.name)
            {
                case "BtnClose":
                    gameObject.SetActive(false);
                    break;

                case "BtnOpenVipInfo":
                    Main.scene.ui.pageShop.uiCharge.VipInfo.gameObject.SetActive(true);
                    gameObject.SetActive(false);
                    break;

                case "BtnHideGetItemPanel":
                    ObjGetItem.SetActive(false);
                    break;

                default:
                    break;
            }
        }
    }
}
