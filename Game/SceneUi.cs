/*
 * Runs the main menu scene: five pages sit side by side in a horizontally scrolling View, with a
 * bottom bar of buttons and several popups built on first use under uiRoot. Awake registers this
 * object as Main.scene.ui, wires the bottom buttons and the drag callbacks, and then handles
 * notices, the new-item flag and the gold effect. A button click, a drag that ends centred on
 * another page, MoveToPage, and the return from a fight in Start each set currentPageNum and then
 * call BottomBarPlay. BottomBarPlay tweens the bar, sets currentPage, records the top bar type and
 * updates the button scales and arrows. The animationPlay flag is shared by these paths: it
 * requests the bar tween and blocks drag tracking while it is set.
 */
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;

public class SceneUi : SceneBase
{
	/// <summary>
	/// Popup backing fields stay null until the matching property getter clones its prefab under
	/// the UI root and caches the component.
	/// </summary>
	UiPlayerInfo	playerInfo = null;
	GetGoldEffect	goldEffect = null;
	UiSkillCarryTip	skillCarryTip = null;
	UiPageSkillInfoTip	skillInfoTip = null;
	UiPageSkillEquipInfoTip equipInfoTip = null;
	[HideInInspector]
	public UiPersonalInfo personalInfo = null;
	UiGoLocation goCharge = null;
    UiNewGet newGetObj = null;
    UiGetItem getItem = null;
	UiTouchShowTip	touchShowTip	= null;
	UiAlterHead	alterHead	= null;

	
	//-----------------------
	public UnityEngine.GameObject ObjSkillCollect;//除了显示隐藏PanelAdventure的所有panel
	
	public UiTopBar		topBar;
	
	public Transform	uiRoot;
	public UIScrollView panelScrollView;
	public GameObject[]	BottomBars;
	public TweenWidth[]	BottomBarBGWidth;
	public TweenPosition[]	BottomBarBGPosition;
	public GameObject	View;
	public UICenterOnChild	Grid;
	public UiPageShop	pageShop;
	public UiPageSkill	pageSkill;
	public UiPagePvp	pagePvp;
	public UiPagePve	pagePve;
	public UIPageFriends	pageFriends;
	public UiPageBase	currentPage;
	public UISprite	sprNewItem;
	/// <summary>
	/// Top bar type as CheckCurrentTopBar computes it; the starting 3 is the value it gives for
	/// pagePve, the page Start selects.
	/// </summary>
	public int		currentTopBarType = 3;
	/// <summary>
	/// One-based page number, mapped by BottomBarPlay as 1 shop, 2 skill, 3 pvp, 4 pve, 5 friends;
	/// it starts at 4 to match SetCurrentPage(pagePve) in Start.
	/// </summary>
	int	currentPageNum = 4;
	/// <summary>
	/// Set to true just before BottomBarPlay to ask for the bar tween, which clears it;
	/// AnimationEnd also clears it, and DragStarted ignores drags while it is true.
	/// </summary>
	bool animationPlay = false;
	#region 公共参数

	//-----------------------
	
	private	bool	isStartDrag = false;
	/// <summary>
	/// View's local x when a user drag began; Update measures drag distance from it.
	/// </summary>
	private	float	startDragX = 0;
		
	/// <summary>
	/// Each lazy getter below loads a prefab through Main.netResource, clones it under uiRoot with
	/// NGUITools.AddChild, and caches the component; this setter only swaps the reference, so
	/// assigning null makes the next get build a new clone without destroying the old one.
	/// </summary>
	public UiPlayerInfo PlayerInfo
	{
		get
		{
			if(playerInfo == null)
			{
				GameObject PlayerInfoPre = Main.netResource.GetPrefab("PlayerInfo");
				PlayerInfoPre = NGUITools.AddChild(uiRoot.gameObject, PlayerInfoPre);
				playerInfo = PlayerInfoPre.GetComponent<UiPlayerInfo>();
			}
			return 	playerInfo;
		}
		set	{	playerInfo = value;	}
	}
	
	public	GetGoldEffect	GoldEffect
	{
		get
		{
			if(goldEffect == null)
			{
				GameObject GoldEffectPre = Main.netResource.GetPrefab("GoldEffect");
				GoldEffectPre = NGUITools.AddChild(uiRoot.gameObject, GoldEffectPre);
				goldEffect = GoldEffectPre.GetComponent<GetGoldEffect>();
			}
			
			return	goldEffect;
		}
		set	{	goldEffect	= value;	}
	}
	
