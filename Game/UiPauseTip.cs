/*
 * Pause dialog for fights. Awake wires the close, back, quit and optional restart buttons, each
 * with a click sound. Open shows the dialog and switches off effectLayer and its found children;
 * in PVE it also records the elapsed time and round. Close hides the dialog and reactivates only
 * effectLayer itself, leaving the children switched off. Quitting in PVP sends GameQuit, while in
 * PVE it reports the battle and returns to the UI scene.
 */
using UnityEngine;

public class UiPauseTip : MonoBehaviour {

	public UIEventListener closeListener;
	public UIEventListener backListener;
	public UIEventListener quitListener;
	public UIEventListener restartListener;
	public GameObject effectLayer;
	
	public bool isPVP;

	private float gameTime;
	private int round;

	// Use this for initialization
	void Awake () {
		closeListener.onClick = this.CloseClick;
		Main.monoTool.AddBtnSound(closeListener.gameObject, "Sound/ButtonDown");
		
		backListener.onClick = this.BackClick;
		Main.monoTool.AddBtnSound(backListener.gameObject, "Sound/ButtonDown");
		quitListener.onClick = this.QuitClick;
		Main.monoTool.AddBtnSound(quitListener.gameObject, "Sound/ButtonDown");

		// The restart button is optional, so the wiring is skipped when it is not assigned.
		if(restartListener != null){
			restartListener.onClick = this.RestartClick;
			Main.monoTool.AddBtnSound(restartListener.gameObject, "Sound/ButtonDown");
		}
	}

	void Start () {
		
	}

	void CloseClick(GameObject _obj){
		Close();
	}

	void BackClick(GameObject _obj){
		Close();
	}

	void QuitClick(GameObject _obj){
		Close();

		if(isPVP){
			// PVP quits only send GameQuit; there is no local scene change here.
			Main.cmd.fight.GameQuit();
		}else{
			if(Main.scene.fightPVE != null){
				PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.PLAYER);
				PVEDef.PlayerData npcData = Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.NPC);

				// Uses the round recorded in Open, but asks the controller again for the current
				// time. It then switches to the UI scene state.
				Main.cmd.chapter.FinishBattlePVE(Main.data.readyFight.GetInstanceId(), playerData, npcData, Main.scene.fightPVE.controller.GetPveTime(), round, false, 1);
				Main.scene.ChangeSceneState(DefScene.SceneState.UI);
			}
		}
	}

	void RestartClick(GameObject _obj){
		Close();

		// Restart exists only outside PVP and restarts the ready battle by its ID.
		if(!isPVP){
			Main.cmd.chapter.RestartBattle(Main.data.readyFight.GetBattleData().ID);
		}
	}

	public void Open(){
		transform.gameObject.SetActive(true);

		Transform[] ts = effectLayer.GetComponentsInChildren<Transform>();
		foreach(Transform t in ts){
			t.gameObject.SetActive(false);
		}
		effectLayer.SetActive(false);

		if(!isPVP && Main.scene.fightPVE != null){
			gameTime = Main.scene.fightPVE.controller.GetPveTime();
			Debug.Log("open pause gameTime : " + gameTime);
			// The round is only recorded when PVE is active; QuitClick reads it for the report.
			round = Main.scene.fightPVE.controller.GetRound();
		}
	}

	void Close(){
		transform.gameObject.SetActive(false);
		effectLayer.SetActive(true);
	}
}
