/*
 * Builds the equipment icon grid. Owned equipment goes into three quality sections, and everything
 * the player lacks goes into a fourth. Each section hangs under its own title object.
 * CreateEquipIcon must run first: it fills the four lists, which are the shared state every other
 * method reads, then writes the owned/total count, stacks the sections vertically and makes the
 * background clickable. Each icon's click handler is swapped by install state, so
 * SetEquipObjStatus decides whether a click opens the selection overlay or only an info tip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CreateEquipList : CreateList {

	/// <summary>
	/// Each section list holds icons in grid-slot order; its last element is the lowest icon, which
	/// _resetPosition() relies on when spacing sections.
	/// </summary>
	private List<ListIcoEquip> epicEquipList = new List<ListIcoEquip> ();  	// 史诗可安装装备列表
	private List<ListIcoEquip> excellentEquipList = new List<ListIcoEquip> ();  // 精英可安装装备列表
	private List<ListIcoEquip> generalEquipList = new List<ListIcoEquip> ();  // 普通可安装装备列表

	/// <summary>
	/// Icons for equipment not owned; entries are moved out and destroyed by _removeNotGetEquip
	/// when an owned item with the same id is added.
	/// </summary>
	private List<ListIcoEquip> notGetEquipList = new List<ListIcoEquip> ();  // 没获得的装备列表
	
	/// <summary>
	/// 创建装备icon
	/// </summary>
	public void CreateEquipIcon(){
		// Owned sections are filled first, so their calls to _removeNotGetEquip find the not-owned
		// list still empty and return at once.
		DataEquipBag data = Main.data.equipData;
		_addEquip(data.GetHaveEquipListByType(UiPageSkillList.qualityType.EPIC), 
			UiPageSkillList.qualityType.EPIC);
		_addEquip(data.GetHaveEquipListByType(UiPageSkillList.qualityType.EXCELLENT),
			UiPageSkillList.qualityType.EXCELLENT);
		_addEquip(data.GetHaveEquipListByType(UiPageSkillList.qualityType.GENERAL),
			UiPageSkillList.qualityType.GENERAL);
		_addEquip(_getHaventEquipList(), UiPageSkillList.qualityType.NONE);

		// Count and layout read the finished lists, so they must follow all four _addEquip calls.
		_setGetItemInfo();
		_resetPosition();
		// The collider lets the background receive the click that CreateList.Start wires to
		// HideItemSelect.
		NGUITools.AddWidgetCollider(SprListBg.gameObject);
	}

	/// <summary>
	/// 设置获得装备信息
	/// </summary>
	void _setGetItemInfo(){
		// Label shows owned/total, e.g. 5 owned and 12 not owned gives "5/17".
		int haveEquipCount = epicEquipList.Count + excellentEquipList.Count + generalEquipList.Count;
		LabCountInfo.text = string.Format("{0}/{1}", haveEquipCount, notGetEquipList.Count+haveEquipCount);
	}

	/// <summary>
	/// Sorts one section by ascending orderIndex while leaving the grid slots in place: positions
	/// are snapshotted by index, the list is sorted, and each icon then takes the slot of its new
	/// index. Example: icons with orderIndex 7 and 2 at slots p0 and p1 end as 2 at p0 and 7 at p1,
	/// and the last element stays the lowest.
	/// </summary>
	void _resetPosition(List<ListIcoEquip> icoEquipList){
		List<Vector3> oldIcoEquipPosList = new List<Vector3>();
		for(int i = 0, maxLen = icoEquipList.Count; i < maxLen; i++){
			oldIcoEquipPosList.Add(icoEquipList[i].transform.localPosition);
		}
		icoEquipList.Sort((ListIcoEquip a, ListIcoEquip b)=>{
			DefEquip.EquipData aData = a.GetData();
			DefEquip.EquipData bData = b.GetData();
			return aData.orderIndex.CompareTo(bData.orderIndex);
		});
		for(int i = 0, maxLen = icoEquipList.Count; i < maxLen; i++){
			icoEquipList[i].transform.localPosition = oldIcoEquipPosList[i];
		}
	}

	/// <summary>
	/// 重新设置位置，对4个页签排序
	/// </summary>
	void _resetPosition(){
		// Stacks the section titles from y = START_POS_Y (220) downward, skipping empty sections,
		// then sizes the background.
		float nextItemY = START_POS_Y;
		// Casting 4 down to 1 visits four enum values; any value not matched in _getEquipList
		// yields a fresh empty list and is skipped.
		for(int i = 4; i > 0; i--){
			List<ListIcoEquip> tempList = _getEquipList((UiPageSkillList.qualityType)i);
			if(tempList.Count != 0){
				GameObject typeTitle = getTitle((UiPageSkillList.qualityType)i);
				typeTitle.transform.localPosition = new Vector3(0, nextItemY, 0);
				// The next title goes NEXT_ITEM_SIZE (150) below this section's last icon,
				// measured in this object's local space; e.g. a last icon at y -100 puts the next
				// title at -250.
				nextItemY = NGUIMath.WorldToLocalPoint(tempList[tempList.Count-1].transform.position, UICamera.mainCamera, UICamera.mainCamera, this.transform).y - NEXT_ITEM_SIZE;
			}
		}
		// Height is the depth reached plus BG_HEIGHT; continuing the example, a final -250 gives
		// 250 + 400 = 650.
		SprListBg.height = Mathf.Abs((int)nextItemY) + BG_HEIGHT;
	}

	/// <summary>
	/// 根据装备类型获取装备ico列表
	/// </summary>
	/// <returns>装备列表</returns>
	/// <param name="type">Type.</param>
	List<ListIcoEquip> _getEquipList(UiPageSkillList.qualityType type){
		switch(type){
		case UiPageSkillList.qualityType.EPIC:
			return epicEquipList;
		case UiPageSkillList.qualityType.EXCELLENT:
			return excellentEquipList;
		case UiPageSkillList.qualityType.GENERAL:
			return generalEquipList;
		case UiPageSkillList.qualityType.NONE:
			return notGetEquipList;
		default:
			// Unknown types get a new list on each call, so anything added to it is not kept.
			return new List<ListIcoEquip>();
		}
	}

	void _addEquip(List<DefEquip.EquipData> dataList, UiPageSkillList.qualityType type){
		// Ids currently installed, read once for the whole batch.
		List<int> haveEquipEquip = Main.scene.ui.pageSkill.equipGrid.GetDataIdList();
		for(int i = 0, maxLen = dataList.Count; i < maxLen; i++){
			_addEquip(dataList[i], type, haveEquipEquip);
		}
		// The not-owned batch is left unsorted here because _getHaventEquipList already orders it
		// by quality, then orderIndex.
		if(type != UiPageSkillList.qualityType.NONE){
			_resetPosition(_getEquipList(type));
		}
	}

	void _addEquip(DefEquip.EquipData equipData, UiPageSkillList.qualityType type, 
		List<int> haveEquipEquip){
		// Adds or refreshes one icon: a matching id in the section is updated in place, otherwise
		// a new icon is cloned from ObjIco under the section title and appended.
		List<ListIcoEquip> tempEquipList = _getEquipList(type);
		// The first icon of a section creates its title, which getTitle below needs as the parent.
		if(tempEquipList.Count == 0){
			createTitleByType(type, this.gameObject);
		}
		ListIcoEquip icoEquip = _getIcoEquipById(equipData.ID, type);
		if(icoEquip == null){
			GameObject typeTitle = getTitle(type);
			GameObject newIco = NGUITools.AddChild (typeTitle, ObjIco);
			// This name is what _haveEquipIcoClick later passes to the guide.
			newIco.name = "EquipIco"+equipData.ID.ToString();
			newIco.SetActive(true);

			// Four icons per row. Index 0 goes to FIRST_ITEM_POSITION (-210,-120); a multiple of 4
			// starts a row VERTICAL_SIZE (200) below the icon four back; others sit
			// HORIZONTAL_SIZE (140) right of the previous one. Example: index 1 lands at
			// (-70,-120) and index 4 at (-210,-320).
			if(tempEquipList.Count % 4 == 0){
				if(tempEquipList.Count == 0){
					newIco.transform.localPosition = FIRST_ITEM_POSITION;
				}else{
					Vector3 preIcoPos = tempEquipList[tempEquipList.Count-4].transform.localPosition;
					newIco.transform.localPosition = new Vector3(preIcoPos.x, preIcoPos.y-VERTICAL_SIZE, 0);
				}
			}else{
				Vector3 preIcoPos = tempEquipList[tempEquipList.Count-1].transform.localPosition;
				newIco.transform.localPosition = new Vector3(preIcoPos.x+HORIZONTAL_SIZE, preIcoPos.y, 0);
			}
		
			icoEquip = newIco.GetComponent<ListIcoEquip>();
			icoEquip.SetInfo(equipData);
			tempEquipList.Add(icoEquip);
		}else{
			icoEquip.SetInfo(equipData);
		}

		// Not-owned icons only show an info tip and are drawn in the not-owned colour.
		if(type == UiPageSkillList.qualityType.NONE){
			icoEquip.listIcoClickFun = delegate(ListIcoEquip ico) {
				Main.scene.ui.EquipInfoTip.SetInfo(ico.GetData());
			};
			icoEquip.SetHaventColor();
		}else{
			// An owned item leaves the not-owned section before its install state is set.
			_removeNotGetEquip(equipData.ID);
			if(haveEquipEquip.Contains(equipData.ID)){
				_setEquipObjStatus(icoEquip, true);
			}else{
				// The new badge comes from a PlayerPrefs string keyed "NewGet:" plus the id,
				// defaulting to "False"; the stored text must be one bool.Parse accepts.
				bool isNew = bool.Parse(PlayerPrefs.GetString("NewGet:"+equipData.ID,"False"));
				icoEquip.SetNewEquip(isNew);
				_setEquipObjStatus(icoEquip, false);
			}
		}
	}

	/// <summary>
	/// Removes the not-owned icon for an id and closes the gap: from the match onward, each later
	/// icon takes its predecessor's position. Example: A, B, C at p0, p1, p2 with A removed leaves
	/// B at p0 and C at p1.
	/// </summary>
	void _removeNotGetEquip(int equipId){
		Vector3 preIcoPos;
		int tempIndex;
		int maxLen = notGetEquipList.Count;
		int i = 0;
		for(; i < maxLen; i++){
			if(notGetEquipList[i].equipId == equipId){
				preIcoPos = notGetEquipList[i].transform.localPosition;
				tempIndex = i;
				for(int j = tempIndex; j < maxLen; j++){
					if(j < maxLen - 1){
						Vector3 tempIcoPos = notGetEquipList[j+1].transform.localPosition;
						notGetEquipList[j+1].transform.localPosition = preIcoPos;
						preIcoPos = tempIcoPos;
					}
				}
				break;
			}
		}
		// No match means nothing was moved and nothing is removed.
		if(i == maxLen){
			return;
		}
		ListIcoEquip icoEquip = _getIcoEquipById(equipId, notGetEquipList);
		if(icoEquip != null){
			notGetEquipList.Remove(icoEquip);
			NGUITools.Destroy(icoEquip.gameObject);
		}
		// When the last not-owned icon goes, the shared not-owned title is destroyed too.
		if(notGetEquipList.Count == 0){
			NGUITools.Destroy(ObjNotGetTitle);
		}
	}

	/// <summary>
	/// 获取ico
	/// </summary>
	/// <returns>第几个ico</returns>
	/// <param name="equipId">装备id.</param>
	public ListIcoEquip GetIcoEquipById(int equipId){
		// Search order is epic, excellent, general, then not-owned; the first match wins, and null
		// means no icon has the id.
		ListIcoEquip icoEquip = _getIcoEquipById(equipId, epicEquipList);
		if(icoEquip != null){
			return icoEquip;
		}
		icoEquip = _getIcoEquipById(equipId, excellentEquipList);
		if(icoEquip != null){
			return icoEquip;
		}
		icoEquip = _getIcoEquipById(equipId, generalEquipList);
		if(icoEquip != null){
			return icoEquip;
		}
		icoEquip = _getIcoEquipById(equipId, notGetEquipList);
		return icoEquip;
	}

	/// <summary>
	/// 获取ico
	/// </summary>
	/// <returns>第几个ico</returns>
	/// <param name="equipId">装备id.</param>
	/// <param name="icoEquipList">ico列表</param>
	ListIcoEquip _getIcoEquipById(int equipId, List<ListIcoEquip> icoEquipList){
		for (int i = 0, maxLen = icoEquipList.Count; i < maxLen; i++) {
			if(icoEquipList[i].equipId == equipId){
				return icoEquipList[i];
			}
		}
		return null;
	}

	ListIcoEquip _getIcoEquipById(int equipId, UiPageSkillList.qualityType type){
		switch(type){
		case UiPageSkillList.qualityType.EPIC:
			return _getIcoEquipById(equipId, epicEquipList);
		case UiPageSkillList.qualityType.EXCELLENT:
			return _getIcoEquipById(equipId, excellentEquipList);
		case UiPageSkillList.qualityType.GENERAL:
			return _getIcoEquipById(equipId, generalEquipList);
		case UiPageSkillList.qualityType.NONE:
			return _getIcoEquipById(equipId, notGetEquipList);
		default:
			return null;
		}
	}

	/// <summary>
	/// Collects configured equipment the player does not own, each with level set to 0, sorted by
	/// quality descending and then by orderIndex ascending.
	/// </summary>
	List<DefEquip.EquipData> _getHaventEquipList(){
		List<DefEquip.EquipData> haveEquipList = new List<DefEquip.EquipData>();
		List<DefEquip.EquipData> dataList = Main.config.equip.GetEquipDataList(1);
		{
			DefEquip.EquipData temp;
			for(int i = 0, maxLen = dataList.Count; i < maxLen; i++){
				if(!Main.data.equipData.IsHaveEquip(dataList[i].ID)){
					temp = dataList[i];
					temp.level = 0;
					haveEquipList.Add (temp);
				}
			}
		}

		haveEquipList.Sort(delegate(DefEquip.EquipData x, DefEquip.EquipData y) {
			int sort = y.quality.CompareTo(x.quality);
			if(sort == 0){
				return x.orderIndex.CompareTo(y.orderIndex);
			}else{
				return sort;
			}
		});
		return haveEquipList;
	}

	void _haveEquipIcoClick(ListIcoEquip _ico){
		clickShowSelectBtn (_ico.transform);
		//去除新获得
		string key = "NewGet:" + _ico.GetData().ID;
		if(PlayerPrefs.HasKey(key)){
			PlayerPrefs.DeleteKey(key);
			newItemClick();
		}
		_ico.SetNewEquip (false);
		createItemSelect (_ico.gameObject);
		// Advances the guide using the icon name set at creation, "EquipIco" followed by the id.
		Main.guide.Next (_ico.gameObject.name, false);
	}

	/// <summary>
	/// 设置装备安装状态
	/// </summary>
	/// <param name="equipId">装备id</param>
	/// <param name="isInstall">是否已安装</param>
	public void SetEquipObjStatus(int equipId, bool isInstall){
		// The id must have an icon in one of the four lists, since the lookup result is passed on
		// without a null check.
		ListIcoEquip icoEquip = GetIcoEquipById(equipId);
		_setEquipObjStatus(icoEquip, isInstall);
	}

	void _setEquipObjStatus(ListIcoEquip icoEquip, bool isInstall){
		icoEquip.SetInstall(isInstall);
		if(isInstall){
			// Installed items open the info tip with extra flags instead of the selection overlay;
			// the delegate reads the captured icon, not its argument.
			icoEquip.listIcoClickFun = delegate(ListIcoEquip ico) {
				Main.scene.ui.EquipInfoTip.SetInfo(icoEquip.GetData(), false, false, true);
			};
		}else{
			icoEquip.listIcoClickFun = _haveEquipIcoClick;
		}
	}

	public void CloseIcoCollider(){
		_setAllIcoCollider(false);
	}

	public void OpenIcoCollider(){
		_setAllIcoCollider(true);
	}

	/// <summary>
	/// Every icon is expected to carry a BoxCollider, since the component is used directly.
	/// </summary>
	void _setAllIcoCollider(bool isEnable){
		BoxCollider collider;
		for(int i = 4; i > 0; i--){
			List<ListIcoEquip> tempList = _getEquipList((UiPageSkillList.qualityType)i);
			for(int j = 0, maxLen = tempList.Count; j < maxLen; j++){
				collider = tempList[j].GetComponent<BoxCollider>();
				collider.enabled = isEnable;
			}
		}
	}
}
