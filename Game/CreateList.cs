/*
 * Base for the skill and equipment lists. It holds the layout constants, the inspector-assigned
 * prefabs and widgets, the per-quality section titles, and one selection overlay shared by the
 * list. Subclasses build icons under titles made by createTitleByType and fetched with getTitle.
 * Clicks on owned icons go through clickShowSelectBtn, newItemClick and createItemSelect, while a
 * click on the background removes the overlay.
 */
using UnityEngine;

public class CreateList: MonoBehaviour {
	/// <summary>
	/// Layout spacing used by subclasses: row step 200, column step 140, gap 150 below a section,
	/// background padding 400, first title at y 220.
	/// </summary>
	protected const float VERTICAL_SIZE = 200f;  
	protected const float HORIZONTAL_SIZE = 140f;  
	protected const float NEXT_ITEM_SIZE = 150f;  
	protected const int BG_HEIGHT = 400;  
	protected const int START_POS_Y = 220;  

	public GameObject ObjIco;                  // 被创建的Icon克隆件
	public UISprite SprListBg;					// 列表背景
	public GameObject ObjRarityType;				// 搞笑，普通 类型标题
	public GameObject ObjSelected;                  // 被创建的技能选中遮罩克隆件
	public UILabel LabCountInfo;		// 计数显示
	public UIScrollView sv;

	protected GameObject ObjEpicTitle;				// 史诗标题
	protected GameObject ObjExcellentTitle;				// 精英标题
	protected GameObject ObjGeneralTitle;				// 普通标题
	public GameObject ObjNotGetTitle;				// 未获得标题

	UiPageSkillSelect skillSelect;      // 技能更换组件
	/// <summary>
	/// Lazily clones ObjSelected under its parent on first read; assigning null destroys the
	/// current overlay, so the next read makes a fresh one.
	/// </summary>
	public UiPageSkillSelect SkillSelect {
		get { 
			if(skillSelect == null){
				GameObject obj = NGUITools.AddChild(ObjSelected.transform.parent.gameObject, ObjSelected);
				skillSelect = obj.GetComponent<UiPageSkillSelect>();
			}
			return skillSelect;
		}
		set { 
			if(value == null && skillSelect != null){
				NGUITools.Destroy(skillSelect.gameObject);
			}
			skillSelect = value; 
		}
	}

	/// <summary>
	/// Local position of the first icon in a section, relative to its title.
	/// </summary>
	protected readonly Vector3 FIRST_ITEM_POSITION = new Vector3 (-210, -120, 0);

	void Start(){
		// Clicking the list background hides the overlay; the subclasses add the collider this
		// needs.
		UIEventListener.Get (SprListBg.gameObject).onClick = HideItemSelect;
	}

	/// <summary>
	/// Non-NONE types get a new clone of ObjRarityType whose background sprite and first-child
	/// label are set per quality and stored in the matching title field; NONE reuses and shows the
	/// existing ObjNotGetTitle.
	/// </summary>
	protected GameObject createTitleByType(UiPageSkillList.qualityType type, GameObject titleParent){
		if(type != UiPageSkillList.qualityType.NONE) {
			GameObject titleItem = NGUITools.AddChild (titleParent, ObjRarityType);
			UISprite typeBg = titleItem.GetComponent<UISprite>();
			UILabel typeName = titleItem.transform.GetChild (0).GetComponent<UILabel>();
			titleItem.SetActive (true);
			ConfigLanguage config = Main.config.language;
			switch (type) {
			case UiPageSkillList.qualityType.EPIC:
				typeBg.spriteName = "shishitiao";
				typeName.text = config.GetInfoByIndex (39111); 
				ObjEpicTitle = titleItem;
				break;
			case UiPageSkillList.qualityType.EXCELLENT:
				typeBg.spriteName = "xiyoutiao";
				typeName.text = config.GetInfoByIndex (39112);
				ObjExcellentTitle = titleItem;
				break;
			case UiPageSkillList.qualityType.GENERAL:
				typeBg.spriteName = "putongtiao";
				typeName.text = config.GetInfoByIndex (39113);
				ObjGeneralTitle = titleItem;
				break;
			}
			return titleItem;
		}else{
			ObjNotGetTitle.SetActive (true);
			return ObjNotGetTitle;
		}
	}

	protected void newItemClick(){
		// Decrements the stored new-item count without going below zero: a missing key reads 1 and
		// a stored 0 is treated as 1, so 3 becomes 2 and 0 stays 0.
		int newItemCount = PlayerPrefs.GetInt("NewGetCount", 1);
		if(newItemCount == 0){
			newItemCount = 1;
		}
		PlayerPrefs.SetInt("NewGetCount", newItemCount - 1);
		Main.scene.ui.NewItemFlag ();
	}

	/// <summary>
	/// 创建被选中遮罩
	/// </summary>
	/// <param name="clickObj">Click object.</param>
	protected void createItemSelect(GameObject clickObj){
		// Setting null destroys any previous overlay, so the next read of SkillSelect clones a new
		// one.
		SkillSelect = null;
		//创建新的
		SkillSelect.SetInfo(clickObj);
		Vector3 clickPos = NGUIMath.WorldToLocalPoint (clickObj.transform.position, UICamera.mainCamera, UICamera.mainCamera, ObjSelected.transform);
		// The overlay is placed 225 units below the clicked icon, as measured in ObjSelected's
		// local space.
		SkillSelect.transform.localPosition = new Vector3(clickPos.x, clickPos.y - 225, 0);
		Main.guide.Next (true);
	}


	// 点击空白处，关闭技能选项
	public void HideItemSelect(GameObject obj = null){
		SkillSelect = null;
	}

	protected GameObject getTitle(UiPageSkillList.qualityType type){
		switch(type){
		case UiPageSkillList.qualityType.EPIC:
			return ObjEpicTitle;
		case UiPageSkillList.qualityType.EXCELLENT:
			return ObjExcellentTitle;
		case UiPageSkillList.qualityType.GENERAL:
			return ObjGeneralTitle;
		case UiPageSkillList.qualityType.NONE:
			return ObjNotGetTitle;
		default:
			return null;
		}
	}

	/// <summary>
	/// 点击disable的ico，移动scrollview
	/// </summary>
	/// <param name="clickItem">Click item.</param>
	protected void clickShowSelectBtn(Transform clickItem){
		// Scrolls the view only when the clicked icon lies below y = -224 in the scroll view's
		// parent space.
		Vector3 icoInView = NGUIMath.WorldToLocalPoint(clickItem.position, UICamera.mainCamera, UICamera.mainCamera, sv.transform.parent);
		int ajustHeight = -224;
		if(icoInView.y < ajustHeight){
			SpringPanel springPanel = sv.GetComponent<SpringPanel>();
			// Target y is abs(clipOffset.y) - 224 - icon y; e.g. clipOffset.y -100 and an icon at
			// -300 give 100 - 224 + 300 = 176, a move of 76 that brings the icon up to -224.
			springPanel.target = new Vector3(0, Mathf.Abs(sv.GetComponent<UIPanel>().clipOffset.y) + ajustHeight - icoInView.y, 0);
			springPanel.enabled = true;
		}
	}
}
