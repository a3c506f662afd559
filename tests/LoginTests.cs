using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The login variants, heartbeat, reconnect and logout, from the Player's start.</summary>
public class LoginTests
{
	/// <summary>A stand-in server of account logins (loginType 1): the login scene waits on its choices.</summary>
	static Harness AccountServer(string more = null, string value = null)
	{
		// The pair goes into the server process's environment, not the Player's. The Players of
		// this harness still get only the env that Harness builds.
		var env = new Dictionary<string, string> { ["GAME_SERVER_LOGIN_TYPE"] = "1" };
		// more names one extra server setting. When it is null the server gets only the login
		// type.
		if (more != null) env[more] = value;
		return new Harness(env);
	}

	/// <summary>
	/// again goes into the second password field, so a test can pass an unequal pair. The final
	/// show prints the scene reached after the 5 second wait.
	/// </summary>
	static string[] Register(string name, string password, string again)
	{
		return new[] { "wait 3", "click btnRegister", "type objRegisterArea/inputAccount " + name, "type objRegisterArea/inputPassword " + password,
			"type objRegisterArea/inputPassword2 " + again, "click btnConfirmRegister", "wait 5", "show" };
	}

	/// <summary>
	/// Only the Player's data moves, to a subfolder of the same folder, so the next Play starts
	/// without earlier prefs or saved account while the server keeps its accounts. The change stays
	/// in env for every later Play of this harness.
	/// </summary>
	static void FreshDevice(Harness game) { game.env["GAME_PERSISTENT_DATA_PATH"] = Path.Combine(game.dataPath, "other-device"); }

	[Fact]
	public void AccountLoginRefusesAWrongPasswordLogsInAndTheSavedAccountLogsInByItself()
	{
		using var game = AccountServer();
		game.env["GAME_LOG"] = "1";
		// The second Play types nothing but waits, so reaching the lobby there can only come from
		// the account the first Play saved.
		Assert.Contains("scene SceneUi", game.Play(Register("alice", "pw1", "pw1")));
		string again = game.Play("wait 5", "show");
		Assert.Contains("使用本地保存的账户信息登陆,账号:alice", again);
		Assert.Contains("scene SceneUi", again);
		FreshDevice(game);
		// On a fresh device the wrong password is confirmed and shown after half a second. The
		// right one is then typed over it in the same session.
		string output = game.Play("wait 3", "click btnLogin", "type objLoginArea/inputAccount alice", "type objLoginArea/inputPassword nope",
			"click btnConfirmLogin", "wait 0.5", "show", "type objLoginArea/inputPassword pw1", "click btnConfirmLogin", "wait 5", "show");
		// The failure tip must be found, and the lobby scene must come after it.
		int tip = output.IndexOf("labMsg: 登陆失败"), lobby = output.IndexOf("scene SceneUi");
		Assert.True(tip > 0 && lobby > tip, output);
	}

	[Fact]
	public void RegisterRefusesEmptyAndUnequalFieldsThenMakesTheAccountAndLogsIn()
	{
		using var game = AccountServer();
		// The first three confirms fail in turn: nothing typed, then only the account, then
		// unequal passwords a and b. The fourth confirm has both fields equal to a.
		string output = game.Play("wait 3", "click btnRegister", "click btnConfirmRegister", "type objRegisterArea/inputAccount bob",
			"click btnConfirmRegister", "type objRegisterArea/inputPassword a", "type objRegisterArea/inputPassword2 b", "click btnConfirmRegister",
			"wait 1", "show", "type objRegisterArea/inputPassword2 a", "click btnConfirmRegister", "wait 5", "show");
		int empty = output.IndexOf("账号不可为空"), noPassword = output.IndexOf("密码不可为空"), unequal = output.IndexOf("两次密码输入不一致");
		// Each tip must come after the previous one, matching the order of the failed confirms.
		Assert.True(empty > 0 && noPassword > empty && unequal > noPassword, output);
		Assert.True(output.IndexOf("scene SceneLogin") < output.IndexOf("scene SceneUi"), output);
	}