	public	UiSkillCarryTip	SkillCarryTip
	{
		get
		{
			if(skillCarryTip == null)
			{
				GameObject skillCarryTipPre = Main.netResource.GetPrefab("SkillCarryTip");
				skillCarryTipPre = NGUITools.AddChild(uiRoot.gameObject, skillCarryTipPre);
				skillCarryTip	= skillCarryTipPre.GetComponent<UiSkillCarryTip>();
			}
			
			return	skillCarryTip;
		}
		set	{	skillCarryTip	= value;	}
	}
	
	public UiPageSkillInfoTip	SkillInfoTip
	{
		get
		{
			if(skillInfoTip == null)
			{
				GameObject skillInfoPre = Main.netResource.GetPrefab("SkillInfoTip");
				skillInfoPre = NGUITools.AddChild(uiRoot.gameObject, skillInfoPre);
				skillInfoTip = skillInfoPre.GetComponent<UiPageSkillInfoTip>();
			}
			
			return	skillInfoTip;
		}
		set	{	skillInfoTip	= value;	}
	}
	
	public UiPageSkillEquipInfoTip EquipInfoTip
	{
		get
		{
			if(equipInfoTip == null)
			{
				GameObject equipInfoPre = Main.netResource.GetPrefab("EquipInfo");
				equipInfoPre = NGUITools.AddChild(uiRoot.gameObject, equipInfoPre);
				equipInfoTip = equipInfoPre.GetComponent<UiPageSkillEquipInfoTip>();
			}
			
			return	equipInfoTip;
		}
		set	{	equipInfoTip	= value;	}
	}
	
	public UiPersonalInfo PersonalInfo
	{
		get
		{
			if(personalInfo == null)
			{
				GameObject personalInfoPre = Main.netResource.GetPrefab("PersonalInfo");
				personalInfoPre = NGUITools.AddChild(uiRoot.gameObject, personalInfoPre);
				personalInfo	= personalInfoPre.GetComponent<UiPersonalInfo>();
			}
			return	personalInfo;
		}
		set	{	personalInfo	= value;	}
	}
	
	public UiGoLocation GoCharge
	{
		get
		{
			if(goCharge == null)
			{
				GameObject goChargePre = Main.netResource.GetPrefab("UiGoLocation");
				goChargePre = NGUITools.AddChild(uiRoot.gameObject, goChargePre);
				goCharge = goChargePre.GetComponent<UiGoLocation>();
			}
			
			return	goCharge;
		}
		set	{	goCharge	= value;	}
	}
    /// <summary>
    /// This getter has no setter, so the first clone stays cached; it parents under Main.scene.ui's
    /// uiRoot rather than this object's field.
    /// </summary>
    public UiNewGet NewGetObj
    {
        get
        {
            if (newGetObj == null)
            {
                GameObject obj = Main.netResource.GetPrefab("ShowItemInfo");
                obj = NGUITools.AddChild(Main.scene.ui.uiRoot.gameObject, obj);
                newGetObj = obj.GetComponent<UiNewGet>();
            }
            return newGetObj;
        }
    }

    public UiGetItem GetItem
    {
        get
        {
            if (getItem == null)
            {
                GameObject go = Main.netResource.GetPrefab("UIGetItem");
                go = NGUITools.AddChild(Main.scene.ui.uiRoot.gameObject, go);
                getItem = go.GetComponent<UiGetItem>();
            }
            return getItem;
        }
        // Assigning null first destroys the cached popup's GameObject, so the next get builds a
        // fresh clone; a non-null value only replaces the reference.
        set
        {
            if (value == null)
            {
                NGUITools.Destroy(getItem.gameObject);
            }
            getItem = value;
        }
    }
    public UiTouchShowTip TouchShowTip
    {
		get
		{
			if(touchShowTip == null)
			{
				GameObject go = Main.netResource.GetPrefab("UiTouchShowTip");
				go = NGUITools.AddChild(uiRoot.gameObject, go);
				touchShowTip = go.GetComponent<UiTouchShowTip>();
			}
			return touchShowTip;
		}
        set
        {
            // Same destroy-on-null rule as GetItem.
            if (value == null)
            {
                NGUITools.Destroy(touchShowTip.gameObject);
            }
            touchShowTip = value;
        }
    }
	
