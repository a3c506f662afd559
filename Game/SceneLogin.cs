/*
 * Drives the login screen: it wires the button clicks, fetches server settings over HTTP, checks
 * the downloaded resource version, connects to the game server and logs in by account, quick login
 * or platform callbacks, then switches to the loading scene. Start and UCLoginSuccess begin the
 * flow, and GetServerInfo fills the NetService, DefLoading and DefLogin statics before resource
 * loading starts. The public methods ConnectComplete, CheckVersionComplete, RegisterSuccess,
 * LoginComplete and QuickLoginComplete continue the flow when outside code calls them. Start
 * stores this instance in Main.scene so that code can reach it. Download progress is pushed in by
 * SetLoadProgress and drawn each frame by Update.
 */
using System.Collections;
using System.Collections.Generic;
using Boomlagoon.JSON;
using UnityEngine;
using VALBEZA;
using System;

/// <summary>
/// 登陆界面类
/// </summary>
public class SceneLogin : SceneBase
{
	/// <summary>加载文字</summary>
	public UILabel LabLoad;
	/// <summary>背景贴图控件</summary>
	public UITexture TexBg;
	/// <summary>进度条控件</summary>
	public UISlider SliderLoadProgress;
	/// <summary>版本更新对象</summary>
	public GameObject ObjVerUpdate;
	/// <summary>快速登录问题标签</summary>
	public UILabel labQuickLogin;
	/// <summary>主机名称</summary>
	public string host;
	/// <summary>端口号</summary>
	public int port = 0;
	/// <summary>快速登陆按钮</summary>
	public GameObject btn_quickLogin;
	/// <summary>微信登陆按钮</summary>
	public GameObject btn_wxLogin;
	/// <summary>提示标签</summary>
	public GameObject lbl_tips;
	/// <summary>版本更新标签</summary>
	public UILabel lbl_ver;
	/// <summary>是否快速登陆</summary>
	public bool isQuickLogin = false;
	/// <summary>是否保存密码</summary>
	public bool isSavePassword = true;
	/// <summary>账号登陆组件</summary>
	public GameObject objLoginByAccount;
	/// <summary>注册组件</summary>
	public GameObject objRegisterArea;
	/// <summary>登陆组件</summary>
	public GameObject objLoginArea;
	/// <summary>监听列表</summary>
	public UIEventListener[] listeners;
	/// <summary>注册区域输入列表</summary>
	public UIInput[] regInputArea;
	/// <summary>登陆区域输入列表</summary>
	public UIInput[] loginInputArea;
	public UISprite SprLoginType;



    /// <summary>
    /// Number of items in the current load, used to scale one request's progress down to its share
    /// of the slider.
    /// </summary>
    private int loadloadTotalCount;
    /// <summary>
    /// Slider value already reached before the current request; Update adds the current request's
    /// share to it.
    /// </summary>
    private float sliderValueTemp;
    private WWW wwwProcess;
    /// <summary>
    /// Update redraws progress only while this is true and a request is set; it is cleared when the
    /// bar reaches 1 and set again by SetLoadProgress or PackOver.
    /// </summary>
    private bool downOrPack = true;



    /// <summary>
    /// Hides the quick login, wx login and account chooser objects until the version check or the
    /// install callback decides which to show.
    /// </summary>
    protected override void Awake()
	{
		// Reads the tips table by the current language first, then by entry index.
		labQuickLogin.text = ChineseConfig.Tips[(int)MonoTool.languageType][2];

		btn_quickLogin.SetActive(false);
		btn_wxLogin.SetActive(false);
		objLoginByAccount.SetActive(false);

		for (int i = 0; i < listeners.Length; i++)
		{
			// Every listener shares one click handler, so each button needs a GameObject name that
			// _objClick handles.
			listeners[i].onClick = _objClick;
			Main.monoTool.AddBtnSound(listeners[i].gameObject, "Sound/ButtonDown");
		}

		base.Awake ();
	}

