/*
 * Invite-code popup with two modes held in showType: entering a code, or confirming the player the
 * code belongs to. ShowInputInviteCode or ShowConfirmPlayer sets the mode, and _openObj then shows
 * the matching sub-panel. The control button sends the typed code through
 * Main.cmd.invite.InputInviteCode, with 1 in input mode and 2 in confirm mode. Negative error
 * codes map to localized texts, which appear in a label that floats up and then hides. A shadow
 * mask is created on each enable and hidden on disable.
 */
using UnityEngine;

public class UIInviteInfo : MonoBehaviour
{	
	private enum ShowType
	{
		SHOW_INPUT_INVITE_CODE,
		SHOW_CONFIRM_PLAYER
	}
	private ShowType showType;
	public GameObject ObjInputCode;
	public GameObject ObjConfirmPlayer;
	public GameObject ObjBtnControl;



	public UILabel			LabError;
	public UIEventListener[]		ObjClickListeners;
	public UILabel			LabTittle;
	public UIInput			InputCode;
	public UILabel labPlayerName;
	public UISprite SprIconFrame;
	public UITexture TexIcon;

	public UILabel LabBtn;

	private string invityKey;

	private UiMask uiMask;
	public TweenScale tweenScale;

	public UILabel labShowTips;

	
	void Start ()
	{
		for(int i=0,max=ObjClickListeners.Length;i<max;i++)
		{
			// All listeners share one handler, which picks the action by the clicked object's
			// name.
			ObjClickListeners[i].onClick = _objClick;
			Main.monoTool.AddBtnSound(ObjClickListeners[i].gameObject,"Sound/ButtonDown");
		}
	}
	
	void OnEnable()
	{
		this.tweenScale.enabled = true;
		uiMask = Main.tips.CreateMask (this.transform.parent.gameObject);
		uiMask.ShowMaskPanel(this.gameObject.GetComponent<UIPanel>());
	}
	
	private void _objClick(GameObject obj)
	{
		// Ignores taps made while two or more fingers are on the screen.
		if(Input.touchCount < 2)
		{
			Main.sound.PlayBtnAudio();

			ConfigLanguage language = Main.config.language;

			switch(obj.name)
			{
			case "BtnClose":
				// Shrinks the popup to 0.9 and rewinds the tween before hiding it, so the next
				// OnEnable replays the opening animation.
				this.tweenScale.transform.localScale = Vector3.one*.9f;
				this.tweenScale.ResetToBeginning();
					gameObject.SetActive(false);
				break;
				
			case "BtnShare":
				// Share passes text 30154 as title, 30139 as content and true as the last
				// argument. BtnInvite swaps the two texts and passes false.
				string sContent=language.GetInfoByIndex(30139);
				string sTitle=language.GetInfoByIndex(30154);
			      if (MonoTool.languageType == MonoTool.langType.CHINESE_TRADITIONAL)
				{
				}
			    else 
				{
					string keyWords=language.GetInfoByIndex(10);
					Main.monoTool.WXShare(sTitle,sContent,keyWords,true);
				}
				break;
				
			case "BtnControl":
				_clickControl();
				break;
				
			case "BtnInvite":
				string content;
				if (MonoTool.languageType == MonoTool.langType.CHINESE_TRADITIONAL)
				{
				}
				else 
				{
					content = language.GetInfoByIndex(30154);
					string Title = language.GetInfoByIndex(30139);
					string keyWords=language.GetInfoByIndex(10);
					Main.monoTool.WXShare(content, Title,keyWords,false);
				}
				break;
				
			default:
				break;
			}
		}
	}
	
	void OnDisable()
	{
		uiMask.HideMaskPanel();
	}
	
	public void ShowInputInviteCode()
	{
		// Activating the object first runs OnEnable, which creates the mask, before the fields are
		// filled.
		this.gameObject.SetActive (true);
		InputCode.value = string.Empty;
		InputCode.GetComponent<BoxCollider> ().enabled = true;
		showType = ShowType.SHOW_INPUT_INVITE_CODE;
		_openObj ();
		LabTittle.text = Main.config.language.GetInfoByIndex (30140);
		LabBtn.text = Main.config.language.GetInfoByIndex (30137);

		// Focuses the input so the code can be typed right away.
		InputCode.isSelected = true;
	}
	