	public UiAlterHead AlterHead
	{
		get
		{
			if(alterHead == null)
			{
				GameObject	alterHeadPre = Main.netResource.GetPrefab("AlterHeadPanel");
				alterHeadPre = NGUITools.AddChild(uiRoot.gameObject, alterHeadPre);
				alterHead	= alterHeadPre.GetComponent<UiAlterHead>();
			}
			return	alterHead;
		}
		
		set	{	alterHead = value;	}
	}
	
	#endregion
	
	public	BoxCollider[]	guideColliderArray;//引导UI碰撞组件
	//---------------------------
	
	public GameObject[] btnObjArray;
	
	protected 	override void Awake()
	{
		base.Awake();
		
		// Registration and event wiring only happen when Main.scene exists; the later steps in
		// Awake run either way.
		if(Main.scene != null)
        {
			//UI界面状态
			Application.targetFrameRate = 30;
			// Other code reaches the pages through Main.scene.ui, for example
			// Main.scene.ui.pageShop further down.
			Main.scene.ui		= this;
			Main.scene.currentScene = this;
		
			// Every bottom button gets the same click handler, which works out its page from the
			// last character of the button's name.
			foreach(GameObject _go in BottomBars)
			{
				UIEventListener.Get(_go).onClick	= BottomBarsClick;
				Main.monoTool.AddBtnSound(_go);
			}
			
			// A drag end sets off the delayed page check, and a drag start records the start
			// position for Update.
			View.GetComponent<UIScrollView>().onDragFinished = CheckBottomBarsState;
			View.GetComponent<UIScrollView>().onDragStarted = DragStarted;
			// When the centre-on-child scroll settles, the flags are cleared and the guide is
			// checked.
			Grid.onFinished 		= AnimationEnd;
			Main.guide.OpenSceneMask(false);
		}
		
		//显示新物品标记
		NewItemFlag();
		//服务器会判断code有效个或已经请求过，如果有问题会重发，这里无需再判断
		Main.cmd.invite.InputInviteCode("", 3);
		
		ShowNoticeInfo();
		
		//新物品检测
		int _isGetNewItem = PlayerPrefs.GetInt("GET_NEW_ITEM", 0);
		// The flag is deleted before the lottery check, so a single stored 1 causes only one
		// check.
		if(_isGetNewItem == 1)
		{
			PlayerPrefs.DeleteKey("GET_NEW_ITEM");
			Main.scene.ui.pageShop.specialLottery.CheckUnlockSpecialLottery();
		}
		//判断跳转到主界面是否显示增加金币特效
		ComeToUIGoldEffect();
	}
	
	protected override void Start() 
	{
		base.Start();
		
		//进入新手引导界面同意开启滑动
		if(panelScrollView != null)
		{
			panelScrollView.enabled			= true;
		}
		
		Main.guide.SetParent(uiRoot);
		// The initial page is PVE, consistent with currentPageNum 4.
		SetCurrentPage(pagePve);
		
		//从战斗界面返回时
		if(Main.scene.LastScene == DefScene.SceneState.FIGHT)
		{
			// When coming back from a fight the panel is reset to x 0, which is page 3 by the
			// BottomBarsClick formula (3-3)*-768 = 0. The page is then set to 3 with top bar type
			// 2, and the bar animation runs.
			View.GetComponent<UIPanel>().clipOffset	= new Vector2(0, 0);
			View.transform.localPosition			= new Vector3(0, 0, 0);
			currentTopBarType = 2;
			currentPageNum = 3;
			animationPlay = true;
			BottomBarPlay();
		}
		if(pageSkill != null) {
			pageSkill.UpdateUi();
		}

		Main.guide.StartGuide();
		
		_showNewGetIcon();
	}
	
	public	void	ShowNoticeInfo()
	{
		string	_showNoticeDate = PlayerPrefs.GetString("SHOW_NOTICE_INFO");
		//指定关卡不显示公告
		int stage			= Main.data.chapter.GetcurrentStageId();
		
		// Shows the notice only if the stored date string differs from today's short date, the
		// character has notice images, and the current stage is not in the no-tips list.
		if(_showNoticeDate != System.DateTime.Now.ToShortDateString() && 
			Main.data.character.noticeImgCount > 0 && 
			!Main.config.global.noTipsLevel.Contains(stage))
		{
			GameObject	uiEmailObj = Main.netResource.GetPrefab("UINotice");
			uiEmailObj = NGUITools.AddChild(uiRoot.gameObject, uiEmailObj);
			uiEmailObj.GetComponent<UiNotice>().ShowNotice(false);
		}
	}
	
