/*
 * Handles a charge button that, on a tap, asks the charge server for an order. It then requests a
 * signature for that order and passes the order id, buy id, title, price and signature to the SDK
 * charge call. The two coroutines are chained: the signing step starts only after the order
 * request returns non-empty text with no error. Helpers map charge ids to flag names and fill the
 * price label from monoTool's price dictionary.
 */
using System.Collections;
using Boomlagoon.JSON;
using VALBEZA;
using UnityEngine;

public class UiSetCharge : MonoBehaviour
{
    /// <summary>
    /// `chargeItemId` is sent as `buy_id` and is also the key for shop config lookups, while
    /// `pay_ID` keys the displayed price.
    /// </summary>
    public int chargeItemId;
    public string pay_ID;
    public UILabel labMoney;

    private void Start()
    {
        UIEventListener.Get(gameObject).onClick = objClick;
        Main.monoTool.AddBtnSound(gameObject, "Sound/ButtonDown");
    }

    protected void objClick(GameObject obj)
    {
        if (Input.touchCount < 2)
        {
            Main.sound.PlayBtnAudio();
            // The coroutine is started by its name string, so renaming `getChargeOrder` breaks
            // this call without a compile error.
            StartCoroutine("getChargeOrder");
        }
    }

    private IEnumerator getChargeOrder()
    {
        var postStr = "account_id=" + Main.data.account.accountID + "&buy_id=" + chargeItemId +
                      "&sp=com.online.tiaodousanguo.uc.116";
        var web = new WWW(DefLogin.CHARGESERVER + "/createorder.php?" + postStr);
        Debug.Log(web.url);
        // Yielding the WWW suspends the coroutine until the request completes.
        yield return web;
        Debug.Log(web.error);
        Debug.Log(web.text);

        // If the request failed or returned an empty body, the flow stops here after logging and
        // nothing reaches the SDK.
        if (web.isDone && string.IsNullOrEmpty(web.error) && !string.IsNullOrEmpty(web.text))
            StartCoroutine(getChargeSign(web.text));
    }

    private IEnumerator getChargeSign(string orderInfo)
    {
        // `server_order_id` and `buy_id` are read from the server's JSON response.
        var json = JSONObject.Parse(orderInfo);
        // 生成签名
        var p = new string[]
        {
            "accountId=", Main.data.account.macAddress, "amount=",
            Main.config.shop.GetChargeDataById(chargeItemId).price.ToString("F2"),
            "callbackInfo=com.online.tiaodousanguo.uc.116" + "cpOrderId=", json["server_order_id"].Str, "serverId=0"
        };
        // The pieces are joined in array order, which fixes the content sent for signing; the F2
        // format turns a price of 6 into "6.00".
        var postStr = string.Concat(p);
        var web = new WWW(DefLogin.CHARGESERVER + "/ali/sign.php?content=" + postStr);
        Debug.Log(web.url);
        yield return web;

        // The response body of the sign request is passed to sdkCharge as its last argument.
        if (web.isDone && string.IsNullOrEmpty(web.error) && !string.IsNullOrEmpty(web.text))
            Main.monoTool.sdkCharge(json["server_order_id"].Str, json["buy_id"].Str,
                Main.config.shop.GetChargeDataById(chargeItemId).title,
                Main.config.shop.GetChargeDataById(chargeItemId).price.ToString(),
                web.text);
    }

    /// <summary>
    /// Any charge id not listed in the switch returns an empty string.
    /// </summary>
    protected string getGoldFlag(int chargeId)
    {
        var strFlagName = string.Empty;
        switch (chargeId)
        {
            case (int)SHOP_GOODS.ITEM_100_GOLDS:
                strFlagName = "yixiaoba";
                break;
            case (int)SHOP_GOODS.ITEM_200_GOLDS:
                strFlagName = "yixiaobao";
                break;
            case (int)SHOP_GOODS.ITEM_330_GOLDS:
                strFlagName = "yixiaoxiang";
                break;
            case (int)SHOP_GOODS.ITEM_990_GOLDS:
                strFlagName = "yidaxiang";
                break;
            case (int)SHOP_GOODS.ITEM_1650_GOLDS:
                strFlagName = "yixiaoche";
                break;
            case (int)SHOP_GOODS.ITEM_8080_GOLDS:
                strFlagName = "yidui";
                break;
            case (int)SHOP_GOODS.ITEM_ZHOUKA:
                strFlagName = "yueka";
                break;
            case (int)SHOP_GOODS.ITEM_6_SOULS:
                strFlagName = "shaolianghun";
                break;
            case (int)SHOP_GOODS.ITEM_30_SOULS:
                strFlagName = "yixiaoduihun";
                break;
            case (int)SHOP_GOODS.ITEM_50_SOULS:
                strFlagName = "manmanyiduihun";
                break;
        }

        return strFlagName;
    }

    protected void setMoneyInfo(DefShop.ShopChargeData chargeData)
    {
        // Shows the price stored under `pay_ID`; if the dictionary is null or lacks that key, the
        // label is blank.
        if (Main.monoTool.shopItemPriceDic != null && Main.monoTool.shopItemPriceDic.ContainsKey(pay_ID))
            labMoney.text = Main.monoTool.shopItemPriceDic[pay_ID];
        else
            labMoney.text = string.Empty;
    }
}