	[Fact]
	public void RegisteringATakenNameIsRefused()
	{
		using var game = AccountServer();
		// The first registration takes carol on the server. The second runs on a fresh device so
		// that carol's saved account cannot log in before the register button is pressed.
		game.Play(Register("carol", "x", "x"));
		FreshDevice(game);
		string output = game.Play(Register("carol", "y", "y"));
		Assert.Contains("labMsg: 注册失败", output);
		Assert.Contains("scene SceneLogin", output);
	}

	[Fact]
	public void QuickLoginEntersTheGameWithTheDeviceId()
	{
		using var game = AccountServer();
		game.env["GAME_LOG"] = "1";
		string output = game.Play("wait 3", "click btn_quicklogin", "wait 5", "show");
		Assert.Contains("RtQuickLogin", output);
		Assert.Contains("scene SceneUi", output);
	}

	[Fact]
	public void WeChatLoginSignsInThroughTheSdkAndNamesTheRoleAfterTheUser()
	{
		using var game = AccountServer();
		game.env["GAME_LOG"] = "1";
		// The login area is opened and cancelled before the WeChat button is pressed.
		string output = game.Play("wait 3", "click btnLogin", "click btnCancelLogin", "click btn_wxlogin", "wait 5", "show");
		Assert.Contains("SC_WXLogin", output);
		Assert.Contains("label LabPlayerName: wxwxcode_uid1001", output);
	}

	[Fact]
	public void TraditionalLoginButtonOnlyShowsTheTips()
	{
		using var game = AccountServer();
		game.env["GAME_LOG"] = "1";
		// The same clicks as the WeChat test, but with language 1 the WeChat press must start no
		// WeChat login of any kind, and lbl_tips must be found active.
		game.env["GAME_LANGUAGE"] = "1";
		string output = game.Play("wait 3", "click btnLogin", "click btnCancelLogin", "click btn_wxlogin", "wait 3", "click lbl_tips", "click btn_quicklogin");
		Assert.DoesNotContain("_WXLogin", output);
		Assert.DoesNotContain("no active object lbl_tips", output);
		// The button hides itself and the quick-login button.
		Assert.Contains("no active object btn_quicklogin", output);
	}

	[Fact]
	public void XiaomiAndUcSidLoginsFromTheNativeSideEnterTheGame()
	{
		using var game = AccountServer();
		game.env["GAME_LOG"] = "1";
		// Each native line delivers a platform-side call to SceneLogin with its session or sid
		// argument. The UC run uses a fresh device so Xiaomi's saved login cannot decide it.
		string mi = game.Play("wait 3", "native SceneLogin XiaomiLogin session42", "wait 5", "show");
		Assert.Contains("SC_XiaoMiLogin", mi);
		Assert.Contains("scene SceneUi", mi);
		FreshDevice(game);
		string uc = game.Play("wait 3", "native SceneLogin UCLogin sid42", "wait 5", "show");
		Assert.Contains("SC_UCLogin", uc);
		Assert.Contains("scene SceneUi", uc);
	}

	[Fact]
	public void HeartbeatsAreAnsweredAndADroppedSocketGoesBackToLoginAndInWithEachStageListedOnce()
	{
		// The third heartbeat (16 s after entering) is not answered: the stand-in drops the connection.
		using var game = new Harness(new Dictionary<string, string> { ["GAME_SERVER_DROP_HB"] = "3" });
		game.env["GAME_LOG"] = "1";
		// wait 5 reaches the lobby, and wait 20 spans the unanswered heartbeat and the way back
		// in. The stage button is pressed only then, in the second session.
		string output = game.Play("wait 5", "wait 20", "click pagePve/clickListeners/btnShowStage", "wait 2", "show");
		// Each IndexOf starts from the previous find, so the login and loading matched are the
		// ones after the drop, not those of the first start.
		int drop = output.IndexOf("NetReconnect"), login = output.IndexOf("Start SceneLogin !", drop), loading = output.IndexOf("Start SceneLoading !", login);
		Assert.True(drop > 0 && login > drop && loading > login, output);
		// Two answered heartbeats: no reconnect for a missing answer before the drop.
		Assert.DoesNotContain("[Log] reconnect\n", output.Substring(0, drop));
		// The one show is at the end, after the drop: the second login reached the lobby.
		Assert.Contains("scene SceneUi", output);
		// The second loading's configs replace the first's: the stage list holds each stage once.
		Assert.Single(Regex.Matches(output, "label labStageName: 1.初出茅庐"));
	}