	//显示新获得内容标记
	private	void	_showNewGetIcon()
	{
		// The stored value is comma-separated and only its first field is read as the type; for
		// example "2,5" gives 2, and the default "-1" means nothing new, so no icon is shown.
		string	_newGetInfo	= PlayerPrefs.GetString("NEW_GET_ICON", "-1");
		int	_newGetType	= int.Parse(_newGetInfo.Split(',')[0]);
		//有新获得内容时显示
		if(_newGetType != -1)
		{
			GameObject	newGetIconObj	= Main.netResource.GetPrefab("UINewGetIcon");
			// This icon is parented to the object tagged UIRoot, not to the uiRoot field.
			newGetIconObj	= NGUITools.AddChild(GameObject.FindGameObjectWithTag("UIRoot"), newGetIconObj);
			newGetIconObj.GetComponent<UINewGetIcon>().SetInfo(_newGetType);
		}
	}
	//判断跳转到主界面是否显示增加金币特效
	public void ComeToUIGoldEffect()
	{
		// The PVE gold count takes precedence; the PVP key is read only when the PVE count is 0.
		// Each uses its own page's callback for when the effect ends.
		string	_goldKeyVal = "PVE_GET_GOLD_COUNT";
		int _addGold = PlayerPrefs.GetInt(_goldKeyVal, 0);
		if(_addGold != 0)
		{
			SetGoldEffect(_addGold, pagePve.WaitTimeStartFly);
		}
		else
		{
			_goldKeyVal = "PVP_GET_GOLD_COUNT";
			_addGold = PlayerPrefs.GetInt(_goldKeyVal, 0);
			if(_addGold != 0)
				SetGoldEffect(_addGold, pagePvp.WaitTimeSetStar);
		}
	}
	

    public void SetGoldEffect(int goldCount, GetGoldEffect.GoldEffectOver effectOver)
	{
		// Reading GoldEffect creates the effect object on first use; it is then activated after
		// its count and callback are set.
		GoldEffect.SetGoldCount(goldCount, effectOver);
		GoldEffect.gameObject.SetActive(true);
	}
	
	//设置整体页面位移
	public	void	MoveToPage(int pageIndex)
	{
		// The old page number is kept so the bar is animated only on a real change.
		int	curPageNum = currentPageNum;
		
		SpringPanel	_sp = View.GetComponent<SpringPanel>();
		if(_sp == null)
		{
			_sp = View.gameObject.AddComponent<SpringPanel>();
		}
		
		// Panel x for a page is 1536 - (pageIndex-1)*768: page 1 gives 1536, page 3 gives 0 and
		// page 5 gives -1536, the same positions BottomBarsClick uses.
		_sp.target = new Vector3(1536 - (pageIndex - 1) * 768, 0, 0);
		_sp.enabled = true; 
		
		currentPageNum = pageIndex;
		
		animationPlay = true;
		
		if(pageIndex != curPageNum)
			BottomBarPlay();
		
	}
	
	protected override void Update() 
	{
		// Once a user drag has moved View 50 units or more from where it started, the guide's
		// scene mask is opened, and this is repeated each frame while the drag lasts.
		if(isStartDrag)	//开始拖拽的时候
		{
			if(Mathf.Abs(View.transform.localPosition.x - startDragX) >= 50)
			{
				Main.guide.OpenSceneMask(true);
			}
		}
	}
	
	/// <summary>
	/// Refreshes the skill page when present and restarts the guide.
	/// </summary>
	public	void 	AutoScrollCheck()
	{
		if(pageSkill != null)
			pageSkill.UpdateUi();
		Main.guide.StartGuide();
	}
	
	
	//////////////////////////////////////////////
	
	public	override void 	Destroy()
	{
		base.Destroy();
	}
	
	//////////////////////////////////////////////
	
	public	override	void	Run(float _time)
	{
		base.Run(_time);
	}
	
	
	#region 公共方法
	public override	void	UpdateUi()
	{
	}
	//-------------------------
	#endregion
	//--------------------------
	public void	SetCurrentPage(UiPageBase _page)
	{
    	// With the world chat visible, the friends page sends WorldChat(3) and any other page
    	// sends WorldChat(2).
    	currentPage = _page;
		
		if(currentPage == pageFriends)
		{
			if(pageFriends.worldChat.gameObject.activeInHierarchy)
			{
    			Main.cmd.friendChat.WorldChat(3);
			}
		}
		else
		{
			if(pageFriends.worldChat.gameObject.activeInHierarchy)
			{
    			Main.cmd.friendChat.WorldChat(2);
			}
		}
		
		// On the PVE page the task tip is scheduled unless the chapter data says the player came
		// from PVE; on any other page it is hidden.
		if(currentPage == pagePve)
		{
			if(!Main.data.chapter.isFromPve)
				pagePve.WaitTimeShowTaskTip();
		}
		else
			pagePve.HideTaskTipInfo(false);
	}

