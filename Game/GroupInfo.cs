/*
 * Shows one card-group purchase entry. SetInfo fills the name, the store price, a tip text keyed
 * by item id and the pay id, then loads the card image from local storage in a coroutine. A tap on
 * the card image is passed to the inherited objClick.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class GroupInfo : UiSetCharge
{
    /// <summary>
    /// Maps card-group item ids to language table indices for the tip text; an itemId missing from
    /// this map makes the LabTips lookup throw KeyNotFoundException.
    /// </summary>
    private Dictionary<int, int> itemLanguageInfo = new Dictionary<int, int>()
    {
        {14,39124},
        {15,39125},
        {16,39126},
        {17,39127}
    };
    public UILabel LabName;
    public UITexture TexCard;
    public UILabel LabTips;

    private void Start()
    {
        UIEventListener.Get(TexCard.gameObject).onClick = _objClick;
        Main.monoTool.AddBtnSound(TexCard.gameObject, "Sound/ButtonDown");
    }

    private void _objClick(GameObject obj)
    {
        objClick(obj);
    }

    public void SetInfo(DataCardGroup.CardGroupInfo info)
    {
        gameObject.SetActive(true);
        chargeItemId = info.itemId;
        LabName.text = info.itemName;
        // The price text falls back to empty when the price dictionary is null or lacks this pay
        // id.
        if (Main.monoTool.shopItemPriceDic != null && Main.monoTool.shopItemPriceDic.ContainsKey(info.payId))
        {
            labMoney.text = Main.monoTool.shopItemPriceDic[info.payId];
        }
        else
        {
            labMoney.text = string.Empty;
        }
        LabTips.text = Main.config.language.GetInfoByIndex(itemLanguageInfo[chargeItemId]);
        pay_ID = info.payId;
        StartCoroutine(_setTex(info.baseInfo.name));
    }

    private IEnumerator _setTex(string texName)
    {
        string imgUrl = string.Format("file://{0}/CardGroupImg/{1}", Application.persistentDataPath, texName);
        WWW www = new WWW(imgUrl);
        yield return www;
        TexCard.mainTexture = www.texture;
        TexCard.MakePixelPerfect();
    }
}
