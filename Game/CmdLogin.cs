/*
 * Handles session setup, login and game entry with the server. GetServerInfo fetches host, port
 * and data-file settings over HTTP, then polls for the reply in a coroutine before starting the
 * loader. SessionOpen opens a session, and its reply, RtConnectComplete, either hands off to the
 * login scene or, outside it, resumes the session (open type 1) or logs in again with stored
 * credentials. Each login variant sends its own request. Most replies store the account ID and
 * first-charge list through _setLoginInfo before notifying the login scene; RtLogin and
 * RtQuickLogin re-enter the game from other scenes. A heartbeat flag is raised on send and lowered
 * on reply.
 */
using System.Collections;
using ProtocolClient;
using UnityEngine;
using VALBEZA;

public class CmdLogin : CmdBase
{
    /// <summary>
    /// Stores the session's open type and ID for later reconnects. With the login scene loaded,
    /// that scene takes over. Otherwise open type 1 means the session was resumed, so only the
    /// heartbeat restarts and a PvE fight is told to resync. Any other type needs a fresh login:
    /// quick login by device address when no account name is stored, otherwise name and password.
    /// </summary>
    public void RtConnectComplete(SC_SESSION_OPEN _buff)
    {
        Main.data.account.openType = _buff.openType;
        Main.data.account.sessionID = _buff.sessionId;
        if (Main.scene.login != null) {
            Main.scene.login.ConnectComplete();
        } else {
            Debug.Log("RtConnectComplete");
            if (Main.data.account.openType == 1) {
                Main.monoTool.StartHB();
                if (Main.scene.fightPVE != null)
                {
                    Main.scene.fightPVE.netController.ReConnectComplete();
                }
            }
            else {
                if (string.IsNullOrEmpty(Main.data.account.account)) {
                    Main.cmd.login.QuickLogin(Main.data.account.macAddress);
                }
                else {
                    Main.cmd.login.Login(Main.data.account.account, Main.data.account.password);
                }
            }
        }
    }
    public void RtConnectFail(SC_SESSION_CLOSE _buff)
    {
        // A closed session only matters on the login scene, where the SDK logout callback runs;
        // elsewhere nothing happens.
        if (Main.scene.login != null) {
            Main.monoTool.sdkLogoutCallback();
        }
    }

    public void QuickNewAccount(string _account, string _password)
    {
        var _buff = new CS_QuickNewAccount();
        _buff.account = _account;
        _buff.password = _password;
        var _msg = new Message(_buff);
        var _buffData = _msg.ToBytes();
        NetService.LoginService.CurrentService().SendCmd(_buffData);
    }
    public void RtQuickNewAccount(SC_QuickNewAccount _buff)
    {
        if ((Main.scene.login != null))
        {
            // Only ret 0 counts as success. The reply is ignored when the login scene isn't
            // loaded.
            if (_buff.ret == 0)
            {
                Main.scene.login.RegisterSuccess();
            }
            else
            {
                Main.tips.AlertTip("注册失败",null, "提示");
            }
        }
    }

    public void Login(string _userName, string _password)
    {
        // Credentials are saved before sending so RtConnectComplete can replay this login after a
        // new session opens.
        Main.data.account.account = _userName;
        Main.data.account.password = _password;
        var _buff = new CS_Login();
        _buff.username = _userName;
        _buff.password = _password;
        _buff.version = Main.version.GetVersion();
        var _msg = new Message(_buff);
        var _buffData = _msg.ToBytes();
        NetService.LoginService.CurrentService().SendCmd(_buffData);
    }
    public void RtLogin(SC_Login _buff)
    {
        // Outside the login scene, success means a re-login after reconnecting, so the game is
        // re-entered with the stored character ID. Scenes are checked in the order login, PvP
        // fight, PvE fight, main UI, and only the first one found is used.
        if (_buff.result == 0)
        {
            if(Main.data!=null)
                this._setLoginInfo(_buff.info);
            if (Main.scene.login != null)
            {
                Main.scene.login.LoginComplete();
            }
            else if (Main.scene.fight != null)
            {
                Main.cmd.login.EnterGame(Main.data.character.ID);
                Debug.Log("EnterGame PVP");
            }
            else if (Main.scene.fightPVE != null)
            {
                Debug.Log("EnterGame PVE");
                Main.cmd.login.EnterGame(Main.data.character.ID);
            }
            else if (Main.scene.ui != null)
            {
                Debug.Log("EnterGame ui");
                Main.cmd.login.EnterGame(Main.data.character.ID);
            }
        }
        else
        {
            Main.tips.AlertTip("登陆失败", null, "提示");
        }
    }
    public void QuickLogin(string _macAddress) {
        Debug.Log("QuickLogin");
        // Nothing is sent when Main.data is null.
        if (Main.data != null) {
            Debug.Log("QuickLogin send");
            var _buff = new CS_QuickLogin();
            _buff.deviceId = _macAddress;
            var _msg = new Message(_buff);
            var _buffData = _msg.ToBytes();
            NetService.LoginService.CurrentService().SendCmd(_buffData);
        }
    }

