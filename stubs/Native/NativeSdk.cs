// Stands in for the device's native SDKs (UC sign-in SDK, WeChat SDK, billing): each call is answered next frame by SendMessage to the MonoTool object.
using System;
using UnityEngine;

public static class NativeSdk
{
    /// The signed-in SDK user id (setting GAME_SDK_UID, default uid1001).
    public static string Uid
    {
        get { string s = Environment.GetEnvironmentVariable("GAME_SDK_UID"); return string.IsNullOrEmpty(s) ? "uid1001" : s; }
    }

    public static void Call(string api, object[] args)
    {
        switch (api)
        {
            case "initSDK": Answer("sdkInited", ""); break;
            case "sdkLogin": Answer("sdkLoginCallback", Uid); break;
            // the exit dialog has no user to confirm it here, so it is dismissed
            case "sdkExit": Answer("sdkExitCancelCallback", null); break;
            // billing (args: order_id, buy_id, item_name, price, count, extra info) answers unpaid: no payment is reported
            case "sdkCharge": break;
            case "_WXLogin": Answer("WXLoginCallback", "wxcode_" + Uid); break;
            case "_WXLink": Answer("WXLinkCallback", "wxcode_" + Uid); break;
            case "_WXShare": Answer("WXShareCallBack", "0"); break; // 0 = shared
            case "_IsWXAppInstalled": Answer("CallbackIsWXAppInstalled", CheckIPV.IsWXAppInstalled() ? "1" : "0"); break;
            default: throw new MissingMethodException("UnityPlayerActivity", api);
        }
    }

    private static void Answer(string method, string arg)
    {
        Engine.Post(() =>
        {
            GameObject go = UnityEngine.Object.FindObjectOfType<MonoTool>().gameObject;
            if (arg == null) go.SendMessage(method); else go.SendMessage(method, arg);
        });
    }
}