	public	void	SetBottomBarShopClick()
	{
		// Acts as a tap on the first bottom button, so the page is whatever digit that button's
		// name ends in.
		BottomBarsClick(BottomBars[0]);
	}
	//--------------------------
	
	//底部导航点击方法
	private void	BottomBarsClick(GameObject go)
	{
		//通用点击音效
		Main.sound.PlayBtnAudio();
		
		// The page comes from the last character of the button name, so "btn_2" gives 2; names
		// must end in a single digit from 1 to 5.
		int	_index = int.Parse(go.name.Substring(go.name.Length - 1, 1));
		// Tapping the current page does nothing beyond the click sound already played.
		if(currentPageNum == _index) 
			return;
		
		if(_index == 2)
			Main.guide.Next("btn_2");
		else if(_index == 4)
			Main.guide.Next("btn_4");
		else if(_index == 1)
			Main.guide.Next("btn_1");
		
		Main.guide.OpenSceneMask(true);
		// Scrolls to x = (_index-3)*-768 with spring strength 8; for example index 5 gives -1536.
		// AnimationEnd runs when the scroll arrives.
		SpringPanel.Begin(View, new Vector3((_index - 3) * -768f, View.transform.localPosition.y, View.transform.localPosition.z), 8).onFinished = AnimationEnd;
		// The page is set before BottomBarPlay, which reads it to choose the tween targets and the
		// current page.
		currentPageNum = _index;
		
		//切换回主城重置主城的布局
		if(currentPageNum == 1)
			pageShop.ResetScrollView();
		else if(currentPageNum == 2)
			pageSkill.ResetScrollView();
		
		animationPlay = true;
		BottomBarPlay();
	}
	
	private void	AnimationEnd()
	{
		// Ends both the drag tracking and the animation state; the guide is checked only when no
		// guide step is active.
		isStartDrag = false;
		animationPlay = false;
		if(Main.guide.IsGuideNow() == false) Main.guide.Check(true);
	}
	
	///页面拖动结束 检查底部Bar
	public 	void CheckBottomBarsState()
	{
		startDragX = 0;
		isStartDrag = false;
		// CheckBarPage runs 0.1 seconds later through Invoke by name, so renaming that method
		// breaks this call silently.
		Invoke("CheckBarPage", .1f);
	}
	
	//拖拽开始
	void	DragStarted()
	{
		// Drags that begin while a page animation is pending are not tracked, so Update only
		// reacts to drags from rest.
		if(!animationPlay)
		{
			startDragX = View.transform.localPosition.x;
			isStartDrag = true;
		}
	}
	
	
	void	CheckBarPage()
	{
		// Reads the page from the last character of the centred child's name, the same naming rule
		// as the bottom buttons.
		int	CurPageNum = int.Parse(Grid.centeredObject.name.Substring(Grid.centeredObject.name.Length - 1, 1));
		if(currentPageNum == CurPageNum) return;
		
		currentPageNum = CurPageNum;
		
		//切换回主城重置主城的布局
		if(currentPageNum == 1)
			pageShop.ResetScrollView();
		else if(currentPageNum == 2)
			pageSkill.ResetScrollView();
		
		animationPlay = true;
		BottomBarPlay();
		// Unlike the click path, a drag calls the guide check directly, without waiting for
		// AnimationEnd.
		Main.guide.Check(true);
	}
	