	/// <summary>
	/// 按钮点击
	/// </summary>
	private void _objClick(GameObject obj)
	{
		// Clicks are ignored while two or more touches are active.
		if (Input.touchCount < 2)
		{
			Main.sound.PlayBtnAudio ();
			// Dispatch goes by GameObject name, so renaming a button in the scene leaves its click
			// with no action.
			switch (obj.name)
			{
			case "btn_quicklogin":
				_quickLogin (obj);
				
				break;
			case "btn_wxlogin":
				// The same button starts _wxLogin for Chinese and _FBLogin for any other language.
				if (MonoTool.languageType == MonoTool.langType.CHINESE)
				{
					_wxLogin (obj);
				}
				else
				{
					_FBLogin (obj);
				}
				break;
			// The register and login panels each hide the account chooser and the wx button, and
			// their cancel buttons show both again.
			case "btnRegister":
				objRegisterArea.SetActive (true);
				objLoginByAccount.SetActive (false);
				btn_wxLogin.SetActive (false);
				break;
			case "btnLogin":
				objLoginArea.SetActive (true);
				objLoginByAccount.SetActive (false);
				btn_wxLogin.SetActive (false);
				break;
			case "btnCancelRegister":
				objRegisterArea.SetActive (false);
				objLoginByAccount.SetActive (true);
				btn_wxLogin.SetActive (true);
				break;
			case "btnConfirmRegister":
				_regAccount ();
				break;
			case "btnCancelLogin":
				objLoginArea.SetActive (false);
				objLoginByAccount.SetActive (true);
				btn_wxLogin.SetActive (true);
				break;
			case "btnConfirmLogin":
				_userLogin ();
				break;
			case "BtnDownload":
				Application.OpenURL("https://itunes.apple.com/cn/app/idYOUR_APP_STORE_ID?l=zh&ls=1&mt=8");
				break;
			default:
				break;
			}
		}
	}

	/// <summary>
	/// 账号注册
	/// </summary>
	private void _regAccount ()
	{
		// Checks run in order and stop at the first failure: empty account, either password empty,
		// then a mismatch; inputs 0, 1 and 2 are the account, the password and its repeat.
		if (regInputArea[0].value == string.Empty)
		{
			Main.tips.AlertTip ("账号不可为空", null, "提示");
		}
		else if (regInputArea[1].value == string.Empty || regInputArea[2].value == string.Empty)
		{
			Main.tips.AlertTip ("密码不可为空", null, "提示");
		}
		else if (regInputArea[1].value != regInputArea[2].value)
		{
			Main.tips.AlertTip ("两次密码输入不一致", null, "提示");
		}
		else
		{
			// Only the account and the first password are sent.
			Main.cmd.login.QuickNewAccount (regInputArea[0].value, regInputArea[1].value);
		}
	}

	/// <summary>
	/// 注册成功
	/// </summary>
	public void RegisterSuccess ()
	{
		// Reads the register inputs again, so they must keep their values between _regAccount and
		// this call.
		Main.cmd.login.Login (regInputArea[0].value, regInputArea[1].value);
	}

	protected override void Start()
	{
		base.Start ();

		Debug.Log ("initSDK");
		
		Main.monoTool.UCSDKAPI ("initSDK");

		// When Main.scene is null, nothing is registered and the version label stays unset.
		if (Main.scene != null)
		{
			Debug.Log ("Start SceneLogin !");
			Main.scene.login = this;
			Main.scene.currentScene = this;
			lbl_ver.text = Main.version.GetVersion();
		}
	}

	public void UCLoginSuccess ()
	{
		// Starts GetServerInfo as a coroutine by its string name.
		StartCoroutine ("GetServerInfo");
	}

	public IEnumerator GetServerInfo()
	{
		string _path = string.Format("http://ver.game-service.example:8080/login?p={0}&v={1}", "com.online.tiaodousanguo.uc.116", 2017005111426L); 
		Debug.Log(_path);

		WWW web = new WWW(_path);
		
		// Suspends the coroutine until the request finishes or fails.
		yield return web;
		
		// A transport error shows tip 0 and ends the coroutine, with no retry.
		if (!string.IsNullOrEmpty(web.error))
		{
			Debug.Log(web.error);
			Main.tips.AlertTip (ChineseConfig.Tips[(int)MonoTool.languageType][0], null, "提示");
			yield break;
		}
		
		if (web.isDone) {
			string json_str = web.text;
			JSONObject json = JSONObject.Parse(json_str);
			// A reply that cannot be parsed is handled the same way as a network error.
			if (json == null)
			{
				Main.tips.AlertTip (ChineseConfig.Tips[(int)MonoTool.languageType][0], null, "提示");
				yield break;
			}
			Debug.Log(json);

			// An empty host shows the version update object instead of connecting; otherwise
			// status 0 continues, and any other status shows its ServerTips text and stops here.
			if (string.IsNullOrEmpty(json["host"].Str))
			{
				ObjVerUpdate.SetActive(true);
			}
			else if (_isAllowConnectServer(int.Parse(json["status"].Str)))
			{
				if (string.IsNullOrEmpty(json["host"].Str))
				{
					ObjVerUpdate.SetActive(true);
				}
				else
				{
					// The port, resVersion, loginType and xmlVersion fields go through int.Parse,
					// so a missing or non-numeric value throws and ends the coroutine.
					NetService.host = json["host"].Str;
					NetService.port = int.Parse(json["port"].Str);
					
					// xml0 fills both the XML and the resource address, and xml1 fills
					// DefLogin.CHARGESERVER.
					DefLoading.WEB_XML_ADDRESS = json["xml0"].Str;  //资源地址
					DefLoading.WEB_RES_ADDRESS = json["xml0"].Str;  //资源地址
					DefLoading.WEB_RES_VERSION = int.Parse(json["resVersion"].Str);      //资源版本
					DefLogin.CHARGESERVER = json["xml1"].Str;
					Debug.Log(DefLoading.WEB_XML_ADDRESS);

					// loginType 0 turns on quick login, which hides the account chooser and the
					// quick button later in CheckVersionComplete.
					isQuickLogin = int.Parse(json["loginType"].Str) == 0? true : false;

					Main.monoTool.SetCurrentXMLVer(int.Parse(json["xmlVersion"].Str)); //xml版本信息
					
					Main.loading.Init ();
				}

				// Resource loading starts only after the server status has allowed the connection.
				_loadWebResource();
			}
		}
		
		yield break;
	}

