using UnityEngine;

/// <summary>
/// Sits on the persistent GameObject of the first scene and holds what the rest of the code reads
/// through Main.xxx.
/// </summary>
public class Main : MonoBehaviour
{
	public static SceneManager scene;
	public static DataManager data;
	public static ConfigManager config;
	public static MonoTool monoTool;
	public static CmdManager cmd;
	public static NetworkResources netResource;
	public static SoundManager sound;
	public static UiTips tips;
	public static Guide guide;
	public static NetManager net;
	public static LoadingConfig loading;
	public static GameVersion version;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		config = new ConfigManager();
		cmd = new CmdManager();
		net = new NetManager();
		guide = new Guide();
		data = new DataManager();
		scene = new SceneManager();
		sound = new SoundManager(gameObject);
		loading = new LoadingConfig();
		version = new GameVersion();
		monoTool = GetComponent<MonoTool>();
		netResource = GetComponent<NetworkResources>();
		tips = GetComponent<UiTips>();
	}

	void Update()
	{
		net.Run(Time.time);
		if (scene.currentScene != null)
		{
			scene.currentScene.Run(Time.time);
		}
	}
}