	//底部导航动画播放
	private void BottomBarPlay()
	{
		//播放底部导航动画
		if(animationPlay)
		{
			// The flag is cleared here so the width and position tweens run once per request; the
			// page, top bar, scale and arrow updates after this block run on every call.
			animationPlay = false;
			
			//选择页面上的与当前非同级的设置为小按钮
			for(int i=0;i<BottomBarBGWidth.Length;i++)
			{
				//如果不是目标按钮
				if(currentPageNum-1 != i)
				{
					//如果按钮背景为179像素宽度
					if(BottomBarBGWidth[i].cachedWidget.width == 179)
					{
						//设置为99像素宽度
						BottomBarBGWidth[i].from = 179;
						// Any non-target button currently 179 wide shrinks to 99; buttons already
						// at 99 are left alone.
						BottomBarBGWidth[i].to = 99;
						BottomBarBGWidth[i].ResetToBeginning();
						BottomBarBGWidth[i].enabled = true;

					}
				}				
			}
			
			//根据目标按钮改变所有其他按键的位置
			if(currentPageNum == 1)
			{
				//第一页
				//第二个按键到-60
				if(BottomBarBGPosition[1].to.x != -60)
				{
					// Button 0 never moves. Buttons 1 to 3 get x targets per page: page 1 (-60,
					// 40, 139), page 2 (-99, 40, 139), page 3 (-139, 0, 139), page 4 (-139, -40,
					// 99), page 5 (-139, -40, 59). A tween restarts from the current x only when
					// its target changes.
					BottomBarBGPosition[1].from = new Vector3(BottomBarBGPosition[1].transform.localPosition.x, 0, 0);
					BottomBarBGPosition[1].to = new Vector3(-60, 0,0);
					BottomBarBGPosition[1].ResetToBeginning();
					BottomBarBGPosition[1].enabled = true;
				}				
				//第三个到40
				if(BottomBarBGPosition[2].to.x != 40)
				{
					BottomBarBGPosition[2].from = new Vector3(BottomBarBGPosition[2].transform.localPosition.x, 0, 0);
					BottomBarBGPosition[2].to = new Vector3(40, 0,0);
					BottomBarBGPosition[2].ResetToBeginning();
					BottomBarBGPosition[2].enabled = true;
				}				
				//第四个到139
				if(BottomBarBGPosition[3].to.x != 139)
				{
					BottomBarBGPosition[3].from = new Vector3(BottomBarBGPosition[3].transform.localPosition.x, 0, 0);
					BottomBarBGPosition[3].to = new Vector3(139, 0,0);
					BottomBarBGPosition[3].ResetToBeginning();
					BottomBarBGPosition[3].enabled = true;
				}				
				
			}
			else if(currentPageNum == 2)
			{
				//第二页
				//第二个到-99
				if(BottomBarBGPosition[1].to.x != -99)
				{
					BottomBarBGPosition[1].from = new Vector3(BottomBarBGPosition[1].transform.localPosition.x, 0, 0);
					BottomBarBGPosition[1].to = new Vector3(-99, 0,0);
					BottomBarBGPosition[1].ResetToBeginning();
					BottomBarBGPosition[1].enabled = true;
				}
				//第三个到40
				if(BottomBarBGPosition[2].to.x != 40)
				{
					BottomBarBGPosition[2].from = new Vector3(BottomBarBGPosition[2].transform.localPosition.x, 0, 0);
					BottomBarBGPosition[2].to = new Vector3(40, 0,0);
					BottomBarBGPosition[2].ResetToBeginning();
					BottomBarBGPosition[2].enabled = true;
				}
				//第四个到139
				if(BottomBarBGPosition[3].to.x != 139)
				{
					BottomBarBGPosition[3].from = new Vector3(BottomBarBGPosition[3].transform.localPosition.x, 0, 0);
					BottomBarBGPosition[3].to = new Vector3(139, 0,0);
					BottomBarBGPosition[3].ResetToBeginning();
					BottomBarBGPosition[3].enabled = true;
				}
			}
			else if(currentPageNum == 3)
			{
				//第三页
				//第二个到-139
				if(BottomBarBGPosition[1].to.x != -139)
				{
					BottomBarBGPosition[1].from = new Vector3(BottomBarBGPosition[1].transform.localPosition.x, 0, 0);
					BottomBarBGPosition[1].to = new Vector3(-139, 0,0);
					BottomBarBGPosition[1].ResetToBeginning();
					BottomBarBGPosition[1].enabled = true;
				}
				//第三个到0
				if(BottomBarBGPosition[2].transform.localPosition.x != 0)
				{
					// For page 3 the third button compares its current x instead of the tween
					// target, so its tween restarts whenever that button is away from 0.
					BottomBarBGPosition[2].from = new Vector3(BottomBarBGPosition[2].transform.localPosition.x, 0, 0);
					BottomBarBGPosition[2].to = new Vector3(0, 0,0);
					BottomBarBGPosition[2].ResetToBeginning();
					BottomBarBGPosition[2].enabled = true;
				}
				//第四个到139
				if(BottomBarBGPosition[3].to.x != 139)
				{
					BottomBarBGPosition[3].from = new Vector3(BottomBarBGPosition[3].transform.localPosition.x, 0, 0);
					BottomBarBGPosition[3].to = new Vector3(139, 0,0);
					BottomBarBGPosition[3].ResetToBeginning();
					BottomBarBGPosition[3].enabled = true;
				}
				
			}
			else if(currentPageNum == 4)
			{
				//第四页
				//第二个到-139
				if(BottomBarBGPosition[1].to.x != -139)
				{
					BottomBarBGPosition[1].from = new Vector3(BottomBarBGPosition[1].transform.localPosition.x, 0, 0);
					BottomBarBGPosition[1].to = new Vector3(-139, 0,0);
					BottomBarBGPosition[1].ResetToBeginning();
					BottomBarBGPosition[1].enabled = true;
				}
				//第三个到-40
				if(BottomBarBGPosition[2].to.x != -40)
				{
					BottomBarBGPosition[2].from = new Vector3(BottomBarBGPosition[2].transform.localPosition.x, 0, 0);
					BottomBarBGPosition[2].to = new Vector3(-40, 0,0);
					BottomBarBGPosition[2].ResetToBeginning();
					BottomBarBGPosition[2].enabled = true;
				}
				//第四个到99
				if(BottomBarBGPosition[3].to.x != 99)
				{
					BottomBarBGPosition[3].from = new Vector3(BottomBarBGPosition[3].transform.localPosition.x, 0, 0);
					BottomBarBGPosition[3].to = new Vector3(99, 0,0);
					BottomBarBGPosition[3].ResetToBeginning();
					BottomBarBGPosition[3].enabled = true;
				}
				
			}
			else if(currentPageNum==5)
			{
				//第五页
				//第二个到-139
				if(BottomBarBGPosition[1].to.x != -139)
				{
					BottomBarBGPosition[1].from = new Vector3(BottomBarBGPosition[1].transform.localPosition.x, 0, 0);
					BottomBarBGPosition[1].to = new Vector3(-139, 0,0);
					BottomBarBGPosition[1].ResetToBeginning();
					BottomBarBGPosition[1].enabled = true;
				}
				//第三个到-40
				if(BottomBarBGPosition[2].to.x != -40)
				{
					BottomBarBGPosition[2].from = new Vector3(BottomBarBGPosition[2].transform.localPosition.x, 0, 0);
					BottomBarBGPosition[2].to = new Vector3(-40, 0,0);
					BottomBarBGPosition[2].ResetToBeginning();
					BottomBarBGPosition[2].enabled = true;
				}
				//第四个到59
				if(BottomBarBGPosition[3].to.x != 59)
				{
					BottomBarBGPosition[3].from = new Vector3(BottomBarBGPosition[3].transform.localPosition.x, 0, 0);
					BottomBarBGPosition[3].to = new Vector3(59, 0,0);
					BottomBarBGPosition[3].ResetToBeginning();
					BottomBarBGPosition[3].enabled = true;
				}
			}
			
			
			//设置目标按钮为大按钮
			BottomBarBGWidth[currentPageNum-1].from= 99;
			BottomBarBGWidth[currentPageNum-1].to = 179;
			BottomBarBGWidth[currentPageNum-1].ResetToBeginning();
			BottomBarBGWidth[currentPageNum-1].enabled = true;
		}
		
		// Maps the page number to the page object; any number outside 1 to 5 leaves currentPage
		// unchanged.
		if(currentPageNum == 1)
			SetCurrentPage(pageShop);
		else if(currentPageNum == 2)
			SetCurrentPage(pageSkill);
		else if(currentPageNum == 3)
			SetCurrentPage(pagePvp);
		else if(currentPageNum == 4)
			SetCurrentPage(pagePve);
		else if(currentPageNum == 5)
			SetCurrentPage(pageFriends);
		
		CheckCurrentTopBar();
		//反馈底部按钮的Scale改变
		SetBottomBarsScale(currentPageNum);
		
		ShowBtnArrow();
	}
	
