// Stands in for the scene files: the serialized wiring of scene objects that the code reads from arrays, which a blank placeholder cannot name.
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>Sets the serialized fields of a scene's component before its Awake (Engine.Serialized).</summary>
	public static void Wire(Component c)
	{
		SceneLogin login = c as SceneLogin;
		if (login == null) return;
		Transform t = login.transform;
		// The account login and register areas start hidden; the buttons' names are the ones SceneLogin._objClick reads.
		login.objLoginArea = t.Find("objLoginArea").gameObject;
		login.objRegisterArea = t.Find("objRegisterArea").gameObject;
		login.objLoginArea.SetActive(false);
		login.objRegisterArea.SetActive(false);
		// The progress bar sits in a panel of its own, which HideSliderLoadProgress hides.
		login.SliderLoadProgress = t.Find("LoadProgress/SliderLoadProgress").GetComponent<UISlider>();
		login.btn_quickLogin = t.Find("btn_quicklogin").gameObject;
		login.btn_wxLogin = t.Find("btn_wxlogin").gameObject;
		login.loginInputArea = new[] { "objLoginArea/inputAccount", "objLoginArea/inputPassword" }.Select(p => t.Find(p).GetComponent<UIInput>()).ToArray();
		login.regInputArea = new[] { "objRegisterArea/inputAccount", "objRegisterArea/inputPassword", "objRegisterArea/inputPassword2" }.Select(p => t.Find(p).GetComponent<UIInput>()).ToArray();
		// The last listener is the one _quickLogin hides beside the quick-login button.
		login.listeners = new[] { "objLoginByAccount/btnLogin", "objLoginByAccount/btnRegister", "objLoginArea/btnConfirmLogin", "objLoginArea/btnCancelLogin",
			"objRegisterArea/btnConfirmRegister", "objRegisterArea/btnCancelRegister", "ObjVerUpdate/BtnDownload", "btn_quicklogin", "btn_wxlogin" }
			.Select(p => t.Find(p).GetComponent<UIEventListener>()).ToArray();
	}
}