    public void WXLogin(string _unionid) {
        var _buff = new CS_WXLogin();
        _buff.sid = _unionid;
        var _msg = new Message(_buff);
        var _buffData = _msg.ToBytes();
        NetService.LoginService.CurrentService().SendCmd(_buffData);
    }

    public void RtWXLogin(SC_WXLogin _buff) {
        Debug.Log("SC_WXLogin");
        if (Main.data != null)
            this._setLoginInfo(_buff.info);

        if (Main.scene.login != null) {
            Main.scene.login.QuickLoginComplete(_buff.info.account);
        }
    }

    public void SDKLogin(string _unionid) {
        var _buff = new CS_SDKLogin();
        _buff.sid = _unionid;
        // The request type is fixed at 2.
        _buff.type = 2;
        var _msg = new Message(_buff);
        var _buffData = _msg.ToBytes();
        NetService.LoginService.CurrentService().SendCmd(_buffData);
    }

    public void RtSDKLogin(SC_SDKLogin _buff)
    {
        if (Main.data != null)
            this._setLoginInfo(_buff.info);

        if (Main.scene.login != null)
        {
            Main.scene.login.QuickLoginComplete(_buff.info.account);
        }
    }

    public void XiaomiLogin(string _userID, string _sessionID) {
        Debug.Log("CS_XiaoMiLogin");
        if (Main.data != null) {
            Debug.Log("CS_XiaoMiLogin send");
            var _buff = new CS_XiaoMiLogin();
            _buff.userId = _userID;
            _buff.sessionId = _sessionID;
            var _msg = new Message(_buff);
            var _buffData = _msg.ToBytes();
            NetService.LoginService.CurrentService().SendCmd(_buffData);
        }
    }

    public void RtXiaomiLogin(SC_XiaoMiLogin _buff) {
        Debug.Log("SC_XiaoMiLogin");
        if (Main.data != null)
            this._setLoginInfo(_buff.info);

        if (Main.scene.login != null) {
            Main.scene.login.QuickLoginComplete(_buff.info.account);
        }
    }

    /// <summary>
    /// Copies the account ID into account data and the first-charge list into character data.
    /// Callers check Main.data for null first.
    /// </summary>
    private void _setLoginInfo(LoginInfo loginInfo) {
        DataCharacter dataCharacter = Main.data.character;
        Main.data.account.accountID = loginInfo.accountId;
        dataCharacter.SetFirstChargeItemList(loginInfo.chargeList);
    }

    public void UCLogin(string _sID)
    {
        Debug.Log("CS_UCLogin");
        if (Main.data != null)
        {
            Debug.Log("CS_XiaoMiLogin send");
            var _buff = new CS_UCLogin();
            _buff.sid = _sID;
            var _msg = new Message(_buff);
            var _buffData = _msg.ToBytes();
            NetService.LoginService.CurrentService().SendCmd(_buffData);
        }
    }

