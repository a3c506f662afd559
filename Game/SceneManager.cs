using UnityEngine;

/// <summary>
/// Keeps the scene that is running and changes between the game's Unity scenes. Each scene
/// registers itself here in its own Start.
/// </summary>
public class SceneManager
{
	public SceneLogin login;
	public SceneLoading loading;
	public SceneUi ui;
	public SceneFight fight;
	public SceneFightPVE fightPVE;
	public SceneBase currentScene;
	public DefScene.SceneState LastScene = DefScene.SceneState.LOGIN;

	// The first scene is the login scene, which the host makes without a state change.
	private DefScene.SceneState state = DefScene.SceneState.LOGIN;

	/// <summary>
	/// The lobby pages (MAIN, INDEX, CHAPTER, SKILL ...) all live in SceneUi.
	/// </summary>
	public void ChangeSceneState(DefScene.SceneState _state)
	{
		LastScene = state;
		state = _state;
		if (currentScene != null)
		{
			currentScene.Destroy();
			Object.DestroyImmediate(currentScene.gameObject);
		}
		login = null;
		loading = null;
		ui = null;
		fight = null;
		fightPVE = null;
		currentScene = null;
		// UiSetting destroys the config on a language switch; the next load fills a new one.
		if (Main.config.language == null) Main.config = new ConfigManager();
		// Back at the login scene the whole start runs again (the account read from PlayerPrefs, the loading counts of fresh replies).
		if (_state == DefScene.SceneState.LOGIN) Main.data = new DataManager();

		switch (_state)
		{
			case DefScene.SceneState.LOGIN: Application.LoadLevel("SceneLogin"); break;
			case DefScene.SceneState.LOADING: Application.LoadLevel("SceneLoading"); break;
			case DefScene.SceneState.FIGHT: Application.LoadLevel("SceneFight"); break;
			case DefScene.SceneState.PVE: Application.LoadLevel("SceneFightPVE"); break;
			default: Application.LoadLevel("SceneUi"); break;
		}
	}
}
