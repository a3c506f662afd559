/*
 * Builds the game's popups: one-button alerts, two-button confirms, gold-cost dialogs, a
 * network-error panel with reconnect, rising notifications, a single placed warning, masks and a
 * wait panel. The shared UiDialog is created lazily, loaded from Resources while the login scene
 * exists and from netResource otherwise. The network-error panel is cached in AlertObj and
 * re-shown, and each notification destroys itself when its tween ends.
 */
using UnityEngine;

public class UiTips : MonoBehaviour
{
	private GameObject AlertObj;
	private GameObject WarningObj;
	private UiDialog uiDialog;
	public void AlertTip(string _desc, UiDialog.DialogDelegate dealMethod = null, string titleStr = "提示")
	{
		// While the login scene exists, every alert builds a new local dialog instead of using the
		// cached one.
		if (Main.scene.login != null)
		{
			GameObject go = Resources.Load<GameObject>("UiLocalDialog");
			go = NGUITools.AddChild(GameObject.FindWithTag("UIRoot"),go);
			go.GetComponent<UiDialog>().ShowDialogOneBtn(_desc,dealMethod,titleStr,string.Empty,true);
		}
		else
		{
			// The source prefab is fixed when the dialog is first created and stays cached even
			// after the scene changes.
			if (uiDialog == null)
			{
				uiDialog = _instanceDialog();
			}
			uiDialog.ShowDialogOneBtn(_desc,dealMethod,titleStr,string.Empty,true);
		}
	}
	
	public void HideDialog()
	{
		if (uiDialog != null)
			uiDialog.gameObject.SetActive(false);
	}

	//提示框 自行判断设置按钮
	public void ShowDialogTwoBtn(string info,UiDialog.DialogDelegate dealMethod)
	{
		if (uiDialog == null)
		{
			uiDialog = _instanceDialog();
		}
		uiDialog.ShowDialogTwoBtn(info,dealMethod);
	}

	public void ShowGoldDialog(string info,int goldCount,UiDialog.DialogDelegate dealMethod)
	{
		//添加金币弹出框
		GameObject go = Main.netResource.GetPrefab("UiGoldDialog");
		go = NGUITools.AddChild(GameObject.FindWithTag("UIRoot"), go);
		bool isEnough = true;
		// The confirm state depends on the bag's gold; e.g. 80 gold against a cost of 100 gives
		// isEnough false.
		if (Main.data.bag.GetGoldCount() < goldCount)
		{
			isEnough = false;
		}
		go.GetComponent<UiDialog>().ShowDialogOneBtn(info,dealMethod,"提示",goldCount.ToString(),isEnough);
	}

	private UiDialog _instanceDialog()
	{
		GameObject go;
		if (Main.scene.login == null)
		{
			go = Main.netResource.GetPrefab("UiDialog");
		}
		else
		{
			go = Resources.Load<GameObject>("UiLocalDialog");
		}
		go = NGUITools.AddChild(GameObject.FindWithTag("UIRoot"), go);
		return go.GetComponent<UiDialog>();
	}
	
	public GameObject AlertTipNetError(string _desc,string btnStr)
	{
		Main.monoTool.CancelHB();
		// An existing panel is only re-shown and keeps the text from the call that created it;
		// CancelHB still runs first.
		if (AlertObj != null)
		{
			AlertObj.SetActive(true);
			return AlertObj;
		}
		AlertObj = NGUITools.AddChild(GameObject.FindWithTag("UIRoot"),Main.netResource.GetPrefab("TipsNetError"));
		
		UiAlert tmpalert = AlertObj.GetComponent<UiAlert>();
		
		UIEventListener.Get(tmpalert.CloseBtn).onClick = Close;
		UIEventListener.Get(tmpalert.ConfirmBtn).onClick = NetReconnect;
		tmpalert.DescLabel.text = _desc;
		tmpalert.labBtn.text = btnStr;
		return AlertObj;
	}

	public void Close(GameObject go)
	{
		// Destroying the panel makes AlertObj test as null, so the next error builds a new panel;
		// NetReconnect only hides it.
		Destroy(AlertObj);
	}
	
	public void NetReconnect(GameObject go)
	{
		AlertObj.SetActive(false);
		Main.cmd.login.Reconnect();
	}
	
	public void AlertNotify(string _message, float waitTime = 1f)
	{
		// This local AlertObj shadows the field, so each notification is its own object and the
		// error panel is untouched.
		GameObject AlertObj = NGUITools.AddChild(GameObject.FindWithTag("UIRoot"),Main.netResource.GetPrefab("NotifyPanel"));
		UiAlert tmpalert = AlertObj.GetComponent<UiAlert>();
		tmpalert.DescLabel.text = _message;
		Vector3 vec = new Vector3(tmpalert.transform.localPosition.x,
		                          tmpalert.transform.localPosition.y + 50,
		                          0);
		TweenPosition tp = TweenPosition.Begin(AlertObj, waitTime, vec);
		// The finish callback is found by the method name "_destroySelf" and gets the new object
		// as its argument, so it is removed once it has risen 50 units over waitTime seconds.
		EventDelegate tmp = new EventDelegate(this,"_destroySelf");
		tmp.parameters[0] = new EventDelegate.Parameter(AlertObj);
		tp.SetOnFinished(tmp);
	}

	void _destroySelf (GameObject obj)
	{
		NGUITools.Destroy(obj);
	}
	
	public void AlertWarning(Vector3 _pos)
	{
		// Uses its own field, kept apart from the network error panel, so only one warning
		// exists at a time.
		if (WarningObj != null)
		{
			return;
		}
		// The screen point is converted through the UI camera; x is zeroed, then the panel is
		// raised 100 local units.
		_pos = UICamera.mainCamera.ScreenToWorldPoint(_pos);
		WarningObj = NGUITools.AddChild(GameObject.FindWithTag("UIRoot"),Main.netResource.GetPrefab("DontMovePanel"));
		 WarningObj.transform.position = new Vector3(0, _pos.y, 0);
		WarningObj.transform.localPosition = new Vector3(0,WarningObj.transform.localPosition.y + 100,0);
		UiAlert tmpalert = WarningObj.GetComponent<UiAlert>();
		tmpalert.DescLabel.text = Main.config.chineseWords.GetInfoByIndex(8).info;
	}

	public UiMask CreateMask(GameObject objParent)
	{
		UiMask uiMask = null;
		// Returns null when netResource or the "UiMask" prefab is missing.
		if (Main.netResource != null)
		{
			GameObject go = Main.netResource.GetPrefab("UiMask");
			if (go != null)
			{
				go = NGUITools.AddChild(objParent,go);
				uiMask = go.GetComponent<UiMask>();
				go.SetActive(true);
			}
		}
		return uiMask;
	}

	public GameObject AlertWait()
	{
		// Each call adds a new wait panel, and the caller must remove it.
		GameObject AlertObj = Main.netResource.GetPrefab("AlertWaitPanel");
		AlertObj = NGUITools.AddChild(GameObject.FindWithTag("UIRoot"),AlertObj);
		return AlertObj;
	}

}
