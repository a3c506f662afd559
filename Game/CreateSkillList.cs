/*
 * Builds the skill icon grid in the same way as the equipment list. Owned skills fill three
 * quality sections, skills not yet owned fill a fourth, and each section hangs under its own
 * title. CreateSkillIcon fills the four lists once. AddNewGetSkill later moves a single skill from
 * the not-owned section into its quality section and re-runs layout, sorting and the count. The
 * four lists are the state every method shares, and each icon's click handler depends on whether
 * the skill is installed in the skill grid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CreateSkillList : CreateList {

	/// <summary>
	/// Icons in grid-slot order; the last element is the lowest, which the section layout relies
	/// on.
	/// </summary>
	private List<ListIcoSkill> epicSkillList = new List<ListIcoSkill> ();  	// 史诗技能栏列表
	private List<ListIcoSkill> excellentSkillList = new List<ListIcoSkill> ();  // 精英技能栏列表
	private List<ListIcoSkill> generalSkillList = new List<ListIcoSkill> ();  // 普通技能栏列表

	/// <summary>
	/// Not-owned skill icons, shrunk by _removeNotGetSkill as skills are gained.
	/// </summary>
	private List<ListIcoSkill> notGetSkillList = new List<ListIcoSkill> ();  // 没获得的技能列表

	/// <summary>
	/// 创建技能icon
	/// </summary>
	public void CreateSkillIcon(){
		DataSkill data = Main.data.skillData;
		_addSkill(data.GetHaveSkillListByType(UiPageSkillList.qualityType.EPIC),
			UiPageSkillList.qualityType.EPIC);
		_addSkill(data.GetHaveSkillListByType(UiPageSkillList.qualityType.EXCELLENT), 
			UiPageSkillList.qualityType.EXCELLENT);
		_addSkill(data.GetHaveSkillListByType(UiPageSkillList.qualityType.GENERAL), 
			UiPageSkillList.qualityType.GENERAL);
		// Owned sections come first, so their removals from the still-empty not-owned list return
		// at once.
		_addSkill(_getHaventSkillList(), UiPageSkillList.qualityType.NONE);

		_setGetItemInfo();
		_resetPosition();
		NGUITools.AddWidgetCollider(SprListBg.gameObject);
	}

	/// <summary>
	/// Refreshes the owned icon for one skill with data from the player's skill data; not-owned
	/// icons are not searched, and only the first match is updated.
	/// </summary>
	public void ResetHaveIcoData(int skillId){
		DefSkill.SkillData skillData = Main.data.skillData.GetSkillData(skillId);
		List<ListIcoSkill> tempList = new List<ListIcoSkill>();
		tempList.AddRange(epicSkillList);
		tempList.AddRange(excellentSkillList);
		tempList.AddRange(generalSkillList);
		for(int i = 0, maxLen = tempList.Count; i < maxLen; i++){
			if(tempList[i].skillId == skillId){
				tempList[i].SetInfo(skillData);
				break;
			}
		}
	}

	/// <summary>
	/// 设置获得技能信息
	/// </summary>
	void _setGetItemInfo(){
		int haveSkillCount = epicSkillList.Count + excellentSkillList.Count + generalSkillList.Count;
		// Shows owned/total, e.g. 6 owned and 4 not owned gives "6/10".
		LabCountInfo.text = string.Format("{0}/{1}", haveSkillCount, notGetSkillList.Count+haveSkillCount);
	}

	/// <summary>
	/// Sorts one section by ascending orderIndex but keeps slot positions by index, so icons swap
	/// places while the grid shape and the lowest last element stay.
	/// </summary>
	void _resetPosition(List<ListIcoSkill> icoSkillList){
		List<Vector3> oldIcoSkillPosList = new List<Vector3>();
		for(int i = 0, maxLen = icoSkillList.Count; i < maxLen; i++){
			oldIcoSkillPosList.Add(icoSkillList[i].transform.localPosition);
		}
		icoSkillList.Sort((ListIcoSkill a, ListIcoSkill b)=>{
			return a.GetData().orderIndex - b.GetData().orderIndex;
		});
		for(int i = 0, maxLen = icoSkillList.Count; i < maxLen; i++){
			icoSkillList[i].transform.localPosition = oldIcoSkillPosList[i];
		}
	}

	/// <summary>
	/// 重新设置位置，对4个页签排序
	/// </summary>
	void _resetPosition(){
		// Stacks titles from y 220 downward; each following title sits 150 below the previous
		// section's last icon in this object's space, and the background gets that depth plus 400.
		float nextItemY = START_POS_Y;
		// Visits four enum values; unmatched ones come back as fresh empty lists and are skipped.
		for(int i = 4; i > 0; i--){
			List<ListIcoSkill> skillItemList = _getSkillList((UiPageSkillList.qualityType)i);
			if(skillItemList.Count != 0){
				GameObject typeTitle = getTitle((UiPageSkillList.qualityType)i);
				typeTitle.transform.localPosition = new Vector3(0, nextItemY, 0);
				nextItemY = NGUIMath.WorldToLocalPoint(skillItemList[skillItemList.Count-1].transform.position, UICamera.mainCamera, UICamera.mainCamera, this.transform).y - NEXT_ITEM_SIZE;
			}
		}
		SprListBg.height = Mathf.Abs((int)nextItemY) + BG_HEIGHT;
	}

	/// <summary>
	/// 根据技能类型获取技能ico列表
	/// </summary>
	/// <returns>技能列表</returns>
	/// <param name="type">Type.</param>
	List<ListIcoSkill> _getSkillList(UiPageSkillList.qualityType type){
		switch(type){
		case UiPageSkillList.qualityType.EPIC:
			return epicSkillList;
		case UiPageSkillList.qualityType.EXCELLENT:
			return excellentSkillList;
		case UiPageSkillList.qualityType.GENERAL:
			return generalSkillList;
		case UiPageSkillList.qualityType.NONE:
			return notGetSkillList;
		default:
			// A new list is returned on each call, so additions to it are not kept.
			return new List<ListIcoSkill>();
		}
	}

	/// <summary>
	/// 添加新获取的技能
	/// </summary>
	/// <param name="skillId">技能id.</param>
	public void AddNewGetSkill(int skillId){
		// Looks up config data by id, then adds the skill as the overload below does.
		DefSkill.SkillData skillData = Main.config.skill.GetSkillData(skillId);
		AddNewGetSkill(skillData);
	}

	public void AddNewGetSkill(DefSkill.SkillData skillData){
		// Removes the not-owned icon first; the later call inside _addSkill then finds nothing and
		// returns.
		_removeNotGetSkill(skillData.skillID);
		List<int> haveEquip = Main.scene.ui.pageSkill.skillGrid.GetDataItemsIdList();
		// The skill's quality value is cast straight to the section type.
		_addSkill(skillData, (UiPageSkillList.qualityType)skillData.quality, haveEquip);
		// Titles are restacked before sorting; sorting keeps slot positions, so the last icon used
		// for spacing stays in place.
		_resetPosition();
		// Visits three values, 4 down to 2, and re-sorts those sections by orderIndex.
		for(int i = 4; i > 1; i--){
			_resetPosition(_getSkillList((UiPageSkillList.qualityType)i));
		}
		_setGetItemInfo();
	}

	void _addSkill(List<DefSkill.SkillData> dataList, UiPageSkillList.qualityType type){
		// Installed skill ids from the skill grid, read once per batch.
		List<int> haveEquip = Main.scene.ui.pageSkill.skillGrid.GetDataItemsIdList();
		for(int i = 0, maxLen = dataList.Count; i < maxLen; i++){
			_addSkill(dataList[i], type, haveEquip);
		}
		// The not-owned batch is already ordered by _getHaventSkillList.
		if(type != UiPageSkillList.qualityType.NONE){
			_resetPosition(_getSkillList(type));
		}
	}

	void _addSkill(DefSkill.SkillData skillData, UiPageSkillList.qualityType type, 
		List<int> haveEquipSkill){
		// Updates the matching icon in the section or clones a new one from ObjIco under the
		// section title, creating that title when the section is empty.
		List<ListIcoSkill> tempSkillList = _getSkillList(type);
		if(tempSkillList.Count == 0){
			createTitleByType(type, this.gameObject);
		}
		ListIcoSkill icoSkill = _getIcoSkillById(skillData.skillID, type);
		if(icoSkill == null){
			GameObject typeTitle = getTitle(type);
			GameObject newIco = NGUITools.AddChild (typeTitle, ObjIco);
			newIco.name = "SkillIco"+skillData.skillID.ToString();
			newIco.SetActive(true);

			// Rows of four: index 0 goes to (-210,-120), each multiple of 4 sits 200 below the
			// icon four back, and others sit 140 right of the previous one; index 5 lands at
			// (-70,-320).
			if(tempSkillList.Count % 4 == 0){
				if(tempSkillList.Count == 0){
					newIco.transform.localPosition = FIRST_ITEM_POSITION;
				}else{
					Vector3 preIcoPos = tempSkillList[tempSkillList.Count-4].transform.localPosition;
					newIco.transform.localPosition = new Vector3(preIcoPos.x, preIcoPos.y-VERTICAL_SIZE, 0);
				}
			}else{
				Vector3 preIcoPos = tempSkillList[tempSkillList.Count-1].transform.localPosition;
				newIco.transform.localPosition = new Vector3(preIcoPos.x+HORIZONTAL_SIZE, preIcoPos.y, 0);
			}
			icoSkill = newIco.GetComponent<ListIcoSkill>();
			icoSkill.SetInfo(skillData);
			tempSkillList.Add(icoSkill);
		}else{
			icoSkill.SetInfo(skillData);
		}

		// Not-owned skills only open the info tip and use the not-owned colour.
		if(type == UiPageSkillList.qualityType.NONE){
			icoSkill.listIcoClickFun = delegate(ListIcoSkill ico) {
				Main.scene.ui.SkillInfoTip.SetInfo(ico.GetData());
			};
			icoSkill.SetHaventColor();
		}else{
			_removeNotGetSkill(skillData.skillID);
			if(haveEquipSkill.Contains(skillData.skillID)){
				_setSkillObjStatus(icoSkill, true);
			}else{
				// The new badge comes from PlayerPrefs "NewGet:" plus the id, "False" when absent;
				// the stored text must parse as a bool.
				bool isNew = bool.Parse(PlayerPrefs.GetString("NewGet:"+skillData.skillID,"False"));
				icoSkill.SetNewSkill(isNew);
				_setSkillObjStatus(icoSkill, false);
			}
		}
	}

	/// <summary>
	/// Finds the not-owned icon for the id, shifts each later icon into its predecessor's position
	/// to close the gap, then removes and destroys it; e.g. removing the first of A, B, C leaves B
	/// and C in the first two slots.
	/// </summary>
	void _removeNotGetSkill(int skillId){
		Vector3 preIcoPos;
		int tempIndex;
		int maxLen = notGetSkillList.Count;
		int i = 0;
		for(; i < maxLen; i++){
			if(notGetSkillList[i].skillData.skillID == skillId){
				preIcoPos = notGetSkillList[i].transform.localPosition;
				tempIndex = i;
				for(int j = tempIndex; j < maxLen; j++){
					if(j < maxLen - 1){
						Vector3 tempIcoPos = notGetSkillList[j+1].transform.localPosition;
						notGetSkillList[j+1].transform.localPosition = preIcoPos;
						preIcoPos = tempIcoPos;
					}
				}
				break;
			}
		}
		// Id not found: the list is left untouched.
		if(i == maxLen){
			return;
		}
		ListIcoSkill icoSkill = _getIcoSkillById(skillId, notGetSkillList);
		if(icoSkill != null){
			notGetSkillList.Remove(icoSkill);
			NGUITools.Destroy(icoSkill.gameObject);
		}
		// Emptying the section also destroys its shared title.
		if(notGetSkillList.Count == 0){
			NGUITools.Destroy(ObjNotGetTitle);
		}
	}

	/// <summary>
	/// 获取ico
	/// </summary>
	/// <returns>第几个ico</returns>
	/// <param name="skillId">技能id.</param>
	ListIcoSkill _getIcoSkillById(int skillId){
		// Checks epic, excellent, general, then not-owned, returning the first match or null.
		ListIcoSkill icoSkill = _getIcoSkillById(skillId, epicSkillList);
		if(icoSkill != null){
			return icoSkill;
		}
		icoSkill = _getIcoSkillById(skillId, excellentSkillList);
		if(icoSkill != null){
			return icoSkill;
		}
		icoSkill = _getIcoSkillById(skillId, generalSkillList);
		if(icoSkill != null){
			return icoSkill;
		}
		icoSkill = _getIcoSkillById(skillId, notGetSkillList);
		return icoSkill;
	}

	/// <summary>
	/// 获取ico
	/// </summary>
	/// <returns>第几个ico</returns>
	/// <param name="skillId">技能id.</param>
	/// <param name="icoSkillList">ico列表</param>
	ListIcoSkill _getIcoSkillById(int skillId, List<ListIcoSkill> icoSkillList){
		for (int i = 0, maxLen = icoSkillList.Count; i < maxLen; i++) {
			if(icoSkillList[i].skillData.skillID == skillId){
				return icoSkillList[i];
			}
		}
		return null;
	}

	ListIcoSkill _getIcoSkillById(int skillId, UiPageSkillList.qualityType type){
		switch(type){
		case UiPageSkillList.qualityType.EPIC:
			return _getIcoSkillById(skillId, epicSkillList);
		case UiPageSkillList.qualityType.EXCELLENT:
			return _getIcoSkillById(skillId, excellentSkillList);
		case UiPageSkillList.qualityType.GENERAL:
			return _getIcoSkillById(skillId, generalSkillList);
		case UiPageSkillList.qualityType.NONE:
			return _getIcoSkillById(skillId, notGetSkillList);
		default:
			return null;
		}
	}

	/// <summary>
	/// Configured player skills the player lacks, each set to level 0, ordered by quality
	/// descending and then by orderIndex ascending.
	/// </summary>
	List<DefSkill.SkillData> _getHaventSkillList(){
		List<DefSkill.SkillData> haveSkillList = new List<DefSkill.SkillData>();
		List<DefSkill.SkillData> dataList = Main.config.skill.GetPlayerSkillList(1);
		{
			DefSkill.SkillData temp;
			for(int i = 0, maxLen = dataList.Count; i < maxLen; i++){
				if(!Main.data.skillData.IsHaveSkill(dataList[i].skillID)){
					temp = dataList[i];
					temp.level = 0;
					haveSkillList.Add (temp);
				}
			}
		}

		haveSkillList.Sort(delegate(DefSkill.SkillData x, DefSkill.SkillData y) {
			int sort = y.quality.CompareTo(x.quality);
			if(sort == 0){
				return x.orderIndex.CompareTo(y.orderIndex);
			}else{
				return sort;
			}
		});
		return haveSkillList;
	}

	/// <summary>
	/// 已拥有技能点击事件
	/// </summary>
	/// <param name="_ico">Ico.</param>
	void _haveSkillIcoClick(ListIcoSkill _ico){
		clickShowSelectBtn (_ico.transform);
		//去除新获得
		string key = "NewGet:" + _ico.GetData().skillID;
		if(PlayerPrefs.HasKey(key)){
			PlayerPrefs.DeleteKey(key);
			newItemClick();
		}
		_ico.SetNewSkill (false);
		createItemSelect (_ico.gameObject);
		// The guide step is keyed by the icon name, "SkillIco" plus the id.
		Main.guide.Next (_ico.gameObject.name, false);
	}

	/// <summary>
	/// 设置技能安装状态
	/// </summary>
	/// <param name="skillId">技能id</param>
	/// <param name="isInstall">是否已安装</param>
	public void SetSkillObjStatus(int skillId, bool isInstall){
		// The id must have an icon in one of the four lists, since the result is used without a
		// null check.
		ListIcoSkill icoSkill = _getIcoSkillById(skillId);
		_setSkillObjStatus(icoSkill, isInstall);
	}

	void _setSkillObjStatus(ListIcoSkill icoSkill, bool isInstall){
		icoSkill.SetInstall(isInstall);
		if(isInstall){
			// Installed skills open the info tip with extra flags rather than the selection
			// overlay; the delegate reads the captured icon.
			icoSkill.listIcoClickFun = delegate(ListIcoSkill ico) {
				Main.scene.ui.SkillInfoTip.SetInfo(icoSkill.GetData(), false, false, true);
			};
		}else{
			icoSkill.listIcoClickFun = _haveSkillIcoClick;
		}
	}

	public void CloseIcoCollider(){
		_setAllIcoCollider(false);
	}

	public void OpenIcoCollider(){
		_setAllIcoCollider(true);
	}

	void _setAllIcoCollider(bool isEnable){
		BoxCollider collider;
		for(int i = 4; i > 0; i--){
			List<ListIcoSkill> tempList = _getSkillList((UiPageSkillList.qualityType)i);
			for(int j = 0, maxLen = tempList.Count; j < maxLen; j++){
				collider = tempList[j].GetComponent<BoxCollider>();
				// Icons without a BoxCollider are skipped.
				if(collider != null){
					collider.enabled = isEnable;
				}
			}
		}
	}
}
