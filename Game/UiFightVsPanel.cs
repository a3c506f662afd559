/*
 * Plays the versus intro before a fight as a chain of timed Invoke calls. Init fills both sides'
 * portraits and names. ShowReady runs 0.35 s later and slides both sides in. ShowGO runs 1.3 s
 * after that, pushing both sides apart while fading them, and VSStartInfo follows after 0.25 s.
 * Init reads player data from Main.scene.fight when it exists and otherwise from fightPVE. In PVE,
 * VSStartInfo ends the panel immediately; otherwise it shows the mask and the first mover's effect
 * for two seconds before VSEnd ends the panel. Invoke takes the method names as strings, so
 * renaming these methods breaks the chain without a compile error.
 */
using UnityEngine;

public class UiFightVsPanel : MonoBehaviour {

	public GameObject objNpc;
	public GameObject objPlayer;

	public GameObject vs;

	public UITexture playerHeadIcon;
	public UITexture playerHeadIconShadow;
	public UITexture npcHeadIcon;
	public UITexture npcHeadIconShadow;

	public UILabel playerNameLabel;
	public UILabel npcNameLabel;

	public GameObject playerActionEffect;
	public GameObject npcActionEffect;

	public GameObject mask;

	/// <summary>
	/// Only switched off in the non-PVE path of VSStartInfo.
	/// </summary>
	public GameObject[] needHideObj;

	public void Init(){
		if(Main.scene.fight != null){
			DefFight.FightPlayerData playerData = Main.scene.fight.data.GetPlayerData(DefFight.Controller.PLAYER);
			DefFight.FightPlayerData npcData = Main.scene.fight.data.GetPlayerData(DefFight.Controller.NPC);

			// NpcPosDic supplies the full local position for the head icon, keyed by the head icon
			// id.
			playerHeadIcon.transform.localPosition = Main.monoTool.NpcPosDic[playerData.headIcon];
			playerHeadIcon.mainTexture = Main.netResource.GetImageFromAB("people_" + playerData.headIcon);
			// The shadow reuses the same texture, and both are then resized to that texture's
			// pixel size.
			playerHeadIconShadow.mainTexture = playerHeadIcon.mainTexture;
			playerHeadIcon.MakePixelPerfect();
			playerHeadIconShadow.MakePixelPerfect();

			playerNameLabel.text = playerData.playerName;
			// The label's first child must carry a UILabel, and it is given the same text.
			playerNameLabel.transform.GetChild(0).GetComponent<UILabel>().text = playerNameLabel.text;

			npcHeadIcon.transform.localPosition = Main.monoTool.NpcPosDic[npcData.headIcon];
			npcHeadIcon.mainTexture = Main.netResource.GetImageFromAB("people_" + npcData.headIcon);
			npcHeadIconShadow.mainTexture = npcHeadIcon.mainTexture;
			npcHeadIcon.MakePixelPerfect();
			npcHeadIconShadow.MakePixelPerfect();

			npcNameLabel.text = npcData.playerName;
			npcNameLabel.transform.GetChild(0).GetComponent<UILabel>().text = npcNameLabel.text;
		}else{
			PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.PLAYER);
			PVEDef.PlayerData npcData = Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.NPC);
			
			playerHeadIcon.transform.localPosition = Main.monoTool.NpcPosDic[playerData.headIcon];
			playerHeadIcon.mainTexture = Main.netResource.GetImageFromAB("people_" + playerData.headIcon);
			playerHeadIconShadow.mainTexture = playerHeadIcon.mainTexture;
			playerHeadIcon.MakePixelPerfect();
			playerHeadIconShadow.MakePixelPerfect();
			
			playerNameLabel.text = playerData.name;
			playerNameLabel.transform.GetChild(0).GetComponent<UILabel>().text = playerNameLabel.text;
			
			npcHeadIcon.transform.localPosition = Main.monoTool.NpcPosDic[npcData.headIcon];
			npcHeadIcon.mainTexture = Main.netResource.GetImageFromAB("people_" + npcData.headIcon);
			npcHeadIconShadow.mainTexture = npcHeadIcon.mainTexture;
			npcHeadIcon.MakePixelPerfect();
			npcHeadIconShadow.MakePixelPerfect();
			
			npcNameLabel.text = npcData.name;
			npcNameLabel.transform.GetChild(0).GetComponent<UILabel>().text = npcNameLabel.text;
		}

		// Invoke takes the name of the next step as a string.
		Invoke("ShowReady", 0.35f);
	}

	public void ShowReady(){
		vs.SetActive(true);

		objNpc.SetActive(true);
		// Each side needs a TweenPosition component, which plays forward from its own configured
		// from/to values.
		objNpc.GetComponent<TweenPosition>().PlayForward();

		objPlayer.SetActive(true);
		objPlayer.GetComponent<TweenPosition>().PlayForward();

		Invoke("ShowGO", 1.3f);
	}

	public void ShowGO(){
		float move = 0.25f;

		// The icon's grandparent is the object that gets moved and faded.
		GameObject playerObj = playerHeadIcon.transform.parent.parent.gameObject;
		
		// These tweens are added at run time and start from the current local position. The player
		// goes to x -300 and the npc to x +300, and both fade from 1 to 0 over 0.25 s.
		TweenPosition tp1 = playerObj.AddComponent<TweenPosition>();
		tp1.from = playerObj.transform.localPosition;
		tp1.to = new Vector3(-300, 0, 0);
		tp1.duration = move;
		tp1.enabled = true;
		
		TweenAlpha alt1 = playerObj.AddComponent<TweenAlpha>();
		alt1.from = 1;
		alt1.to = 0;
		alt1.duration = move;
		alt1.enabled = true;
		
		GameObject npcObj = npcHeadIcon.transform.parent.parent.gameObject;
		
		TweenPosition tp2 = npcObj.AddComponent<TweenPosition>();
		tp2.from = npcObj.transform.localPosition;
		tp2.to = new Vector3(300, 0, 0);
		tp2.duration = move;
		tp2.enabled = true;
		
		TweenAlpha alt2 = npcObj.AddComponent<TweenAlpha>();
		alt2.from = 1;
		alt2.to = 0;
		alt2.duration = move;
		alt2.enabled = true;

		// The delay equals the tween duration, so the hand-off happens as the fade finishes.
		Invoke("VSStartInfo", move);
	}

	public void VSStartInfo(){
		if(Main.scene.fightPVE != null){
			Main.scene.fightPVE.res.fightInfo.EndVsPanel();
		}else{
			foreach(GameObject obj in needHideObj)
				obj.SetActive(false);
			
			mask.SetActive(true);
			
			float time = 2.0f;
			
			// Shows the player's effect when the first mover's id equals the local character's ID,
			// and the npc's effect otherwise.
			if(Main.data.readyFight.GetFirstActive() == Main.data.character.ID){
				playerActionEffect.SetActive(true);
			}else{
				npcActionEffect.SetActive(true);
			}
			
			Invoke("VSEnd", time);
		}
	}

	/// <summary>
	/// Hides the mask, then ends the panel through whichever fight scene is present.
	/// </summary>
	public void VSEnd(){
		mask.SetActive(false);

		if(Main.scene.fightPVE != null){
			Main.scene.fightPVE.res.fightInfo.EndVsPanel();
		}else{
			Main.scene.fight.uiObj.fightInfo.EndVsPanel();
		}
	}
}