	private void	SetBottomBarsScale(int _index)
	{
		// The selected button is raised to y -13, shows its first child and replays its
		// TweenScale. Every other button is scaled to 0.89, lowered to y -33 and has its first
		// child hidden.
		for(int _i = 0; _i < BottomBars.Length; _i ++)
		{
			if(_i == _index - 1)
			{
				Vector3	_v = BottomBars[_i].transform.localPosition;
				//将位置重新提升y值
				BottomBars[_i].transform.localPosition = new Vector3(_v.x, -13, _v.z);
				
				BottomBars[_i].transform.GetChild(0).gameObject.SetActive(true);
				BottomBars[_i].GetComponent<TweenScale>().ResetToBeginning();
				BottomBars[_i].GetComponent<TweenScale>().enabled = true;
			}
			else
			{
				BottomBars[_i].transform.localScale	= Vector3.one * 0.89f;
				Vector3	_v = BottomBars[_i].transform.localPosition;
				BottomBars[_i].transform.localPosition = new Vector3(_v.x, -33, _v.z);
				BottomBars[_i].transform.GetChild(0).gameObject.SetActive(false);
			}
		}
	}
	
	//修改顶部栏
	private	void	CheckCurrentTopBar()
	{
		// Shop and skill map to type 1, PVP to 2, PVE to 3, and friends or an unmatched page to 0.
		int	_topBarType	= 0;
		
		if(currentPage == pageShop	|| 
           currentPage == pageSkill)
		{
			_topBarType	= 1;
		}
		else if(currentPage == pagePvp)
		{
			_topBarType = 2;
		}
		else if(currentPage == pagePve)
		{
			_topBarType	= 3;
		}
		else if(currentPage == pageFriends)
		{
			_topBarType	= 0; 
		}
		
		ChangeTopBar(_topBarType);
	}
	
