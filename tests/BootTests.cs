using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>J1-J3: from the Player's start through the SDK login and loading to the lobby.</summary>
public class BootTests
{
	[Fact]
	public void SdkLoginReachesTheLoadingScene()
	{
		using var game = new Harness();
		game.env["GAME_LOG"] = "1";
		string output = game.Play("wait 2");
		int init = output.IndexOf("initSDK"), login = output.IndexOf("sdkLoginCallback"), loading = output.IndexOf("Start SceneLoading");
		Assert.True(init >= 0 && init < login && login < loading, output);
	}

	[Fact]
	public void LoadingCachesEveryConfigAndCreatesTheRole()
	{
		using var game = new Harness();
		game.env["GAME_LOG"] = "1";
		string output = game.Play("wait 5");
		Assert.Contains("创建角色成功", output);
		string cache = Path.Combine(game.dataPath, "XMLConfig");
		// Every config file but the other language's.
		Assert.Equal(Directory.GetFiles(Path.Combine(Harness.Root, "002_VALBEZA", "Xml")).Length - 1, Directory.GetFiles(cache).Length);
	}

	[Fact]
	public void FirstStartCreatesARoleAndOpensTheLobbyWithItsNameAndGold()
	{
		using var game = new Harness();
		string output = game.Play("wait 5", "show");
		Assert.Contains("scene SceneUi", output);
		Assert.Contains("label LabPlayerName: Player1", output);
		Assert.Contains("label LabGold: 1000", output);
	}

	[Fact]
	public void ClosedServerShowsItsStatusTip()
	{
		using var game = new Harness(new Dictionary<string, string> { ["GAME_SERVER_STATUS"] = "3" });
		string output = game.Play("wait 3", "show");
		Assert.Contains(ChineseConfig.ServerTips[0][3], output);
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