	private void _loadWebResource()
	{
		// The stored version is written by PackOver and defaults to 0 when it was never saved; any
		// mismatch with the server's resVersion clears the cache.
		int _webResVersion = PlayerPrefs.GetInt("WEB_RES_VERSION", 0); 
		
		if (_webResVersion != DefLoading.WEB_RES_VERSION)
		{
			// Caching.CleanCache removes all cached asset bundles so the new version is downloaded
			// again.
			Caching.CleanCache ();
			
			// Network state 2 asks for confirmation before downloading and 0 downloads at once;
			// any other value starts nothing.
			int _netWorkState = Main.net.CheckNetworkState();
			
			if (_netWorkState == 2)
			{
				Main.tips.ShowDialogTwoBtn(ChineseConfig.Tips[(int)MonoTool.languageType][4], _loadResConfirm);//提示玩家切换到wifi
			}
			else if (_netWorkState == 0)
			{
				Main.netResource.LoadNetResource();
			}
		}
		else
		{
			Main.netResource.LoadNetResource();
		}
	}
	
	private void _loadResConfirm(GameObject obj)
	{
		// Any button other than btnConfirm quits the application.
		if (obj.name == "btnConfirm")
		{
			Main.netResource.LoadNetResource();
		}
		else
		{
			Application.Quit();
		}
	}
	
	/// <summary>
	/// 检查服务器状态是否允许连接
	/// </summary>
	private bool _isAllowConnectServer(int status)
	{
		string _strTips = string.Empty;

		// Status 0 allows the connection; any other value picks its message from ServerTips by
		// status and returns false.
		if (status.Equals(0))
		{
			return true;
		}

		_strTips = ChineseConfig.ServerTips[(int)MonoTool.languageType][status];
		
		Main.tips.AlertTip (_strTips, null, "提示");
		return false;
	}
	
	/// <summary>
	/// 链接服务器
	/// </summary>
	public void ConnectServer()
	{
		// openType 0 or below opens a network connection, 1 skips it and goes straight to the
		// version check, and any other value does nothing.
		if (Main.data.account.openType <= 0)
		{
			Connect ();
		}
		else if (Main.data.account.openType == 1)
		{
			ConnectComplete ();
		}
	}

	public override void Destroy()
	{
		base.Destroy ();
	}

	public override void Run (float _time)
	{
		base.Run (_time);
	}

	public override void UpdateUi()
	{
	}

	/// <summary>
	/// 链接服务器
	/// </summary>
	private void Connect()
	{
		// When Main.net is null, no connection is attempted.
		if (Main.net != null)
		{
			Debug.Log ("开始链接......");
			Main.net.Connect ();
		}
	}

	/// <summary>
	/// 链接服务器完成
	/// </summary>
	public void ConnectComplete()
	{
		Debug.Log ("链接成功 !");
		Main.cmd.login.CheckVersion ();
	}

