using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>From the Player's start through the SDK login and loading to the lobby; a closed server and a wrong protocol version.</summary>
public class BootTests
{
	/// <summary>The start up to the lobby and what the lobby shows at once: the bag's segments in the top bar and the shop page's card groups.</summary>
	[Fact]
	public void FirstStartLogsInThroughTheSdkCachesTheConfigsCreatesTheRoleAndOpensTheLobby()
	{
		using var game = new Harness();
		game.env["GAME_LOG"] = "1";
		string output = game.Play("wait 6", "show");
		int init = output.IndexOf("initSDK"), login = output.IndexOf("sdkLoginCallback"), loading = output.IndexOf("Start SceneLoading");
		Assert.True(init >= 0 && init < login && login < loading, output);
		Assert.Contains("创建角色成功", output);
		// Every config file but the other language's.
		Assert.Equal(Directory.GetFiles(Path.Combine(Harness.Root, "Game", "Xml")).Length - 1, Directory.GetFiles(Path.Combine(game.dataPath, "XMLConfig")).Length);
		Assert.Contains("scene SceneUi", output);
		Assert.Contains("label LabPlayerName: Player1", output);
		Assert.Contains("label LabGold: 1000", output);
		Assert.Contains("label LabSkillSegment: 10", output);
		Assert.Contains("label LabEquipSegment: 5", output);
		foreach (string name in new[] { "一", "二", "三", "四" })
			Assert.Contains("label LabName: 超值卡组" + name, output);
		Assert.Contains("label labMoney: ￥18", output);
	}

	[Fact]
	public void ClosedServerShowsItsStatusTip()
	{
		using var game = new Harness(new Dictionary<string, string> { ["GAME_SERVER_STATUS"] = "3" });
		string output = game.Play("wait 3", "show");
		Assert.Contains(ChineseConfig.ServerTips[0][3], output);
		Assert.Contains("scene SceneLogin", output);
	}

	/// <summary>A server info that cannot be fetched (nothing answers at the address) shows the connection tip.</summary>
	[Fact]
	public void UnreachableServerInfoShowsTheConnectionTip()
	{
		using var game = new Harness();
		game.env["GAME_HTTP_REDIRECT"] = "http://127.0.0.1:1";
		string output = game.Play("wait 3", "show");
		Assert.Contains("label labMsg: " + ChineseConfig.Tips[0][0], output);
		Assert.Contains("scene SceneLogin", output);
	}

	[Fact]
	public void WrongProtocolVersionShowsTheUpdatePanel()
	{
		using var game = new Harness(new Dictionary<string, string> { ["GAME_PROTOCOL_VERSION"] = "1" });
		game.env["GAME_LOG"] = "1";
		string output = game.Play("wait 3", "show");
		Assert.Contains("效验 : False", output);
		Assert.Contains("scene SceneLogin", output);
	}
}