	private	void	ChangeTopBar(int	_topBarType)
	{
		// Only records the new type; this method changes nothing else.
		if(_topBarType == currentTopBarType)
			return  ;
		
		currentTopBarType	= _topBarType;
	}
	
	public	bool 	IsPageSkill()
	{
		if(currentPage == pageSkill) return true;
		return	false;
	}
	
	public	bool IsPagePvp()
	{ if(currentPage == pagePvp) return true; return	false; }
	
	public	bool IsPagePve()
	{ if(currentPage == pagePve) return true; return	false; }
	
	public	bool IsPageShop()
	{ if(currentPage == pageShop) return true; return	false; }
	
	/// <summary>
	/// Returns true when the friends page is current.
	/// </summary>
	public	bool IsPageRank()
	{ if(currentPage == pageFriends) return true; return	false; }
	
	public void UpdateTopBarUI()
	{
		topBar.SetBaseInfo();
	}
	
	private	void	ShowBtnArrow()
	{
		// All arrows are hidden first. Then the current page's button is picked from btnObjArray
		// in the order shop, skill, PVP, PVE, friends, and its left and right arrows pop in from
		// scale 0.1 via their TweenScale.
		HideBtnArrow();
		GameObject	_go	= null;
		
		if(currentPage == pageShop)			
			_go	= btnObjArray[0];
		else if(currentPage == pagePvp)		
			_go	= btnObjArray[2];
		else if(currentPage == pagePve)		
			_go	= btnObjArray[3];
		else if(currentPage == pageFriends)	
			_go	= btnObjArray[4];
		else if(currentPage == pageSkill)   
			_go	= btnObjArray[1];
		if(_go != null)
		{
			Transform	_left	= _go.transform.FindChild("left");
			Transform	_right	= _go.transform.FindChild("right");
			
			if(_left != null)
			{
				_left.localScale = Vector3.one * 0.1f;
				_left.GetComponent<TweenScale>().ResetToBeginning();
				_left.GetComponent<TweenScale>().enabled = true;
				_left.gameObject.SetActive(true);
			}
			if(_right != null)
			{
				_right.localScale = Vector3.one * 0.1f;
				_right.GetComponent<TweenScale>().ResetToBeginning();
				_right.GetComponent<TweenScale>().enabled = true;
				_right.gameObject.SetActive(true);
			}
		}
	}
	
	private	void	HideBtnArrow()
	{
		for(int i = 0; i < btnObjArray.Length; i ++)
		{
			// Children named left or right are optional; a missing one is skipped.
			Transform	_left	= btnObjArray[i].transform.FindChild("left");
			Transform	_right	= btnObjArray[i].transform.FindChild("right");
			
			if(_left != null)			
			{
				_left.gameObject.SetActive(false);
			}
			if(_right != null)
			{
				_right.gameObject.SetActive(false);
			}
		}
	}
    /// <summary>
    /// 根据新物品数量显示或隐藏新物品标记
    /// </summary>
    public void NewItemFlag() 
    {
        // The new-item mark is shown only while the stored NewGetCount is positive.
        int newItemCount = PlayerPrefs.GetInt("NewGetCount", 0);
        if (newItemCount > 0)
        {
            sprNewItem.gameObject.SetActive(true);
        }
        else
        {
            sprNewItem.gameObject.SetActive(false);
        }
    }
}