	[Fact]
	public void ThirdFailedLoginClosesTheSessionAndTheClientLogsOut()
	{
		using var game = AccountServer();
		game.env["GAME_LOG"] = "1";
		// Confirm is pressed three times with the same unknown account. The first show falls
		// between the second and third presses, the last one after the third.
		string output = game.Play("wait 3", "click btnLogin", "type objLoginArea/inputAccount nobody", "type objLoginArea/inputPassword bad",
			"click btnConfirmLogin", "wait 0.2", "click btnConfirmLogin", "wait 0.2", "show", "click btnConfirmLogin", "wait 1", "show");
		int logout = output.IndexOf("sdkLogoutCallback");
		// The logout callback must come after the first failure tip and be followed by a new start
		// of the login scene.
		Assert.True(logout > output.IndexOf("labMsg: 登陆失败") && output.IndexOf("Start SceneLogin !", logout) > logout, output);
	}

	[Fact]
	public void TheLanguageSwitchLoadsTheOtherLanguageAndAsksForALoginAndLoggingInAgainReachesTheLobby()
	{
		// The language switch logs out through the SDK; the data of the first login must not answer the second.
		using var game = AccountServer();
		// After registering erin, the steps open the settings tab and press FontStyle, which is
		// the language switch, then log in again by hand.
		var steps = new List<string>(Register("erin", "pw", "pw")) { "click topBar/objClick/BtnPlayer", "wait 1", "click togListeners/tabSetting", "wait 1",
			"click uiSetting/objClick/FontStyle", "wait 5", "show", "click btnLogin", "type objLoginArea/inputAccount erin", "type objLoginArea/inputPassword pw",
			"click btnConfirmLogin", "wait 5", "show" };
		// Splitting on the echoed show command leaves the text before the first show at index 0.
		// So shows[1] is Register's show, shows[2] follows the switch and shows[3] follows the
		// second login.
		string[] shows = game.Play(steps.ToArray()).Split("> show");
		Assert.Contains("scene SceneLogin", shows[2]);
		Assert.Contains("scene SceneUi", shows[3]);
		// The config file of language 1 must be in the Player's data folder.
		Assert.True(File.Exists(Path.Combine(game.dataPath, "XMLConfig", "language_config1.xml")));
	}

	[Fact]
	public void SdkLogoutClearsThePrefsAndTheNextStartAsksForALogin()
	{
		using var game = AccountServer();
		game.env["GAME_LOG"] = "1";
		// The logout callback is delivered from the platform side once the registration has
		// reached the lobby.
		var steps = new List<string>(Register("dave", "pw", "pw")) { "native Main sdkLogoutCallback", "show" };
		string output = game.Play(steps.ToArray());
		// Only the output after the callback's text is searched, so the login scene of the first
		// start cannot satisfy this check.
		Assert.Contains("scene SceneLogin", output.Substring(output.IndexOf("sdkLogoutCallback")));
		Assert.DoesNotContain("dave", File.ReadAllText(Path.Combine(game.dataPath, "PlayerPrefs.txt")));
		// The next start must not log in from saved data, and it must find btnLogin active.
		string next = game.Play("wait 3", "click btnLogin", "show");
		Assert.DoesNotContain("使用本地保存的账户信息登陆", next);
		Assert.DoesNotContain("no active object btnLogin", next);
	}
}
