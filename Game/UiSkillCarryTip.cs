/*
 * Checks the character's current page for empty skill or equipment slots and, if either has a gap,
 * fills in a reminder shown before battle. A caller sets the mode with EnableByPve or EnableByPvp
 * and calls IsShowTip, which sets the message and picks the one-button or two-button layout.
 * Button clicks then either go to the equipment page or continue into the PVE stage or PVP
 * matching, and any handled click hides the tip.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reminds the player before battle when skill or equipment slots on the current page are empty.
/// </summary>
public class UiSkillCarryTip : MonoBehaviour {
	/// <summary>
	/// Start gives every listener the button sound and the shared click handler, which tells
	/// buttons apart by their GameObject name.
	/// </summary>
	public UIEventListener[] clickListeners;

	public GameObject ObjTwoBtn;
	public GameObject ObjOneBtn;

	/// <summary>
	/// Set by EnableByPve or EnableByPvp and read by _enterGame to choose which page starts the
	/// battle.
	/// </summary>
	public bool isPVP;

	public UILabel content;

	/// <summary>
	/// Slot positions 0 to 3 that are still empty on the current page; each skill check rebuilds
	/// this list and removes the filled positions.
	/// </summary>
	private List<int> slotIndexList = new List<int>();
	private List<int> equipIDList = new List<int>();
	private List<int> skillIDList = new List<int>();
	private List<int> equipSlotIndexList = new List<int>();
	private List<int> selectEquipIDList = new List<int>();
	private List<int> equipedIDList = new List<int>();
	
    void Start()
    {
		for(int i=0; i<clickListeners.Length; ++i){
			Main.monoTool.AddBtnSound(clickListeners[i].gameObject, "Sound/ButtonDown");
		}

		for(int i=0; i<clickListeners.Length; ++i){
			clickListeners[i].onClick = this._objClick;
		}
    }

	void _objClick(GameObject obj){
		// Ignores clicks during multi-touch; any handled click closes the tip.
		if(Input.touchCount < 2)
		{
			Main.sound.PlayBtnAudio();
			
			switch(obj.name){
			case "BtnEquip":
				UiPagePve pagePve = Main.scene.ui.pagePve;
				 Main.scene.ui.pagePve.StageInfo.Close();
				Main.scene.ui.MoveToPage(Def.Pages.EQUIP);
				break;
			case "BtnEnter":
				_enterGame();
				break;
			case "BtnEquipItem":
                Main.scene.ui.pagePve.StageInfo.Close();
                Main.scene.ui.MoveToPage(Def.Pages.EQUIP);
                Main.scene.ui.pageSkill.skillList.OnEquip();
				break;
            default:
                break;
			}
			
			transform.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Continuing past the reminder starts PVP matching or the PVE stage, depending on which Enable
	/// method opened the tip.
	/// </summary>
	void _enterGame(){
		if(isPVP){
            Main.scene.ui.pagePvp.SetPvpMatch();
		}else{
            Main.scene.ui.pagePve.EnterPveStage();
		}
	}

	public void EnableByPve(){
		isPVP = false;

		transform.gameObject.SetActive(true);
	}

	public void EnableByPvp(){
		isPVP = true;

		transform.gameObject.SetActive(true);
	}

	/// <summary>
	/// The skill check runs first, so an empty skill slot is shown even when equipment slots are
	/// also empty.
	/// </summary>
	public bool IsShowTip()
	{
		ObjOneBtn.SetActive(false);
		ObjTwoBtn.SetActive(false);

		if(IsFullSkill())
		{
			content.text = Main.config.language.GetInfoByIndex(39050);
			ObjOneBtn.SetActive(true);

			return true;
		}
		if(IsFullEquip())
		{
			content.text = Main.config.language.GetInfoByIndex(39051);
			ObjTwoBtn.SetActive(true);
			
			return true;
		}
		return false;
	}

	private bool IsFullSkill()
	{
		slotIndexList = new List<int>() {0,1,2,3};
		
		skillIDList.Clear();
		equipIDList.Clear();
		
		int current = Main.data.character.currentPage;
		int count = 0;
		// Only slots whose current equals the current page are counted. Example: page 1 with
		// skills in slots 0 and 2 gives count 2 and leaves {1,3}; with 5 skills owned, 2 < 4 and 5
		// > 2, so this returns true and the tip shows.
		for(int i = 0; i < Main.data.character.slotList.Count; i++)
		{
			if(Main.data.character.slotList[i].current == current)
			{
				if(Main.data.character.slotList[i].skill.skillID != 0)
				{
					equipIDList.Add(Main.data.character.slotList[i].skill.skillID);
					count++;
					RemoveIndex(Main.data.character.slotList[i].slotIndex);
				}
			}
		}
		
		// Reminds only when fewer than 4 slots are filled and the player owns more skills than are
		// equipped.
		if(count < 4 && Main.data.skillData.GetSkillCount() > count)
		{
			return true;
		}else{
			return false;
		}
	}

	private bool IsFullEquip()
	{
		equipSlotIndexList = new List<int>() {0,1,2,3};
		
		selectEquipIDList.Clear();
		equipedIDList.Clear();
		
		int current = Main.data.character.currentPage;
		int count = 0;
		for(int i = 0;i < Main.data.character.equipList.Count;i++)
		{
			if(Main.data.character.equipList[i].current == current)
			{
				if(Main.data.character.equipList[i].ID != 0)
				{
					equipedIDList.Add(Main.data.character.equipList[i].ID);
					count++;
					// Equipment uses bagIndex as its position in the 0 to 3 list.
					RemoveEquipIndex(Main.data.character.equipList[i].bagIndex);
				}
			}
		}

		// The same rule for equipment, counted against the whole owned equipment list.
		if(count < 4 && Main.data.equipData.GetEquipDataList().Count > count)
		{
			return true;
		}else{
			return false;
		}
	}

	/// <summary>
	/// Removes only the first match; an index outside 0 to 3, or one already removed, leaves the
	/// list unchanged.
	/// </summary>
	void RemoveEquipIndex(int _idx)
	{
		for(int i = 0; i < equipSlotIndexList.Count; i++)
		{
			if(equipSlotIndexList[i] == _idx)
			{
				equipSlotIndexList.RemoveAt(i);
				return;
			}
		}
	}

	void SelectEquip()
	{
		if(equipSlotIndexList.Count > 0)
		{
		}
	}
	
	void RemoveIndex(int _idx)
	{
		for(int i = 0; i < slotIndexList.Count; i++)
		{
			if(slotIndexList[i] == _idx)
			{
				slotIndexList.RemoveAt(i);
				return;
			}
		}
	}
	
	/// <summary>
	/// Searches equipIDList, which holds the skill IDs found by the latest IsFullSkill call.
	/// </summary>
	bool IsEquip(int _skillID)
	{
		for(int i = 0; i < equipIDList.Count; i++)
		{
			if(equipIDList[i] == _skillID)
				return true;
		}
		return false;
	}
	
	bool IsSelect(int _skillID)
	{
		for(int i = 0; i < skillIDList.Count; i++)
		{
			if(skillIDList[i] == _skillID)
				return true;
		}
		return false;
	}
}