    public void RtUCLogin(SC_UCLogin _buff)
    {
        Debug.Log("SC_UCLogin");
        // Unlike the other login replies, this one checks info for null, and on success stores
        // only the account ID, without the first-charge list.
        if (_buff.info != null)
        {
            if (Main.data != null)
                Main.data.account.accountID = _buff.info.accountId;

            if (Main.scene.login != null)
            {
                Main.scene.login.QuickLoginComplete(_buff.info.account);
            }
        }
        else
        {
            Debug.Log("SC_UCLogin Failed");
        }
    }

    public void RtQuickLogin(SC_QuickLogin _buff)
    {
        Debug.Log("RtQuickLogin");
        // Routes like RtLogin but without a result check. A reply on the login scene completes
        // quick login with the returned account name; on other scenes the game is re-entered.
        if (Main.data != null)
            this._setLoginInfo(_buff.info);
        if (Main.scene.login != null)
        {
            Main.scene.login.QuickLoginComplete(_buff.info.account);
        }
        else if (Main.scene.fight != null)
        {
            Main.cmd.login.EnterGame(Main.data.character.ID);
            Debug.Log("EnterGame PVP");
        }
        else if (Main.scene.fightPVE != null)
        {
            Debug.Log("EnterGame PVE");
            Main.cmd.login.EnterGame(Main.data.character.ID);
        }
        else if (Main.scene.ui != null)
        {
            Debug.Log("EnterGame ui");
            Main.cmd.login.EnterGame(Main.data.character.ID);
        }
    }

    public void SessionOpen(sbyte _openType = 0, string _sessionId = null)
    {
        var _buff = new CS_SESSION_OPEN();
        _buff.openType = _openType;
        // The session ID is sent only for a positive open type, which means resuming; type 0 opens
        // a new session.
        if (_openType > 0)
        {
            _buff.sessionId = _sessionId;
        }
        var _msg = new Message(_buff);
        var _buffData = _msg.ToBytes();
        NetService.LoginService.CurrentService().SendCmd(_buffData);
    }

    public void EnterGame(int _characterID)
    {
        var _buff = new CS_EnterGame();
        _buff.roleId = _characterID;
        var _msg = new Message(_buff);
        var _buffData = _msg.ToBytes();
        NetService.LoginService.CurrentService().SendCmd(_buffData);
    }
    public void RtEnterGame(SC_EnterGame _buff)
    {
        // On success, the current stage ID is saved when chapter data exists, a loading scene is
        // told entry is complete, and the heartbeat starts. On failure, the localized message is
        // always logged but shown only when some scene is current.
        if (_buff.result == 0)
        {
            if (Main.data.chapter != null) {
                Debug.Log("RtEnterGame : " + _buff.currentStageId);
                Main.data.chapter.SavecurrentStageId(_buff.currentStageId, false);
            }
            if (Main.scene.loading != null) {
                Main.scene.loading.EnterGameComplete();
            }
            Main.monoTool.StartHB();
        }
        else
        {
            string str = Main.config.language.GetInfoByIndex(1022);

            if (Main.scene.currentScene != null)
            {
                Main.tips.AlertTip(str, null, "提示");
            }
            Debug.Log(str);
        }
    }

    public void GetServerInfo() {
        // Builds the lookup query from a fixed package name and version number, starts the HTTP
        // request, and polls it from a coroutine on the shared MonoBehaviour.
        string url = string.Format("http://version.game-server.example:8080/login?p={0}&v={1}", "com.online.tiaodousanguo.uc.116", 2017005111426L);
        Debug.Log(url);
        LoadingWebRequest webRequest = new LoadingWebRequest();
        webRequest.Request(url, string.Empty);
        Main.monoTool.StartCoroutine(_waitServerInfo(webRequest));
    }

