/*
 * Runs a tap-through dialogue sequence over the fight screen, either before a battle (StartPlot,
 * which reads the ready battle's plot data) or between actions (StartRoundPlot, which takes a
 * prepared list). Each entry is a '-'-separated record that ShowPlot draws in the top or bottom
 * tip. Each click on the background drops the front entry and shows the next one. When the list
 * runs out, a round sequence calls the PVE controller's EndActionPlot. A starting sequence may
 * first show a gem panel built from the battle's gem data, and it only calls the controller's
 * EndPlot once that panel is dismissed. plotType records which sequence is running, so the shared
 * click handler knows which ending to take.
 */
using UnityEngine;
using System.Collections.Generic;

public class UiFightPlot : MonoBehaviour {

	/// <summary>
	/// Local position of the gem instance inside the gem panel background, applied in ShowGemPlot.
	/// </summary>
	private const float GEM_PLOT_X = 0.0f;
	private const float GEM_PLOT_Y = 75.0f;

	public UIEventListener bg;

	public GameObject bottomTip;
	public UITexture bottomTexture;
	public UILabel bottomNameLabel;
	public UILabel bottomDesLabel;

	public GameObject topTip;
	public UITexture topTexture;
	public UILabel topNameLabel;
	public UILabel topDesLabel;

	public GameObject gemPlotObj;
	public UIEventListener gemPlotBg;
	public UILabel gemPlotLabel;

	/// <summary>
	/// Pending entries, with index 0 being the one on screen. StartRoundPlot stores the caller's
	/// list object itself, so the removals in PlotClick also shrink the caller's list.
	/// </summary>
	List<string> plotList = new List<string>();
	/// <summary>
	/// Expected as "type-text" by ShowGemPlot; null, empty or "0" means the starting sequence has
	/// no gem panel.
	/// </summary>
	string gemPlotData;

	private PlotType plotType;

	private enum PlotType{
		START,
		ROUND,
		NULL
	}

	/// <summary>
	/// The NpcPosDic x offset is added to each portrait only once for the life of this component,
	/// so later portraits keep the first offset.
	/// </summary>
	private bool topTextureInit = false;
	private bool bottomTextureInit = false;

	// Use this for initialization
	void Start () {
	
	}

	public void StartPlot(){
		plotType = PlotType.START;

		bg.gameObject.SetActive(true);
		bg.GetComponent<Collider>().enabled = true;
		// The handler is attached before the list is checked; the end paths detach it again when
		// there is nothing to show.
		bg.onClick = this.PlotClick;

		DefChapter.BattleData battleData = Main.data.readyFight.GetBattleData();
		// The battle's plot data holds one comma-separated entry per dialogue step.
		plotList = Main.monoTool.CutString(battleData.plotData, ',');
		gemPlotData = battleData.gemPlot;

		// With no entries the sequence ends at once, so the controller still gets its EndPlot
		// call.
		if(plotList != null && plotList.Count > 0){
			ShowPlot();
		}else{
			EndPlot();
		}
	}

	void EndPlot(){
		plotType = PlotType.NULL;
		HidePlot();
		Main.scene.fightPVE.controller.EndPlot();
	}

	/// <summary>
	/// Only tears down the dialogue layer; it does not notify the controller, which lets PlotClick
	/// hide it while the gem panel is still pending.
	/// </summary>
	void HidePlot(){
		bg.onClick = null;
		bg.GetComponent<Collider>().enabled = false;
		bg.gameObject.SetActive(false);

		bottomTip.SetActive(false);
		topTip.SetActive(false);
	}

	public void StartRoundPlot(List<string> _dataList){
		plotType = PlotType.ROUND;

		bg.gameObject.SetActive(true);
		bg.GetComponent<Collider>().enabled = true;
		bg.onClick = this.PlotClick;

		// A null or empty list falls straight through to EndRoundPlot, which detaches the click
		// handler it just attached.
		plotList = _dataList;

		if(plotList != null && plotList.Count > 0){
			ShowPlot();
		}else{
			EndRoundPlot();
		}
	}
	
	void EndRoundPlot(){
		plotType = PlotType.NULL;

		bg.onClick = null;
		bg.GetComponent<Collider>().enabled = false;
		bg.gameObject.SetActive(false);
		
		bottomTip.SetActive(false);
		topTip.SetActive(false);
		// A round sequence reports through EndActionPlot, whereas the starting sequence uses
		// EndPlot.
		Main.scene.fightPVE.controller.EndActionPlot();
	}

	void PlotClick(GameObject obj){
		// The handler is only attached while an entry is showing, so the list is non-empty when
		// the front entry is removed here.
		plotList.RemoveAt(0);

		if(plotList != null && plotList.Count > 0){
			ShowPlot();
		}else{
			if(plotType == PlotType.START){
				if(gemPlotData != null && gemPlotData != string.Empty && gemPlotData != "0"){
					// The dialogue layer is hidden; EndPlot waits until the gem panel is
					// dismissed in HideGemPlot, or comes at once if it cannot be shown.
					HidePlot();
					ShowGemPlot();
				}else{
					EndPlot();
				}
			}else if(plotType == PlotType.ROUND){
				EndRoundPlot();
			}
		}
	}

