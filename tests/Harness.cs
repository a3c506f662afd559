using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

/// <summary>Runs the program from its start: the game-server stand-in and the Player, with typed input.</summary>
public sealed class Harness : IDisposable
{
	static readonly string bin = AppContext.BaseDirectory;
	public static readonly string Root = Path.GetFullPath(Path.Combine(bin, "../../../.."));
	readonly Process server;
	public readonly string dataPath = Directory.CreateTempSubdirectory("game-").FullName;
	public readonly Dictionary<string, string> env = new Dictionary<string, string>();

	/// <summary>Starts the game-server stand-in; a world given is the file it finds kept (the state a test sets itself).</summary>
	public Harness(Dictionary<string, string> serverEnv = null, string world = null)
	{
		var info = Start("GameServer.dll", serverEnv);
		info.Environment["GAME_SERVER_HTTP_PORT"] = "0";
		info.Environment["GAME_SERVER_TCP_PORT"] = "0";
		info.Environment["GAME_SERVER_DATA_PATH"] = Path.Combine(dataPath, "server");
		if (world != null) File.WriteAllText(Directory.CreateDirectory(info.Environment["GAME_SERVER_DATA_PATH"]).FullName + "/world.json", world);
		server = Process.Start(info);
		string[] words = server.StandardOutput.ReadLine().Split(' ');
		env["GAME_HTTP_REDIRECT"] = "http://127.0.0.1:" + words[2];
		env["GAME_PERSISTENT_DATA_PATH"] = dataPath;
		env["GAME_LOG"] = "0";
	}

	static ProcessStartInfo Start(string dll, Dictionary<string, string> env)
	{
		var info = new ProcessStartInfo("dotnet", Path.Combine(bin, dll)) { RedirectStandardOutput = true, RedirectStandardInput = true, RedirectStandardError = true, UseShellExecute = false };
		if (env != null) foreach (var e in env) info.Environment[e.Key] = e.Value;
		return info;
	}

	/// <summary>Runs one Player on the typed lines and returns what it printed.</summary>
	public string Play(params string[] lines) { return Run(env, lines); }

	/// <summary>Runs Players side by side, each with its own SDK uid and data folder; returns what each printed.</summary>
	public string[] PlayTogether(params (string uid, string[] lines)[] players)
	{
		var runs = players.Select(p => new Dictionary<string, string>(env) { ["GAME_SDK_UID"] = p.uid, ["GAME_PERSISTENT_DATA_PATH"] = Path.Combine(dataPath, p.uid) })
			.Zip(players, (e, p) => System.Threading.Tasks.Task.Run(() => Run(e, p.lines))).ToArray();
		return Array.ConvertAll(runs, r => r.Result);
	}

	static string Run(Dictionary<string, string> env, string[] lines)
	{
		using Process player = Process.Start(Start("Player.dll", env));
		var errors = player.StandardError.ReadToEndAsync();
		player.StandardInput.Write(string.Join("\n", lines) + "\nquit\n");
		player.StandardInput.Close();
		string output = player.StandardOutput.ReadToEnd();
		if (!player.WaitForExit(120000)) player.Kill(true);
		return output + errors.Result;
	}

	public void Dispose()
	{
		server.Kill(true);
		server.WaitForExit();
		server.Dispose();
		Directory.Delete(dataPath, true);
	}
}
