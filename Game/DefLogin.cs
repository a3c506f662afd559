/*
 * Login and payment constants plus the SDK channel codes. SDKTYPE fixes this build's channel by
 * casting one enum member to sbyte, so channel codes have to stay within -128 to 127. PROTALSERVER
 * is a format string that takes two arguments.
 */
using UnityEngine;
using VALBEZA;

public class DefLogin
{
    public const string PROTALSERVER = "http://login.example:8080/login?p={0}&v={1}";
    public const string BUNDLEIDENTIFIER = "com.online.tiaodousanguo.uc.116";
    public static string CHARGESERVER = "http://pay.example";
    public const string CHARGESERVERSIGN = "/ali/sign.php";
    public const sbyte SDKTYPE = (sbyte)SDKChannel.UC;

    public enum SDKChannel
    {
        Normal = 0,
        XiaoMi = 1,
        UC = 2,
        WX = 3,
        Facebook = 4,
        W360 = 5,
        Lenovo = 6,
        Huawei = 7,
        MM = 8,
        YsdkQQ = 9,
        AnZhi = 10,
        DownJoy = 11,
        Baidu = 12,
        QuickLoginSGXX = 13,
        WXSGXX = 14,
        QuickLoginSXWSW = 15,
        WXSXWSW = 16
    }
}