    /// <summary>
    /// Checks the request once per frame and stops after the first complete response, which is
    /// parsed as JSON. An empty host shows a localized alert and nothing more. Otherwise host and
    /// port go to NetService, the data-file address comes from the key "xml" plus the numeric
    /// language type (e.g. "xml0" when the type is 0), the data version is recorded, and loading
    /// starts.
    /// </summary>
    private IEnumerator _waitServerInfo(LoadingWebRequest webRequest) {
        while (true)
        {
            if (webRequest.IsRequestComplete())
            {
                string str = webRequest.GetData().ReadToEnd();
                Boomlagoon.JSON.JSONObject jsonVersionObj = Boomlagoon.JSON.JSONObject.Parse(str);
                Debug.Log(jsonVersionObj);

                if (string.IsNullOrEmpty(jsonVersionObj["host"].Str))
                {
                    Main.tips.AlertTip(ChineseConfig.Tips[(int)MonoTool.languageType][1],null, "提示");
                }
                else
                {
                    Debug.Log(jsonVersionObj["host"].Str + " : " + jsonVersionObj["port"].Str);
                    NetService.host = jsonVersionObj["host"].Str;
                    // int.Parse throws if port or xmlVersion isn't a plain integer, which ends the
                    // coroutine before loading starts.
                    NetService.port = int.Parse(jsonVersionObj["port"].Str);
                    DefLoading.WEB_XML_ADDRESS = jsonVersionObj["xml" + (int)MonoTool.languageType].Str;
                    Debug.Log(DefLoading.WEB_XML_ADDRESS);
                    Main.monoTool.SetCurrentXMLVer(int.Parse(jsonVersionObj["xmlVersion"].Str));
                    Main.loading.Init();
                }
                break;
            }
            yield return null;
        }
    }

    public void CheckVersion() {
        var _buff = new CS_CheckProtocol();
        // Sends the same version number used in GetServerInfo. The reply passes the server's match
        // flag to the login scene, which must be loaded when it arrives.
        _buff.version = 2017005111426L;
        var _msg = new Message(_buff);
        var _buffData = _msg.ToBytes();
        NetService.LoginService.CurrentService().SendCmd(_buffData);
    }
    public void RtCheckVersion(SC_CheckProtocol _buff) {
        Main.scene.login.CheckVersionComplete(_buff.match);
    }

    public void Reconnect() {
        // Marks the next session as a resume before connecting, so CheckServerState and
        // RtConnectComplete take the resume path.
        Main.data.account.openType = 1;
        Main.net.Connect();
    }

    public void CheckServerState() {
        // Reopens the session after connecting: a resume with the stored session ID when open type
        // is 1, otherwise a new session.
        if (Main.data.account.openType == 1) {
            Debug.Log("reconnect 1 ok");
            Main.cmd.login.SessionOpen(Main.data.account.openType, Main.data.account.sessionID);
        }
        else {
            Debug.Log("reconnect 0 ok");
            Main.cmd.login.SessionOpen(0, null);
        }
    }

    /// <summary>
    /// True from sending a heartbeat until its reply arrives, so other code can read it to detect
    /// an unanswered heartbeat.
    /// </summary>
    public bool HBState;
    public void HBTest()
    {
        this.HBState = true;
        var _buff = new CS_SESSION_HB();
        _buff.time = SystemTools.GetSystemTimestamp();
        var _msg = new Message(_buff);
        var _buffData = _msg.ToBytes();
        NetService.LoginService.CurrentService().SendCmd(_buffData);
    }
    public void RtHB(SC_SESSION_HB _buff)
    {
        this.HBState = false;
    }

    public void InOut(sbyte type){
        var _buff = new CS_HomePause();
        _buff.pauseType = type;
        var _msg = new Message(_buff);
        var _buffData = _msg.ToBytes();
        NetService.LoginService.CurrentService().SendCmd(_buffData);
    }
    public void RtInOut(SC_HomePause _buff){
        if (_buff.result == 0){

        }
    }

    public void LoginWithFB(string fbId)
    {
        var _buff = new CS_FBLogin();
        _buff.sid = fbId;
        var _msg = new Message(_buff);
        var _buffData = _msg.ToBytes();
        NetService.LoginService.CurrentService().SendCmd(_buffData);
    }

    public void RtFBLogin(SC_FBLogin buff)
    {
        if (Main.data != null)
            this._setLoginInfo(buff.info);

        if (Main.scene.login != null)
        {
            Main.scene.login.QuickLoginComplete(buff.info.account);
        }
    }
}