	void ShowPlot(){
		// Fields are name, text, portrait id, direction and tip flag. For example, "X-Hello-7-2-1"
		// puts "X" and "Hello" in the bottom tip with the image "people_7". An entry with fewer
		// than five fields changes nothing and leaves the previous tip on screen.
		List<string> oneData = Main.monoTool.CutString(plotList[0], '-');

		if(oneData != null && oneData.Count >= 5){
			// A tip flag of 0 hides both tips, but a direction of 1 or 2 reopens one of them
			// below. Both fields go through int.Parse, which throws on non-numeric text.
			int tipIndex = int.Parse(oneData[4]);
			if(tipIndex == 0){
				bottomTip.SetActive(false);
				topTip.SetActive(false);
			}
			
			int direct = int.Parse(oneData[3]);

			Texture texture = Main.netResource.GetImageFromAB("people_"+oneData[2]);

			// With no image, both portraits are hidden, so a stale picture from an earlier entry
			// does not stay visible.
			if(texture == null){
				topTexture.gameObject.SetActive(false);
				bottomTexture.gameObject.SetActive(false);
			}

			if(direct == 1){//在上边
				topTip.SetActive(true);
				bottomTip.SetActive(false);

				if(topDesLabel != null){
					topDesLabel.text = oneData[1];
				}

				if(topNameLabel != null){
					topNameLabel.text = oneData[0];
				}

				if(texture != null && topTexture != null){
					topTexture.gameObject.SetActive(true);

					topTexture.mainTexture = texture;
					topTexture.MakePixelPerfect();

					if(topTextureInit == false){
						Vector3 posAdd = Main.monoTool.NpcPosDic[oneData[2]];
						Vector3 posData = topTexture.transform.localPosition;
						posData.x += posAdd.x;
						topTexture.transform.localPosition = posData;

						topTextureInit = true;
					}
				}else{
					topTexture.gameObject.SetActive(false);
				}
			}else if(direct == 2){//在下边
				topTip.SetActive(false);
				bottomTip.SetActive(true);

				if(bottomDesLabel != null){
					bottomDesLabel.text = oneData[1];
				}
				
				if(bottomNameLabel != null){
					bottomNameLabel.text = oneData[0];
				}

				if(texture != null && bottomTexture != null){
					bottomTexture.gameObject.SetActive(true);

					bottomTexture.mainTexture = texture;
					bottomTexture.MakePixelPerfect();

					if(bottomTextureInit == false){
						Vector3 posAdd = Main.monoTool.NpcPosDic[oneData[2]];

						Vector3 posData = bottomTexture.transform.localPosition;
						posData.x += posAdd.x;
						bottomTexture.transform.localPosition = posData;

						bottomTextureInit = true;
					}

				}else{
					bottomTexture.gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Any failed check (missing prefab, panel or data, or fewer than two fields) falls through to
	/// EndPlot, so the controller is still released.
	/// </summary>
	void ShowGemPlot(){
		GameObject prefab = Main.netResource.GetPrefab("Gem");

		if(prefab != null && gemPlotObj != null && gemPlotData != null && gemPlotData != string.Empty && gemPlotData != "0"){
			List<string> oneData = Main.monoTool.CutString(gemPlotData, '-');

			if(oneData != null && oneData.Count >= 2){
				int gemType = int.Parse(oneData[0]);
				string content = oneData[1];

				gemPlotObj.gameObject.SetActive(true);
				gemPlotBg.onClick = this.HideGemPlot;

				gemPlotLabel.text = content;

				GameObject gemObj = Main.monoTool.InstantiateObj(prefab);
				gemObj.transform.parent = gemPlotBg.transform;
				gemObj.transform.localScale = Vector3.one;
				gemObj.transform.localPosition = new Vector3(GEM_PLOT_X, GEM_PLOT_Y, 0);
				// The instance is parented under the panel background, so it shows and hides with
				// gemPlotObj.
				Main.monoTool.ResetDepth(gemObj, 3);

				DefGem.GemCastingData data = new DefGem.GemCastingData();
				data.type = gemType;
				PVEGemItem gemItem = gemObj.GetComponent<PVEGemItem>();
				gemItem.SetGemInfo(data);

				ParticleSystem[] systems = gemObj.transform.GetComponentsInChildren<ParticleSystem>();
				if(systems != null){
					for(int i=0; i<systems.Length; ++i){
						Renderer pRen = systems[i].GetComponent<Renderer>();
						// Every particle renderer under the gem gets sorting order 25 (15+10).
						pRen.sortingOrder = 15+10;
					}
				}
				// Returning here skips EndPlot; it runs later, when HideGemPlot handles the click
				// on the gem panel.
				return;
			}
		}
		EndPlot();
	}

	/// <summary>
	/// Clicking the gem panel background closes it and ends the starting sequence.
	/// </summary>
	void HideGemPlot(GameObject obj){
		if(gemPlotObj != null){
			gemPlotBg.onClick = null;
			gemPlotObj.gameObject.SetActive(false);
		}

		EndPlot();
	}
}
