// Stands in for the scene and prefab files: the serialized wiring, start states and named children of the objects the code reads, which a blank placeholder cannot carry.
using System;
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
		if (c is UiNewHandTask newHandTask) NewHandTask(newHandTask);
		if (c is UiPagePvp pagePvp) NewHandTaskButton(pagePvp);
		if (c is UiSignItem signItem) SignItem(signItem);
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

	/// <summary>The newcomer panel's day item is a template that holds the children UiNewHandTask._setSignDayItem looks up by name.</summary>
	static void NewHandTask(UiNewHandTask panel)
	{
		panel.ObjDayItem = panel.transform.Find("ObjDayItem").gameObject;
		panel.ObjDayItem.SetActive(false);
		foreach (string n in new[] { "LabDayInfo", "SprFrame", "SprIcon", "SprIsSign", "SprFlag", "SprIsSoul", "ObjScale" }) panel.ObjDayItem.transform.Find(n);
	}

	/// <summary>The PvP page's newcomer button (the name its _objClick reads) holds the flag UiPagePvp.FreshNewHandMission looks up by name.</summary>
	static void NewHandTaskButton(UiPagePvp page)
	{
		page.BtnNewHandTask = new[] { page.transform.Find("BtnNewHandTask/SprFlag").parent.gameObject };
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
}
