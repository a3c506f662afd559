// Stands in for the scene and prefab files and the art bundles: the serialized wiring, start states and named children of the objects the code reads, which a blank placeholder cannot carry.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>Sets the serialized fields of a scene's component before its Awake (Engine.Serialized).</summary>
	public static void Wire(Component c)
	{
		RangeLowEnds(c);
		if (c is UiChargeReward chargeReward) ChargeReward(chargeReward);
		if (c is BaseChargeReward rewardPage) ChargeRewardPage(rewardPage);
		if (c is UiNewHandTask newHandTask) NewHandTask(newHandTask);
		if (c is UiPagePvp pagePvp) { NewHandTaskButton(pagePvp); PlayerRank(pagePvp); }
		if (c is UIPageFriends pageFriends) WorldChat(pageFriends);
		if (c is ChatInfoItem chatItem) ChatSides(chatItem);
		if (c is UiSignItem signItem) SignItem(signItem);
		SkillPage(c);
		if (c is UiMail mail) Mail(mail);
		if (c is UiAlterHead head) AlterHead(head);
		if (c is UiAlterName alterName) AlterName(alterName);
		if (c is UiPageShop shop) Shop(shop);
		if (c is UiOpenSpecialLottery openSpecialLottery) OpenSpecialLottery(openSpecialLottery);
		if (c is UiPlayerInfo popup) PlayerPopup(popup);
		if (c is SceneFight fight) GemLayer(fight);
		if (c is UiFightInfo fightInfo) FightInfo(fightInfo);
		if (c is FightUiObj fightUi) PauseBtn(fightUi);
		if (c is SceneFightPVEUiRes pveRes) PveSkillBar(pveRes);
		SceneLogin login = c as SceneLogin;
		if (login == null) return;
		Transform t = login.transform;
		// The areas hold their buttons and inputs; the account login and register areas and the version update start hidden.
		login.objLoginByAccount = t.Find("objLoginByAccount").gameObject;
		login.objLoginArea = t.Find("objLoginArea").gameObject;
		login.objRegisterArea = t.Find("objRegisterArea").gameObject;
		login.ObjVerUpdate = t.Find("ObjVerUpdate").gameObject;
		foreach (GameObject area in new[] { login.objLoginArea, login.objRegisterArea, login.ObjVerUpdate }) area.SetActive(false);
		login.btn_quickLogin = t.Find("btn_quicklogin").gameObject;
		login.btn_wxLogin = t.Find("btn_wxlogin").gameObject;
		login.loginInputArea = new[] { "objLoginArea/inputAccount", "objLoginArea/inputPassword" }.Select(p => t.Find(p).GetComponent<UIInput>()).ToArray();
		login.regInputArea = new[] { "objRegisterArea/inputAccount", "objRegisterArea/inputPassword", "objRegisterArea/inputPassword2" }.Select(p => t.Find(p).GetComponent<UIInput>()).ToArray();
		// The buttons' names are the ones SceneLogin._objClick reads; the last is the one _quickLogin hides beside the quick-login button.
		login.listeners = new[] { "objLoginByAccount/btnLogin", "objLoginByAccount/btnRegister", "objLoginArea/btnConfirmLogin", "objLoginArea/btnCancelLogin",
			"objRegisterArea/btnConfirmRegister", "objRegisterArea/btnCancelRegister", "ObjVerUpdate/BtnDownload", "btn_quicklogin", "btn_wxlogin" }
			.Select(p => t.Find(p).GetComponent<UIEventListener>()).ToArray();
	}

	/// <summary>
	/// The charge reward panel: the time-limited page is hidden until TabLimitReward shows it; the tabs are the buttons
	/// UiChargeReward._objClick names, the second the one ShowInfo hides while no time-limited reward runs.
	/// </summary>
	static void ChargeReward(UiChargeReward panel)
	{
		Transform t = panel.transform;
		GameObject byTime = t.Find("rewardByTime").gameObject;
		byTime.SetActive(false);
		panel.rewardByTime = byTime.GetComponent<ChargeRewardByTime>();
		panel.toggleArray = new[] { "TabChargeReward", "TabLimitReward" }.Select(n => t.Find(n).gameObject).ToArray();
		panel.clickListeners = new[] { "BtnClose", "TabChargeReward", "TabLimitReward" }.Select(n => t.Find(n).GetComponent<UIEventListener>()).ToArray();
	}

	/// <summary>
	/// A charge reward page (the regular one and the time-limited one): its take button, BtnGet (the name BaseChargeReward's objClick
	/// reads), sits in ObjClickToGet, the claimable reward that refreshByStatus shows only while a tier is due (ChargeReward.cs:117-158).
	/// </summary>
	static void ChargeRewardPage(BaseChargeReward page)
	{
		page.ObjClickToGet = page.transform.Find("ObjClickToGet").gameObject;
		page.clickListeners = new[] { page.ObjClickToGet.transform.Find("BtnGet").GetComponent<UIEventListener>() };
	}

	/// <summary>
	/// The newcomer panel's day item is a template that holds the children UiNewHandTask._setSignDayItem looks up by name; its click
	/// array holds the buttons ClickEvent names, the panel's own BtnLeft, BtnRight and BtnSignGet among them (whose collider it switches).
	/// </summary>
	static void NewHandTask(UiNewHandTask panel)
	{
		panel.objClick = new[] { "BtnClose", "BtnLeft", "BtnRight", "BtnSignGet" }.Select(n => panel.transform.Find(n).gameObject).ToArray();
		(panel.BtnLeft, panel.BtnRight, panel.BtnSignGet) = (panel.objClick[1], panel.objClick[2], panel.objClick[3]);
		panel.ObjDayItem = panel.transform.Find("ObjDayItem").gameObject;
		panel.ObjDayItem.SetActive(false);
		foreach (string n in new[] { "LabDayInfo", "SprFrame", "SprIcon", "SprIsSign", "SprFlag", "SprIsSoul", "ObjScale" }) panel.ObjDayItem.transform.Find(n);
	}

	/// <summary>The PvP page's newcomer button (the name its _objClick reads) holds the flag UiPagePvp.FreshNewHandMission looks up by name.</summary>
	static void NewHandTaskButton(UiPagePvp page)
	{
		page.BtnNewHandTask = new[] { page.transform.Find("BtnNewHandTask/SprFlag").parent.gameObject };
	}

	/// <summary>
	/// The PvP page's ranking is not in the scene: BtnPlayerRank makes it from its prefab (UiPagePvp._openPlayerRank), CmdFight shows a
	/// ranking reply only once it is there, and its BtnClose hides it (UiPlayerRank._objClick). An unassigned field is one that equals null.
	/// </summary>
	static void PlayerRank(UiPagePvp page)
	{
		GameObject unassigned = Engine.CreateAsset("playerRank");
		page.playerRank = unassigned.GetComponent<UiPlayerRank>();
		UnityEngine.Object.DestroyImmediate(unassigned);
	}

	/// <summary>
	/// The friends page's world chat starts hidden (before its component wakes): the page shows it on its tab (UIPageFriends._showUIByType),
	/// and the chat joins the room on its enable (UiWorldChat.OnEnable).
	/// </summary>
	static void WorldChat(UIPageFriends page)
	{
		GameObject chat = page.transform.Find("worldChat").gameObject;
		chat.SetActive(false);
		page.worldChat = chat.GetComponent<UiWorldChat>();
	}

	/// <summary>A chat row shows one side at a time (ChatInfoItem.SetInfo switches ObjOurSide and ObjOtherSide): each side holds its own bubble and labels.</summary>
	static void ChatSides(ChatInfoItem item)
	{
		Transform our = item.transform.Find("ObjOurSide"), other = item.transform.Find("ObjOtherSide");
		(item.ObjOurSide, item.SprOurBg, item.LabOurPlayerName, item.LabOurChatInfo) = (our.gameObject, our.Find("SprOurBg").GetComponent<UISprite>(), our.Find("LabOurPlayerName").GetComponent<UILabel>(), our.Find("LabOurChatInfo").GetComponent<UILabel>());
		(item.ObjOtherSide, item.SprOtherBg, item.LabOtherPlayerName, item.LabOtherChatInfo) = (other.gameObject, other.Find("SprOtherBg").GetComponent<UISprite>(), other.Find("LabOtherPlayerName").GetComponent<UILabel>(), other.Find("LabOtherChatInfo").GetComponent<UILabel>());
	}

	/// <summary>A number field with a [Range] starts at the range's low end (GetGoldEffect.objGoldCount: the coins that fly).</summary>
	static void RangeLowEnds(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			RangeAttribute range = f.GetCustomAttribute<RangeAttribute>();
			if (range == null || Convert.ToSingle(f.GetValue(c)) >= range.min) continue;
			f.SetValue(c, f.FieldType == typeof(int) ? (object)(int)range.min : range.min);
		}
	}

	/// <summary>A sign item's click signs (UiSignItem.ClickToSign takes the clicked object), as the item's button sends it.</summary>
	static void SignItem(UiSignItem item)
	{
		item.gameObject.AddComponent<UIButtonMessage>().functionName = "ClickToSign";
	}

	/// <summary>An array's cells made as children named as the engine names array elements (field, field1 ...), each wired with its position.</summary>
	static T[] Cells<T>(Component owner, string field, int length, Action<T, int> wire) where T : Component
	{
		return Enumerable.Range(0, length).Select(i => { T cell = owner.transform.Find(i == 0 ? field : field + i).GetComponent<T>(); wire(cell, i); return cell; }).ToArray();
	}

	/// <summary>
	/// The skill page: a tab per skill set (DataCharacter reads set0-set2) and a cell per slot of a set (the four skill slots the
	/// server states, the four equipment slots item0-item3), each index its position; the choosing overlay starts hidden.
	/// </summary>
	static void SkillPage(Component c)
	{
		if (c is UiPageSkill skillPage) skillPage.currentBtnArray = Cells<UiPageSkillCurrentBtn>(c, "currentBtnArray", 3, (b, i) => b.index = i);
		if (c is UiPageSkillGrid skillGrid) skillGrid.gridArray = Cells<UiPageSkillGridItem>(c, "gridArray", 4, (g, i) => g.index = i);
		if (c is UiPageSkillEquipGrid equipGrid) equipGrid.gridArray = Cells<UiPageSkillEquipGridItem>(c, "gridArray", 4, (g, i) => g.index = i);
		if (c is UiPageSkillSelectBg) c.gameObject.SetActive(false);
	}

	/// <summary>
	/// The mail panel: the row template sits in the scroll view (_addItems makes the rows beside it, ReloadMailItems clears the
	/// scroll view's rows); the attachment template holds the icons _setAttachmentIcon looks up by name and its count label as the
	/// second child (_setAttachmentInfo). Both templates start hidden: the code shows each copy it makes. The take button
	/// objGetAttachment, whose collider _attachmentIsGet switches off once taken (UiMail.cs:341-352), is the click array's
	/// btnGetAttachment (the name _btnClick reads); the array's other buttons stay under the placeholder named after the field.
	/// </summary>
	static void Mail(UiMail mail)
	{
		mail.sv = mail.transform.Find("sv").GetComponent<UIScrollView>();
		mail.mailItem = mail.sv.transform.Find("mailItem").gameObject;
		Transform attachment = mail.transform.Find("ObjMailAttachment");
		attachment.Find("SprItemIcon");
		attachment.GetChild(1).GetComponent<UILabel>();
		attachment.Find("SprSoulFrame/SprSoul");
		mail.ObjMailAttachment = attachment.gameObject;
		foreach (GameObject template in new[] { mail.mailItem, mail.ObjMailAttachment }) template.SetActive(false);
		mail.objGetAttachment = mail.transform.Find("btnGetAttachment").gameObject;
		mail.clickListeners = new[] { "clickListeners", "btnGetAttachment" }.Select(n => mail.transform.Find(n).GetComponent<UIEventListener>()).ToArray();
	}

	/// <summary>
	/// The head panel's icon cell, named after its icon by _init: its first child is the selection mark (_iconClick and SetInfo
	/// show it), another holds the texture, whose parent's name _iconClick reads as the icon id. The template starts hidden.
	/// </summary>
	static void AlterHead(UiAlterHead head)
	{
		Transform icon = head.transform.Find("ObjIcon");
		icon.GetChild(1).GetComponent<UITexture>();
		head.ObjIcon = icon.gameObject;
		head.ObjIcon.SetActive(false);
	}

	/// <summary>
	/// The rename panel's buttons are the ones UiAlterName._objClick names. The confirm button, whose collider _objClick switches
	/// off, is the sprite _inputNameChanged switches and the parent of the gold count, which ShowError switches back on; the second
	/// confirmation (ObjReNameConfirm, which _alterConfirm shows and BtnConfirm hides) holds BtnConfirm and starts hidden.
	/// </summary>
	static void AlterName(UiAlterName panel)
	{
		Transform t = panel.transform;
		panel.SprBtnConfirm = t.Find("BtnAlterConfirm").GetComponent<UISprite>();
		panel.LabNeedGoldCount = t.Find("BtnAlterConfirm/LabNeedGoldCount").GetComponent<UILabel>();
		panel.ObjReNameConfirm = t.Find("ObjReNameConfirm").gameObject;
		panel.ObjReNameConfirm.SetActive(false);
		panel.clickListeners = new[] { "BtnClose", "BtnAlterConfirm", "BtnCancel", "ObjReNameConfirm/BtnConfirm" }.Select(p => t.Find(p).GetComponent<UIEventListener>()).ToArray();
	}

	/// <summary>
	/// The shop page's lottery boxes: one per box of the lottery info's six (ids 1-6) that SetShopData has a row for, each carrying its id.
	/// The page's items are the four itemPosition lays out (UiPageShop.cs:145-152), the first the soul box itself (_unlockSpecialLottery,
	/// :215-234), which ObjLotteryAndMark holds: OpenSpecialLottery(false) hides it along with ObjLotteryAndMark (:249-252).
	/// </summary>
	static void Shop(UiPageShop shop)
	{
		int[] ids = Enumerable.Range(1, 6).Where(id => Main.config.shop.GetDataById(id).boxId == id).ToArray();
		shop.Boxes = Cells<UiShopBox>(shop, "Boxes", ids.Length, (b, i) => b.boxId = ids[i]).Select(b => b.gameObject).ToArray();
		shop.ObjLotteryAndMark = shop.transform.Find("ObjLotteryAndMark").gameObject;
		shop.specialLottery = shop.ObjLotteryAndMark.transform.Find("specialLottery").GetComponent<UiSpecialLottery>();
		shop.shopItems = new[] { shop.specialLottery.gameObject }.Concat(Enumerable.Range(1, 3).Select(i => shop.transform.Find("shopItems" + i).gameObject)).ToArray();
	}

	/// <summary>The soul box's unlock pop-up: its buttons are the two UiOpenSpecialLottery.ClickEvent names (UiOpenSpecialLottery.cs:12-19).</summary>
	static void OpenSpecialLottery(UiOpenSpecialLottery popup)
	{
		popup.objClick = new[] { "btnSeeDetail", "btnClose" }.Select(n => popup.transform.Find(n).gameObject).ToArray();
	}

	/// <summary>The other-player popup (the PlayerInfo prefab; the personal panel holds a UiPlayerInfo of its own) starts hidden: every caller shows it before asking for the details.</summary>
	static void PlayerPopup(UiPlayerInfo popup)
	{
		if (popup.GetComponents<UiPersonalInfo>().Length == 0) popup.gameObject.SetActive(false);
	}

	/// <summary>SceneFight holds the layer of the PvP gems, which its Awake finds by name (GameObject.Find("GemLayer")).</summary>
	static void GemLayer(SceneFight fight)
	{
		fight.transform.Find("GemLayer");
	}

	/// <summary>The versus panel of the PvP scene (SceneFight) is the PvP one: its end hands on to the PvP controller (UiFightInfo.EndInfo).</summary>
	static void FightInfo(UiFightInfo info)
	{
		info.isPvp = info.transform.root.GetComponents<SceneFight>().Length > 0;
	}

	/// <summary>
	/// The PvP fight UI's pause button carries FightUiPauseBtn, which opens the pause tip (FightUiObj.pauseTip); the tip starts
	/// hidden (its Open shows it) and is the PvP one (UiPauseTip.isPVP: its quit hands on to the PvP command).
	/// </summary>
	static void PauseBtn(FightUiObj ui)
	{
		ui.transform.Find("pauseBtn").GetComponent<FightUiPauseBtn>();
		GameObject tip = ui.transform.Find("pauseTip").gameObject;
		tip.SetActive(false);
		ui.pauseTip = tip.GetComponent<UiPauseTip>();
		ui.pauseTip.isPVP = true;
	}

	/// <summary>The PvE skill bar's buttons: each one's index is its position in btnArray (PVEUiSkillBar.InitUi matches it to the skill's slot); they start hidden, InitUi shows those of filled slots.</summary>
	static void PveSkillBar(SceneFightPVEUiRes res)
	{
		res.skillBar = res.transform.Find("skillBar").GetComponent<PVEUiSkillBar>();
		for (int i = 0; i < res.skillBar.btnArray.Length; i++) { res.skillBar.btnArray[i].index = i; res.skillBar.btnArray[i].gameObject.SetActive(false); }
	}

	/// <summary>
	/// The bundles' prefabs: the ui bundle holds one blank gem prefab a gem type (DefGem.TYPE_*), named so that FightCreate's
	/// "GemPrefab" search finds it, its FightGemObj of that type; and the unlock pop-ups GetPrefab names (lower-cased, as it looks
	/// them up), each carrying the component of its name: the soul box's (UiSpecialLottery.cs:171) and the PvP free box's (UiPagePvp.cs:407).
	/// </summary>
	public static IEnumerable<GameObject> Bundle(string name)
	{
		if (name != "ui.assetbundle") yield break;
		foreach (FieldInfo f in typeof(DefGem).GetFields().Where(f => f.IsLiteral && f.Name.StartsWith("TYPE_")))
		{
			GameObject gem = Engine.CreateAsset("gemprefab" + f.GetValue(null));
			gem.GetComponent<FightGemObj>().type = (int)f.GetValue(null);
			yield return gem;
		}
		foreach (Type component in new[] { typeof(UiOpenSpecialLottery), typeof(UiOpenPvp) })
		{
			GameObject popup = Engine.CreateAsset(component.Name.ToLower());
			popup.GetComponent(component);
			yield return popup;
		}
	}
}
