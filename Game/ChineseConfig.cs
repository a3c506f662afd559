/*
 * Holds fixed UI text as static jagged arrays. In each table the outer index picks the script: row
 * 0 is simplified Chinese and row 1 is traditional Chinese. The inner index picks the message,
 * following the numbered list above each table. Because the tables are static, they belong to the
 * class rather than to any component instance and can be read without one. In ServerTips, index 0
 * holds an empty string, so the first real message sits at index 1.
 */
using System;
using UnityEngine;

[Serializable]
public class ChineseConfig : MonoBehaviour
{
    /// <summary>
    /// Empty constructor; the static tables come from static field initializers, not from this
    /// constructor.
    /// </summary>
    public ChineseConfig()
    {

    }

    #region 多语言表格代码（勿改！）浮标文本 多语言表格 
    // 浮标数组  序号
    // 0  连接服务器失败
    // 1  客户端版本过低
    // 2  快速游戏
    // 3  重新连接
    // 4  现在是非WiFi状态，是否继续下载？
    // 5  更新资源
    // 6  解压
    // 7  当前没有网络信号，请检查重试


    [NonSerialized]
    static public string[][] Tips = new string[][]{
         new string[] { "连接服务器失败", "客户端版本过低, \n请前去更新客户端", "快速游戏", "重新连接", "现在是非WiFi状态，是否继续下载？", "更新资源", "解压", "当前没有网络信号，请检查重试"},
         new string[] { "連接服務器失敗", "客戶端版本過低, \n請前去更新客戶端", "快速遊戲", "重新連接", "現在是非WiFi狀態，是否繼續下載？", "更新資源", "解壓", "當前沒有網絡信號，請檢查重試"},
    };

    // 服务器返回错误码提示数组  序号
    // 0  空
    // 1  游戏维护中，详情请留意公告
    // 2  临时维护中，请耐心等待，为您带来的不便我们深表歉意
    // 3  服务器尚未开启，请稍后尝试
    // 4  网络波动，请稍后重试
    // 5  版本更新中，请耐心等待版本更新结束

    [NonSerialized]
    static public string[][] ServerTips = new string[][]{
         new string[] { string.Empty, "游戏维护中，详情请留意公告", "临时维护中，请耐心等待，为您带来的不便我们深表歉意", "服务器尚未开启，请稍后尝试", "网络波动，请稍后重试","版本更新中，请耐心等待版本更新结束"},
         new string[] { string.Empty, "遊戲維護中，詳情請留意公告", "臨時維護中，請耐心等待，為您帶來的不便我們深表歉意", "服務器尚未開啟，請稍後嘗試", "網絡波動，請稍後重試","版本更新中，請耐心等待版本更新結束"},
    };
    // 其他
    // 序号
    // 0 健康公告_健康游戏忠告

    [NonSerialized]
    static public string[][] OtherInfo = new string[][]{
         new string[] { "健康游戏公告\n抵制不良游戏    拒绝盗版游戏\n注意自我保护    谨防受骗上当\n适度游戏益脑    沉迷游戏伤身\n合理安排时间    享受健康生活"},
         new string[] { "健康遊戲公告\n抵制不良遊戲    拒絕盜版遊戲\n注意自我保護    謹防受騙上當\n適度遊戲益腦    沉迷遊戲傷身\n合理安排時間    享受健康生活"},
    };



    // 登录界面文本数组
    // 序号
    // 0  快速游戏
    // 1  登录
    // 2  创建账号
    // 3  账号
    // 4  密码
    // 5  确认密码
    // 6  取消
    // 7  确认
    // 8  前往
    // 9  版本过低
    [NonSerialized]
    static public string[][] LoginInfo = new string[][]{
         new string[] { "快速游戏", "登录", "创建账号", "账号", "密码", "确认密码", "取消", "确认", "前往", "大侠您的版本过低,\n请在wifi网络下更新新版本!"},
         new string[] { "快速遊戲", "登錄", "創建賬號", "賬號", "密碼", "確認密碼", "取消", "確認", "前往", "大俠您的版本過低,\n請在wifi網絡下更新新版本!"},
    };
    #endregion

    /// <summary>
    /// Virtual with an empty body, so it does nothing unless a derived class overrides it.
    /// </summary>
    public virtual void Main()
    {
    }
}