	/// <summary>
	/// 版本效验完成
	/// </summary>
	public void CheckVersionComplete(bool _isRight)
	{
		Debug.Log ("效验 : " + _isRight);
		// A failed check shows the version update object and goes no further.
		if (_isRight)
		{
			if (Main.data != null)
			{
				// openType 0 logs in with the saved credentials when both account and password
				// exist; otherwise it shows or hides the manual options by isQuickLogin and passes
				// the SDK account to SDKLogin, while openType 1 goes straight to loading.
				if (Main.data.account.openType == 0)
				{
					if (!string.IsNullOrEmpty (Main.data.account.account) &&
					    !string.IsNullOrEmpty (Main.data.account.password))
					{
						Debug.Log ("使用本地保存的账户信息登陆,账号:" + Main.data.account.account);
						Login (Main.data.account.account, Main.data.account.password);
					}
					else
					{
						Debug.Log ("没有保存账户信息 !");
						Debug.Log ("快速登录 !");
						objLoginByAccount.SetActive(!isQuickLogin);
						// Centres the quick login button horizontally and keeps its height.
						btn_quickLogin.transform.localPosition = new Vector3 (0, btn_quickLogin.transform.localPosition.y, 0);
						objLoginByAccount.SetActive(!isQuickLogin);
						btn_quickLogin.SetActive(!isQuickLogin);
						Main.cmd.login.SDKLogin (Main.data.account.sdkAccount);
					}
				}
				else if (Main.data.account.openType == 1)
				{
					Main.scene.ChangeSceneState (DefScene.SceneState.LOADING);
				}
				
				// Set after every openType branch, as long as Main.data exists.
				Main.guide.isConnect = true;
			}
		}
		else
		{
			ObjVerUpdate.SetActive(true);
		}
	}

	/// <summary>
	/// 退出
	/// </summary>
	public void QuitApp(GameObject go)
	{
		
		Debug.Log ("exit");
		Application.Quit();
	}
	
	/// <summary>
	/// 微信安装回调
	/// </summary>
	public void WXCallback(string _installed)
	{
		// Only the exact string "1" counts as installed; any other value only centres the quick
		// login button.
		if (_installed == "1")
		{
			SprLoginType.spriteName = "weixingtubiao";

			btn_wxLogin.SetActive(true);

			if(!isQuickLogin)
			{
				// Outside quick login mode, the wx button is centred at the quick login button's
				// height.
				btn_wxLogin.transform.localPosition = new Vector3 (0, btn_quickLogin.transform.localPosition.y, 0);
			}
		}
		else
		{
			btn_quickLogin.transform.localPosition = new Vector3 (0, btn_quickLogin.transform.localPosition.y, 0);

		}
	}

	private void playerQuickLogin()
	{
		// Without a saved account, it quick-logs in with the stored macAddress.
		if (string.IsNullOrEmpty(Main.data.account.account))
		{
			Main.cmd.login.QuickLogin(Main.data.account.macAddress);
		}
		else
		{
			Main.cmd.login.Login(Main.data.account.account, Main.data.account.password);
		}
	}

	/// <summary>
	/// 快速登陆游戏
	/// </summary>
	private void _quickLogin(GameObject go)
	{
		Main.sound.PlayBtnAudio();
		NGUITools.SetActive (go, false);
		// Also hides the last listener's object, so the order of the listeners array matters here.
		NGUITools.SetActive (listeners[listeners.Length - 1].gameObject, false);
		NGUITools.SetActive (lbl_tips, true);

		if (Main.cmd != null)
		{
			Main.cmd.login.QuickLogin (Main.data.account.macAddress);
		}
	}

	/// <summary>
	/// 玩家登陆
	/// </summary>
	private void _userLogin()
	{
		Main.sound.PlayBtnAudio ();

		// Stops at the first empty field, and the tip label appears only once a request is sent.
		if (loginInputArea[0].value == string.Empty)
		{
			Main.tips.AlertTip ("账号不可为空", null, "提示");
		}
		else if (loginInputArea[1].value == string.Empty)
		{
			Main.tips.AlertTip ("密码不可为空", null, "提示");
		}
		else
		{
			NGUITools.SetActive (lbl_tips, true);
			Main.cmd.login.Login (loginInputArea[0].value, loginInputArea[1].value);
		}
	}

	/// <summary>
	/// 小米平台登录
	/// </summary>
	public void XiaomiLogin(string _sessionID)
	{
		NGUITools.SetActive (lbl_tips, true);
		Main.cmd.login.XiaomiLogin (Main.data.account.macAddress, _sessionID);
	}

	/// <summary>
	/// UC平台登录
	/// </summary>
	public void UCLogin(string _sID)
	{
		NGUITools.SetActive (lbl_tips, true);
		Main.cmd.login.UCLogin (_sID);
	}

