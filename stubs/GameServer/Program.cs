// The game-server stand-in: starts the HTTP side and the TCP game protocol on loopback and runs until killed.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int HttpPort, TcpPort, Status, LoginType, DropHeartbeat;
		public static long ProtocolVersion;
		public static string XmlDir;
		public static World World;

		public static void Main()
		{
			HttpPort = int.Parse(Env("GAME_SERVER_HTTP_PORT", "18080"));
			TcpPort = int.Parse(Env("GAME_SERVER_TCP_PORT", "18081"));
			Status = int.Parse(Env("GAME_SERVER_STATUS", "0"));
			// The server-info loginType: 0 the SDK signs in by itself, otherwise the client shows its account login.
			LoginType = int.Parse(Env("GAME_SERVER_LOGIN_TYPE", "0"));
			// A session's heartbeat of this number (0 never) is not answered: the stand-in drops the connection instead.
			DropHeartbeat = int.Parse(Env("GAME_SERVER_DROP_HB", "0"));
			// The version the client writes in CmdLogin.CheckVersion.
			ProtocolVersion = long.Parse(Env("GAME_PROTOCOL_VERSION", "2017005111426"));
			XmlDir = Env("GAME_XML_DIR", null) ?? FindXmlDir();
			// The world's folder: GAME_SERVER_DATA_PATH, by default beside the client's data folder (GAME_PERSISTENT_DATA_PATH, or
			// the Unity stand-in's default) with "-server" after its name, so the same client data starts in the same world.
			string client = Env("GAME_PERSISTENT_DATA_PATH", null) ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-client");
			World = World.Load(Path.Combine(Env("GAME_SERVER_DATA_PATH", null) ?? Path.TrimEndingDirectorySeparator(client) + "-server", "world.json"));

			TcpListener http = new TcpListener(IPAddress.Loopback, HttpPort);
			TcpListener tcp = new TcpListener(IPAddress.Loopback, TcpPort);
			http.Start();
			tcp.Start();
			// A port of 0 takes a free one; the ports in use are the ones printed and served.
			HttpPort = ((IPEndPoint)http.LocalEndpoint).Port;
			TcpPort = ((IPEndPoint)tcp.LocalEndpoint).Port;
			new Thread(() => Accept(http, c => Http.Serve(c))) { IsBackground = true }.Start();
			Console.WriteLine("listening http " + HttpPort + " tcp " + TcpPort);
			Accept(tcp, c => new Session(c).Run());
		}

		static void Accept(TcpListener listener, Action<TcpClient> serve)
		{
			while (true)
			{
				TcpClient c = listener.AcceptTcpClient();
				new Thread(() => serve(c)) { IsBackground = true }.Start();
			}
		}

		static string Env(string name, string fallback)
		{
			string v = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(v) ? fallback : v;
		}

		/// <summary>Walks up from the program until a folder holding Game/Xml, the config XML, is found.</summary>
		static string FindXmlDir()
		{
			for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, "Game", "Xml")))
					return Path.Combine(d.FullName, "Game", "Xml");
			return Path.Combine(Directory.GetCurrentDirectory(), "Game", "Xml");
		}

		/// <summary>The config XML version: the newest file time in the Xml folder, so the client refetches after a change.</summary>
		public static int XmlVersion()
		{
			int v = 1;
			if (Directory.Exists(XmlDir))
				foreach (string f in Directory.GetFiles(XmlDir, "*", SearchOption.AllDirectories))
					v = Math.Max(v, (int)new DateTimeOffset(File.GetLastWriteTimeUtc(f)).ToUnixTimeSeconds());
			return v;
		}
	}
}
