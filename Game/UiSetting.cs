/*
 * Runs a settings panel with music and sound toggles, a redeem-code dialog, a language switch
 * between simplified and traditional Chinese, account-binding buttons and a notice button. Start
 * shows the current sound states without changing them, picks the binding button by language, and
 * shows the notice marker from a stored count. It then hides both binding buttons and moves the
 * notice button into the WeChat button's place. ClickEvent dispatches on the clicked object's
 * name.
 */
using UnityEngine;

public class UiSetting : BaseUiPanel
{
	public UISprite SprShareFlag;
	public GameObject ObjShowNotice;
	public UILabel labFacebookManage;
	public UILabel labWeChatManage;

	#region SetMusic
	public GameObject btnMusic;
	public GameObject btnSound;
	#endregion

	#region Expiry
	public GameObject objDiaInput;
	public UIInput inputValue;
	private UiMask _uiMask;
	#endregion

	#region Account manage
	public GameObject ObjBindWechat;
	public GameObject ObjBindFacebook;
	#endregion

	public GameObject ObjNotice;

	protected virtual void Start()
	{
		base.Start();
		// Passing false only labels the button with the current state; nothing is toggled.
		_musicManage(btnMusic,false);
		_soundManage(btnSound,false);
		if (MonoTool.languageType == MonoTool.langType.CHINESE)
		{
			_isBindWeChat(Main.data.character.isWXUser);
			ObjBindWechat.SetActive(true);
			ObjBindFacebook.SetActive(false);
		}
		else if (MonoTool.languageType == MonoTool.langType.CHINESE_TRADITIONAL)
		{
			ObjBindWechat.SetActive(false);
			ObjBindFacebook.SetActive(true);
		}

		int noticeCount = PlayerPrefs.GetInt("NOTICE_COUNT",0);
		// The marker uses NOTICE_COUNT from PlayerPrefs; a missing key reads as 0 and hides it.
		ObjShowNotice.SetActive(noticeCount != 0);

		//测试使用
		ObjBindWechat.SetActive(false);
		ObjBindFacebook.SetActive(false);
		ObjNotice.transform.localPosition = ObjBindWechat.transform.localPosition;
	}

	public void SetInviteFlag(bool isNewInvite)
	{
		SprShareFlag.gameObject.SetActive(isNewInvite);
	}
	
	public override void ClickEvent(GameObject obj)
	{
		if (Input.touchCount < 2)
		{
			Main.sound.PlayBtnAudio();
			switch (obj.name)
			{
				case "Music":
					_musicManage(obj);
					break;
				case "SoundEffect":
					_soundManage(obj);
					break;
				case "Expiry":
					// Expiry opens the code dialog and creates the mask that btnClose and btnGet
					// later hide through _uiMask.
					inputValue.isSelected = true;
					_expiry(obj);
					break;
				case "btnClose":
					_uiMask.HideMaskPanel();
					objDiaInput.SetActive(false);
					break;
				case "btnGet":
					// Input that is empty or only whitespace gets tip 1026; any other input is
					// sent as typed, untrimmed.
					if (inputValue.value.Trim() == string.Empty)
					{
						Main.tips.AlertTip(Main.config.language.GetInfoByIndex(1026));
					}
					else
					{
						Main.cmd.character.AppleKey(inputValue.value);
						_uiMask.HideMaskPanel();
						objDiaInput.SetActive(false);
					}
					break;
				case "FontStyle":
					//设置繁体 默认 中文
					if (MonoTool.languageType == MonoTool.langType.CHINESE)
						MonoTool.languageType = MonoTool.langType.CHINESE_TRADITIONAL;
					else if (MonoTool.languageType == MonoTool.langType.CHINESE_TRADITIONAL)
						MonoTool.languageType = MonoTool.langType.CHINESE;
					Main.cmd.character.SetLanguageType(MonoTool.languageType);
					Main.config.Destroy();
					Main.monoTool.sdkLogoutCallback();
					break;
				case "BindWeChat":
					// One button both links and unlinks, chosen by whether the character is
					// already a WeChat user.
					if (Main.data.character.isWXUser)
						Main.monoTool.WXLogout();
					else
						Main.monoTool.WXLink();
					break;
				case "BindFacebook":
					
					break;
				case "BtnNotice":
					GameObject go = Main.netResource.GetPrefab("UINotice");
					go = NGUITools.AddChild(GameObject.FindGameObjectWithTag("UIRoot"), go);
					UiNotice notice = go.GetComponent<UiNotice>();
					notice.ShowNotice(true);
					break;
				default:
					break;
			}
		}
	}

