// Stands in for the scene files and the art bundles: the serialized wiring of scene objects and prefabs that the code reads, which a blank placeholder cannot name.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>Sets the serialized fields of a scene's component before its Awake (Engine.Serialized).</summary>
	public static void Wire(Component c)
	{
		if (c is SceneFight fight) GemLayer(fight);
		if (c is UiFightInfo fightInfo) FightInfo(fightInfo);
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

	/// <summary>The PvE skill bar's buttons: each one's index is its position in btnArray (PVEUiSkillBar.InitUi matches it to the skill's slot).</summary>
	static void PveSkillBar(SceneFightPVEUiRes res)
	{
		res.skillBar = res.transform.Find("skillBar").GetComponent<PVEUiSkillBar>();
		for (int i = 0; i < res.skillBar.btnArray.Length; i++) res.skillBar.btnArray[i].index = i;
	}

	/// <summary>
	/// The bundles' prefabs: the ui bundle holds one blank gem prefab a gem type (DefGem.TYPE_*), named so that FightCreate's
	/// "GemPrefab" search finds it, its FightGemObj of that type.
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
	}
}