	/// <summary>
	/// 链接服务器失败
	/// </summary>
	public void ConnectFail(string _failRes)
	{
		Debug.Log (_failRes);

		if (Main.net != null)
		{
			Main.net.Close ();
		}
	}

	/// <summary>
	/// 登陆游戏
	/// </summary>
	private void Login(string _account, string _password)
	{
		if (Main.cmd != null)
		{
			Main.cmd.login.Login (_account, _password);
		}
	}

	/// <summary>
	/// 登陆完成
	/// </summary>
	public void LoginComplete()
	{
		Debug.Log ("登陆成功 !");
		// Credentials are saved only when isSavePassword is set, before the switch to the loading
		// scene.
		if (isSavePassword && Main.data != null)
		{
			Main.data.account.SaveAccount ();
		}

		if (Main.scene != null)
		{
			Main.scene.ChangeSceneState (DefScene.SceneState.LOADING);
		}
	}
	
	/// <summary>
	/// 快速登陆完成
	/// </summary>
	public void QuickLoginComplete(string _account)
	{
		Debug.Log ("快速登陆成功 !");
		// The returned account replaces macAddress before saving, so later quick logins send that
		// value.
		Main.data.account.macAddress =  _account;
		if (isSavePassword && Main.data != null)
		{
			Main.data.account.SaveAccount ();
		}
		Main.scene.ChangeSceneState (DefScene.SceneState.LOADING);
	}

	/// <summary>
	/// 微信登陆
	/// </summary>
	private void _wxLogin(GameObject go)
	{
		Main.sound.PlayBtnAudio ();
		NGUITools.SetActive (btn_quickLogin, false);
		NGUITools.SetActive (go, false);
		NGUITools.SetActive (lbl_tips, true);
		
		// A stored expiry above zero and later than the current timestamp reuses the token to
		// fetch user info; otherwise a full login starts. Example: with an expiry of 1000 and a
		// timestamp of 900, the token is reused.
		if (PlayerPrefs.GetInt("access_token_expires_in", 0) > 0 &&
		    PlayerPrefs.GetInt("access_token_expires_in") > SystemTools.GetSystemTimestamp())
		{
			Main.monoTool.WXLoginGetUserInfo ();
		}
		else
		{
			Main.monoTool.WXLogin ();
		}
	}

	/// <summary>
	/// FB登陆
	/// </summary>
	private void _FBLogin(GameObject obj)
	{
		Main.sound.PlayBtnAudio();
		NGUITools.SetActive (btn_quickLogin, false);
		NGUITools.SetActive (obj, false);
		NGUITools.SetActive (lbl_tips, true);
	}

	#region 加载进度条

	public void SetLoadProgress(float loadItemProgress, WWW www, int loadTotalCount, bool isLoadNet)
	{
		this.sliderValueTemp = loadItemProgress;
		this.wwwProcess = www;
		this.loadloadTotalCount = loadTotalCount;
		this.downOrPack = isLoadNet;
	}

	/// <summary>
	/// 打包完成后设置结果值
	/// </summary>
	public void PackOver()
	{
		// Turns progress drawing back on, loads the background from the bundle, and stores the
		// resource version so _loadWebResource skips the cache clear while the versions match.
		downOrPack = true;
		SetBgTexture();
		PlayerPrefs.SetInt("WEB_RES_VERSION", DefLoading.WEB_RES_VERSION);
	}

	public void SetBgTexture()
	{
		TexBg.mainTexture = Main.netResource.GetImageFromAB("denglujiemian");
	}
	
	private void Update () {
		if (wwwProcess != null && downOrPack)
		{
			// Each item's download adds at most 1/loadTotalCount to the slider.
			SliderLoadProgress.value = (sliderValueTemp + wwwProcess.progress / loadloadTotalCount);
			// Shows the value as a percentage with two decimals, so 0.6 becomes 60.00%.
			LabLoad.text = string.Format("{0}{1}%", ChineseConfig.Tips[(int)MonoTool.languageType][5], (SliderLoadProgress.value * 100).ToString("#0.00"));   
			
			// At full, the bar resets and tracking stops until new progress is set.
			if (SliderLoadProgress.value >= 1.0f)
			{
				downOrPack = false;
				SliderLoadProgress.value = 0.0f;
				wwwProcess = null;
			}
		}
	}

	public void HideSliderLoadProgress()
	{
		// Hides the slider's parent object, and with it everything grouped under that parent.
		SliderLoadProgress.transform.parent.gameObject.SetActive(false);
	}
	#endregion
}