	public void BindWeChat()
	{
		_isBindWeChat(true);
	}

	//是否已经绑定了微信
	private void _isBindWeChat(bool isBind)
	{
		ConfigLanguage lang = Main.config.language;
		if (isBind)
		{
			// Bound text 30123 is set only when the WeChat app is installed; traditional Chinese
			// uses the Facebook label with text 30155.
			if (MonoTool.languageType == MonoTool.langType.CHINESE && CheckIPV.IsWXAppInstalled())
			{
				labWeChatManage.text = string.Format("[b]{0}[-]",lang.GetInfoByIndex(30123));
			}
			else if (MonoTool.languageType == MonoTool.langType.CHINESE_TRADITIONAL)
			{
				labFacebookManage.text = string.Format("[b]{0}[-]",lang.GetInfoByIndex(30155));
			}
		}
		else
		{
			if (MonoTool.languageType == MonoTool.langType.CHINESE)
			{
				// An unbound simplified-Chinese user without the WeChat app has the bind button
				// hidden instead of labelled.
				if (CheckIPV.IsWXAppInstalled())
				{
					labWeChatManage.text = string.Format("[b]{0}[-]",lang.GetInfoByIndex(30122));
				}else{
					ObjBindWechat.SetActive(false);
				}
			}
			else if (MonoTool.languageType == MonoTool.langType.CHINESE_TRADITIONAL)
			{
				labFacebookManage.text = string.Format("[b]{0}[-]",lang.GetInfoByIndex(30156));
			}
		}
	}
	
	private void _musicManage(GameObject obj, bool isPlay = true)
	{
		// GetIsOpen(true) reads music and GetIsOpen(false) reads sound effects; a click flips the
		// state and labels the button with the new one.
		bool isOpen = Main.sound.GetIsOpen(true);
		if (isPlay)//点击按钮操作
		{
			Main.sound.SetSoundEnable(!isOpen,true);
			_setBtnStatus(!isOpen,obj);
		}
		else//初始化状态
		{
			_setBtnStatus(isOpen,obj);
		}
	}
	private void _soundManage(GameObject obj, bool isPlay = true)
	{
		bool isOpen = Main.sound.GetIsOpen(false);
		if (isPlay)
		{
			Main.sound.SetSoundEnable(!isOpen,false);
			_setBtnStatus(!isOpen,obj);
		}
		else
		{
			_setBtnStatus(isOpen,obj);
		}
	}

	private void _expiry(GameObject obj)
	{
		// Each open creates a new mask under this panel's parent and keeps only the latest in
		// _uiMask.
		_uiMask = Main.tips.CreateMask(transform.parent.gameObject);
		_uiMask.ShowMaskPanel(gameObject.GetComponentInParent<UIPanel>());
		objDiaInput.SetActive(true);
		inputValue.value = string.Empty;
	}
	
	private void _setBtnStatus(bool isOpen, GameObject obj)
	{
		string openStr = Main.config.language.GetInfoByIndex(30048);
		string closeStr = Main.config.language.GetInfoByIndex(30023);
		// The label shows the action available: an open channel shows close text 30023 and sprite
		// "guanbianniu", a closed one shows 30048 and "dakaianniu".
		obj.transform.GetChild(0).GetComponent<UILabel>().text = isOpen ? closeStr : openStr;
		obj.transform.GetComponent<UISprite>().spriteName = isOpen ? "guanbianniu" : "dakaianniu";
	}
}
