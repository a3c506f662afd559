/*
 * Spawns floating heal and damage numbers from prefabs, each parented to this transform at a
 * random spot near the player's bar or the npc's bar. The text is set through
 * FightUiPlayerHpBar.SetInfo, and every spawned number gets depth 100. Heal text is prefixed with
 * "+"; damage text is the value exactly as passed, so the caller supplies any sign. Damage calls
 * also play the minus effect on the matching head hp bar of whichever fight scene exists.
 */
using UnityEngine;

public class UiHpBarValueText : MonoBehaviour {

	public GameObject addPlayerPrefab;
	public GameObject addNpcPrefab;
	public GameObject minusPlayerPrefab;
	public GameObject minusNpcPrefab;

	public GameObject minusNpcPrefabEffect;
	public GameObject minusPlayerPrefabEffect;

	const float BASE_XY = 10.0f;

	private int depth = 100;

	// Use this for initialization
	void Awake () {
	
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void AddPlayerHp(int _value){
		if(addPlayerPrefab != null){
			GameObject prefab = Main.monoTool.InstantiateObj(addPlayerPrefab);

			prefab.transform.parent = this.transform;
			prefab.transform.localScale = Vector3.one;
			// The integer Random.Range excludes its upper bound, so x falls within -90..209 and y
			// within -280..-270.
			Vector3 pos = new Vector3((float)60+(float)Random.Range(-150, 150), (float)-280+(float)Random.Range(0, 11), 0);
			prefab.transform.localPosition = pos;

			prefab.GetComponent<FightUiPlayerHpBar>().SetInfo("+" + _value.ToString());

			Main.monoTool.ResetDepth(prefab, depth);
		}
	}

	public void AddNpcHp(int _value){
		if(addNpcPrefab != null){
			GameObject prefab = Main.monoTool.InstantiateObj(addNpcPrefab);

			prefab.transform.parent = this.transform;
			prefab.transform.localScale = Vector3.one;
			// The npc number lands with x in -106..193 and y in 364..374.
			Vector3 pos = new Vector3((float)44+(float)Random.Range(-150, 150), (float)374+(float)Random.Range(-10, 1), 0);
			prefab.transform.localPosition = pos;

			prefab.GetComponent<FightUiPlayerHpBar>().SetInfo("+" + _value.ToString());

			Main.monoTool.ResetDepth(prefab, depth);
		}
	}

	public void minusPlayerHp(int _value){
		if(minusPlayerPrefab != null){
			GameObject prefab = Main.monoTool.InstantiateObj(minusPlayerPrefab);

			prefab.transform.parent = this.transform;
			prefab.transform.localScale = Vector3.one;
			Vector3 pos = new Vector3((float)60+(float)Random.Range(-150, 150), (float)-280+(float)Random.Range(0, 11), 0);
			prefab.transform.localPosition = pos;
			
			prefab.GetComponent<FightUiPlayerHpBar>().SetInfo(_value.ToString());
			Main.monoTool.ResetDepth(prefab, depth);

			// fightPVE is checked first, so the PVP scene's bar is used only when no PVE scene
			// exists.
			if(Main.scene.fightPVE != null){
				Main.scene.fightPVE.res.head.playerHpBar.ShowMinusEffect();
			}else if(Main.scene.fight != null){
				Main.scene.fight.ui.head.playerHpBar.ShowMinusEffect();
			}
		}
	}

	public void minusNpcHp(int _value){
		if(minusNpcPrefab != null){
			GameObject prefab = Main.monoTool.InstantiateObj(minusNpcPrefab);

			prefab.transform.parent = this.transform;
			prefab.transform.localScale = Vector3.one;
			Vector3 pos = new Vector3((float)44+(float)Random.Range(-150, 150), (float)374+(float)Random.Range(-10, 1), 0);
			prefab.transform.localPosition = pos;
			
			prefab.GetComponent<FightUiPlayerHpBar>().SetInfo(_value.ToString());
			Main.monoTool.ResetDepth(prefab, depth);
			if(Main.scene.fightPVE != null){
				Main.scene.fightPVE.res.head.npcHpBar.ShowMinusEffect();
			}else if(Main.scene.fight != null){
				Main.scene.fight.ui.head.npcHpBar.ShowMinusEffect();
			}
		}
	}
}
