// Stand-in for the Unity engine (services): Time, Debug, Application, PlayerPrefs, Resources, AssetBundle, WWW, Screen, Input, Camera and the plain components the code reaches.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum LogType { Error, Log, Exception }
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, Android }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum KeyCode { Escape = 27 }

	public static class Time
	{
		public static float time;
		public static float deltaTime;
	}

	public static class Debug
	{
		static readonly bool quiet = Environment.GetEnvironmentVariable("GAME_LOG") == "0";
		static void Emit(string text, string stack, LogType type)
		{
			// Text goes to standard error, and plain logs are dropped when GAME_LOG is 0 while
			// errors and exceptions still print; Unity writes to its own console and log file.
			if (!quiet || type == LogType.Error || type == LogType.Exception) Console.Error.WriteLine("[" + type + "] " + text);
			Application.logCallback?.Invoke(text, stack ?? "", type);
		}
		public static void Log(object message) { Emit(message == null ? "Null" : message.ToString(), null, LogType.Log); }
		public static void LogError(object message) { Emit(message?.ToString(), null, LogType.Error); }
		public static void LogException(Exception e) { Emit(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace, e.StackTrace, LogType.Exception); }
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		internal static LogCallback logCallback;
		public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int targetFrameRate = -1;
		public static string loadedLevelName;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string persistentDataPath = Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "game-client");
		public static string dataPath = AppContext.BaseDirectory;
		public static bool isQuitting;
		/// <summary>
		/// Only a flag is set here; Unity's Quit ends the player.
		/// </summary>
		public static void Quit() { isQuitting = true; }
		/// <summary>
		/// The address is only logged, not opened as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void LoadLevel(string name) { Engine.LoadScene(name); }
	}

	/// <summary>Kept in a file under Application.persistentDataPath, one "key\ttype\tvalue" line each.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] p = line.Split('\t');
						if (p.Length < 3) continue;
						string v = Uri.UnescapeDataString(p[2]);
						values[Uri.UnescapeDataString(p[0])] = p[1] == "i" ? int.Parse(v) : p[1] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
					}
				return values;
			}
		}
		/// <summary>
		/// Every change is written to the file at once; Unity keeps changes in memory until Save is
		/// called or the application quits.
		/// </summary>
		static void Set(string key, object value) { Values[key] = value; Save(); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t"
				+ Uri.EscapeDataString(Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture))));
		}
	}

	/// <summary>Prefabs and art are not here: each path loads as one blank placeholder asset, kept per path.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		public static Object Load(string path) { return Load(path, typeof(GameObject)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			string key = type.Name + ":" + path;
			if (!loaded.TryGetValue(key, out Object o) || !o)
				loaded[key] = o = Asset(path.Substring(path.LastIndexOf('/') + 1), type);
			return o;
		}
		internal static Object Asset(string name, Type type)
		{
			if (type == typeof(GameObject) || type == typeof(Object)) return new GameObject(name, false) { placeholder = true };
			var o = (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return o;
		}
	}

	/// <summary>
	/// Asset bundles are blank: the bundle's bytes list its asset paths, one a line, and it holds the prefabs the host's art gives
	/// it (Engine.Bundled); every other named asset loads as a placeholder. LoadAsset takes a name with or without folder and
	/// extension and the asset is named without them, as in Unity.
	/// </summary>
	public class AssetBundle : Object
	{
		readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		string[] names;
		internal static AssetBundle Load(string name, byte[] bytes)
		{
			var b = new AssetBundle { name = name, names = System.Text.Encoding.UTF8.GetString(bytes ?? new byte[0]).Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries) };
			if (Engine.Bundled != null) foreach (GameObject go in Engine.Bundled(name)) b.assets[typeof(GameObject).Name + ":" + go.name] = go;
			b.names = b.names.Concat(b.assets.Keys.Select(k => k.Substring(k.IndexOf(':') + 1))).ToArray();
			return b;
		}
		public static AssetBundle CreateFromFile(string path) { return File.Exists(path) ? Load(Path.GetFileName(path), File.ReadAllBytes(path)) : null; }
		public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
		public Object LoadAsset(string name, Type type)
		{
			name = Path.GetFileNameWithoutExtension(name);
			// A name not in the bundle still yields a placeholder, where Unity's LoadAsset gives
			// null.
			if (!assets.TryGetValue(type.Name + ":" + name, out Object o)) assets[type.Name + ":" + name] = o = Resources.Asset(name, type);
			return o;
		}
		public string[] GetAllAssetNames() { return names; }
	}

	/// <summary>Real HTTP, and files (file://) read from disk. GAME_HTTP_REDIRECT sends every http and https request to that base (this machine's game-server stand-in), whatever host the code names.</summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		static readonly List<WWW> pending = new List<WWW>();
		readonly Task task;
		public string url { get; private set; }
		public bool isDone { get; private set; }
		public string error { get; private set; }
		public byte[] bytes { get; private set; }
		public string text { get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes); } }
		/// <summary>
		/// Only 0 or 1 is reported; Unity's progress moves through fractions as data arrives.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		/// <summary>
		/// Each read gives a new blank 2×2 texture; Unity decodes the downloaded image.
		/// </summary>
		public Texture2D texture { get { return new Texture2D(2, 2) { name = Path.GetFileName(url) }; } }
		public AssetBundle assetBundle { get { return error == null ? AssetBundle.Load(Path.GetFileName(new Uri(url).AbsolutePath), bytes) : null; } }

		public WWW(string url)
		{
			this.url = url;
			pending.Add(this);
			task = Uri.TryCreate(url, UriKind.Absolute, out Uri u) && u.IsFile ? Read(u.LocalPath) : Fetch(Redirect(url));
		}
		static string Redirect(string url)
		{
			string to = Environment.GetEnvironmentVariable("GAME_HTTP_REDIRECT");
			if (string.IsNullOrEmpty(to) || !Uri.TryCreate(url, UriKind.Absolute, out Uri u) || (u.Scheme != Uri.UriSchemeHttp && u.Scheme != Uri.UriSchemeHttps)) return url;
			return to.TrimEnd('/') + u.PathAndQuery;
		}
		Task Read(string path)
		{
			if (File.Exists(path)) bytes = File.ReadAllBytes(path); else error = "Couldn't open file " + path;
			return Task.CompletedTask;
		}
		async Task Fetch(string address)
		{
			try
			{
				HttpResponseMessage r = await client.GetAsync(address);
				bytes = await r.Content.ReadAsByteArrayAsync();
				if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e) { error = e.Message; }
		}
		/// <summary>
		/// The version is ignored and nothing is cached; Unity keeps the bundle in its cache by
		/// version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		/// <summary>Requests finish between frames, so a run repeats whatever the wall time a request takes.</summary>
		internal static void WaitPending()
		{
			foreach (WWW w in pending.ToArray())
			{
				w.task.Wait(TimeSpan.FromSeconds(15));
				w.isDone = true;
				if (!w.task.IsCompleted) w.error = "timeout";
				pending.Remove(w);
			}
		}
		public void Dispose() { }
	}

	public static class Caching { public static bool CleanCache() { return true; } }

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	/// <summary>No touches and no mouse: clicks come from the host through UICamera.</summary>
	public static class Input
	{
		public static int touchCount { get { return 0; } }
		/// <summary>Where the pointer is on the screen: set by the host while it raises a press or drag.</summary>
		public static Vector3 mousePosition { get; set; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				Camera c = Object.FindObjectOfType<Camera>();
				// Any camera found is taken, and one is made if none exists; Unity's main is the
				// first enabled camera tagged MainCamera, or null.
				if (c == null) { var go = new GameObject("Main Camera") { tag = "MainCamera" }; c = go.AddComponent<Camera>(); }
				return c;
			}
		}
		public Vector3 WorldToScreenPoint(Vector3 p) { return transform.InverseTransformPoint(p) + new Vector3(Screen.width / 2f, Screen.height / 2f, 0f); }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return transform.TransformPoint(p - new Vector3(Screen.width / 2f, Screen.height / 2f, 0f)); }
	}

	public class Texture : Object { public int width = 2, height = 2; }
	public class Texture2D : Texture { public Texture2D() { } public Texture2D(int w, int h) { width = w; height = h; } }
	public class Shader : Object { public static Shader Find(string name) { return new Shader { name = name }; } }
	public class Material : Object { public Texture mainTexture = new Texture2D(); public Color color = Color.white; }
	public class AudioClip : Object { public float length; }
	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool mute;
		public void Stop() { }
		public void PlayOneShot(AudioClip c) { }
	}
	public class Renderer : Component { public Material material = new Material(); public int sortingOrder; }
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public Color color = Color.white; }
	public class ParticleSystem : Component { }
	public class Collider : Component { public bool enabled = true; }
	public class BoxCollider : Collider { public Vector3 size = Vector3.one; public Vector3 center = Vector3.zero; }
	public struct RaycastHit { public Collider collider; }

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	/// <summary>A curve through its keys, cubic Hermite between neighbours as Unity evaluates it.</summary>
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0f;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				Keyframe a = keys[i - 1], b = keys[i];
				if (t > b.time) continue;
				float dt = b.time - a.time, s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
				return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
			}
			return keys[keys.Length - 1].value;
		}
	}

	/// <summary>The immediate-mode GUI draws nothing here (no renderer) and no button is ever pressed.</summary>
	public class GUIStyleState { public Color textColor; }
	public class GUIStyle { public GUIStyleState normal = new GUIStyleState(); public int fontSize; }
	public static class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static bool Button(Rect position, string text) { return false; }
	}
}