	/// <summary>
	/// Does not activate the object, so the popup must already be open. InputCode keeps the code
	/// typed earlier, and _clickControl resends it with type 2.
	/// </summary>
	public void ShowConfirmPlayer(string name,int iconId)
	{
		showType = ShowType.SHOW_CONFIRM_PLAYER;
		_openObj ();
		LabTittle.text = Main.config.language.GetInfoByIndex (30136);
		labPlayerName.text = string.Format ("[b]{0}[-]", name);
		TexIcon.mainTexture = Main.netResource.GetImageFromAB (iconId);
		// The frame comes from the local player's pvp head frame and not from the named player's
		// data.
		SprIconFrame.spriteName = Main.data.character.pvpScoreInfo.headFrame;
		SprIconFrame.MakePixelPerfect ();
		// MakePixelPerfect resizes the sprite to its source size, and the next two lines then
		// force it to 80x80.
		SprIconFrame.width = 80;
		SprIconFrame.height = 80;
		LabBtn.text = Main.config.language.GetInfoByIndex (30137);
	}
	
	private void _openObj()
	{
		// Hides both sub-panels before showing the one for showType, so only one of them is
		// visible at a time.
		ObjBtnControl.SetActive (true);
		
		ObjInputCode.SetActive (false);
		ObjConfirmPlayer.SetActive (false);
		
		switch (showType)
		{
		case ShowType.SHOW_INPUT_INVITE_CODE:
			ObjInputCode.SetActive(true);
			labShowTips.text = Main.config.language.GetInfoByIndex(30152);

			break;
			
		case ShowType.SHOW_CONFIRM_PLAYER:
			ObjConfirmPlayer.SetActive(true);
			break;
		}
	}
	
	private void _clickControl()
	{
		switch (showType)
		{
		case ShowType.SHOW_INPUT_INVITE_CODE:
			// The code must be exactly 7 characters long. A 6-character code, for example, shows
			// the local error text and nothing is sent.
			if(InputCode.value.Length != 7)
			{
				_showErrorInfo(Main.config.language.GetInfoByIndex(30141));
			}
			else
			{
				Main.cmd.invite.InputInviteCode(InputCode.value,1);
			}
			
			break;
			
		case ShowType.SHOW_CONFIRM_PLAYER:
			Main.cmd.invite.InputInviteCode(InputCode.value,2);
			break;
		}
	}
	
	/// <summary>
	/// Codes -1 to -6 each map to their own text. Any other code leaves errorInfo empty, so the
	/// label shows an empty bold string.
	/// </summary>
	public void ShowErrorInfo(int errorCode)
	{
		string errorInfo=string.Empty;
		
		if (errorCode == -1)
			errorInfo = Main.config.language.GetInfoByIndex (30142);
		else if (errorCode == -2)
			errorInfo = Main.config.language.GetInfoByIndex (30143);
		else if (errorCode == -3)
			errorInfo = Main.config.language.GetInfoByIndex (30144);
		else if (errorCode == -4)
			errorInfo = Main.config.language.GetInfoByIndex (30157);
		else if (errorCode == -5)
			errorInfo = Main.config.language.GetInfoByIndex (30158);
		else if (errorCode == -6)
			errorInfo = Main.config.language.GetInfoByIndex (30159);
		
		_showErrorInfo (errorInfo);
	}
	
	private void _showErrorInfo(string errStr)
	{
		LabError.text = string.Format ("[b]{0}[-]", errStr);
		GameObject obj = LabError.transform.parent.gameObject;
		
		obj.SetActive (true);
		// Floats the error panel 20 units up over 0.5 seconds.
		Vector3 toPos = new Vector3 (obj.transform.localPosition.x, obj.transform.localPosition.y + 20, 0);
		TweenPosition pos = TweenPosition.Begin (obj, 0.5f, toPos);
		
		// EventDelegate finds _hideError by its name, so renaming that method breaks the callback.
		// parameters[0] hands the panel to it.
		EventDelegate endfun = new EventDelegate(this, "_hideError");
		
		endfun.parameters[0] = new EventDelegate.Parameter(obj);
		
		pos.SetOnFinished (endfun);
	}
	
	private void _hideError(GameObject obj)
	{
		Debug.Log (obj.name);
		
		obj.SetActive (false);
		TweenPosition pos = obj.GetComponent<TweenPosition> ();
		
		// Rewinds the tween and moves the panel back to its from position, so the next error
		// starts at the original spot.
		pos.ResetToBeginning ();
		
		obj.transform.localPosition = pos.from;
	}
}
