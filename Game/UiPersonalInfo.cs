/*
 * Runs a personal-info panel that has tab buttons for info, mail and settings, a player icon that
 * opens a head-change panel, and a rename button. Each time the panel is enabled, the PVP total
 * decides whether the rename button shows, and the panel caches whether the bag's gold covers the
 * rename price. Start wires every click handler and fills the mail list once. A tab click restyles
 * all tabs as unselected and hides every content panel, then selects the clicked tab and shows its
 * panel. AddMail, ReadMail and AlterIcon pass outside updates on to the mail view and the icon
 * texture.
 */
using UnityEngine;

public class UiPersonalInfo : MonoBehaviour
{
	public UITexture playerIcon;
	public UIEventListener[] togListeners;//:个人信息，邮件，设置
	public GameObject[] toggleContents;//对应的面板
	public UiMail uiMail;
	public UIEventListener iconClick;

	public UiAlterHead alterHead;
	public UiSetting uiSetting;

	//---------alterName------
	public UISprite SprAlterName;//alterName的按钮
	public UiAlterName AlterName;
	//是否够金币修改
	bool isCanAlterName = false;
	/// <summary>
	/// Gold still missing for a rename, read by the charge prompt; only _isAlterName writes it, and
	/// only when it returns false, so after a true result it keeps its previous value.
	/// </summary>
	int needGoldCount = 0;

	void OnEnable()
	{
		// The rename button is shown or hidden here on each enable, depending on the PVP total.
		if (Main.data.character.pvpTotal >= 1)
		{
			SprAlterName.gameObject.SetActive(true);
			// Affordability is computed only here, so gold gained or spent while the panel stays
			// enabled is not seen until the next enable; when the button is hidden the cached flag
			// keeps its old value.
			isCanAlterName = _isAlterName();
		}
		else//没有巅峰积分不能改名
		{
			SprAlterName.gameObject.SetActive(false);
		}
	}

	//判断是否够金币更改
	bool _isAlterName()
	{
		ConfigGlobal.AlterNameInfo alterNameInfo = Main.config.global.alterNameInfo;
		// A count above 1 selects the repeat price nameChangPriNor, otherwise the first price
		// nameChangPriFst; e.g. 30 gold against a price of 50 returns false and sets needGoldCount
		// to 20.
		if (alterNameInfo.alterNameCount > 1)//使用过一次或者多次
		{
			if (Main.data.bag.GetGoldCount() >= alterNameInfo.nameChangPriNor)
				return true;
			else
			{
				needGoldCount = alterNameInfo.nameChangPriNor - Main.data.bag.GetGoldCount();
				return false;
			}
		}
		else//未使用过
		{
			if (Main.data.bag.GetGoldCount() >= alterNameInfo.nameChangPriFst)
				return true;
			else
			{
				needGoldCount = alterNameInfo.nameChangPriFst - Main.data.bag.GetGoldCount();
				return false;
			}
		}
	}

	void Start()
	{
		for (int i = 0; i < togListeners.Length; i++)
		{
			Main.monoTool.AddBtnSound(togListeners[i].gameObject,"Sound/ButtonDown");
			togListeners[i].onClick = _toggleClick;
		}
		uiMail.AddMailItems(Main.data.mail.GetAllMail());
		iconClick.onClick = _iconClick;
		Main.monoTool.AddBtnSound(iconClick.gameObject,"Sound/ButtonDown");
		UIEventListener.Get(SprAlterName.gameObject).onClick = _alterName;
		Main.monoTool.AddBtnSound(SprAlterName.gameObject,"Sound/ButtonDown");
	}

	private void _alterName(GameObject obj)
	{
		// Taps are ignored while two or more fingers touch the screen, the same guard the other
		// handlers here use.
		if (Input.touchCount < 2)
		{
			Main.sound.PlayBtnAudio();

			if (isCanAlterName)
			{
				// The obj parameter is reused for the prefab and then its instance; each
				// affordable click adds a new rename panel under the UI root, and AlterName points
				// at the latest one.
				obj = Main.netResource.GetPrefab("UIAlterNamePanel");
				obj = NGUITools.AddChild(Main.scene.ui.uiRoot.gameObject, obj);
				obj.transform.localPosition = new Vector3(0f, 273f, 0f);
				AlterName = obj.GetComponent<UiAlterName>();
				obj.SetActive(true);
			}
			else
			{
				// The shortfall cached by _isAlterName is handed to the charge prompt as the
				// amount of money to get.
				Main.scene.ui.GoCharge.ShowGoCharge(gameObject.GetComponent<UIPanel>(), UiGoLocation.GoType.MONEY, needGoldCount);
			}
		}
	}

	private void _iconClick(GameObject obj)
	{
		Main.sound.PlayBtnAudio();
		// The head-change panel is created on the first click and cached; later clicks only
		// refresh it through SetInfo.
		if (alterHead == null)
		{
			obj = Main.netResource.GetPrefab("AlterHeadPanel");
			obj = NGUITools.AddChild(GameObject.FindGameObjectWithTag("UIRoot"), obj);
			alterHead = obj.GetComponent<UiAlterHead>();
		}
		alterHead.SetInfo();
	}
	
	private void _toggleClick(GameObject obj)
	{
		if (Input.touchCount < 2)
		{
			Main.sound.PlayBtnAudio();
			// All tabs are reset before one is selected, so only the clicked tab keeps the
			// selected style.
			for (int i = 0; i < togListeners.Length; i++)
			{
				_resetToggle(togListeners[i].gameObject);
			}
			for (int i = 0; i < toggleContents.Length; i++)
			{
				toggleContents[i].SetActive(false);
			}
			_toggleSelect(obj);
			// Tab names map to toggleContents slots: tabInfo shows 0, tabMail 1, tabSetting 2; the
			// selected tab gets depth 19 in _toggleSelect and the others are layered at 18 and 17,
			// while tabMail leaves their depths as they were.
			switch (obj.name)
			{
				case "tabInfo":
					toggleContents[0].SetActive(true);
					togListeners[1].GetComponent<UISprite>().depth = 18;
					togListeners[2].GetComponent<UISprite>().depth = 17;
					break;
				case "tabSetting":
					toggleContents[2].SetActive(true);
					togListeners[0].GetComponent<UISprite>().depth = 17;
					togListeners[1].GetComponent<UISprite>().depth = 18;
					break;
				case "tabMail":
					toggleContents[1].SetActive(true);
					break;
				default :
					break;
			}
		}
	}
	
	private void _resetToggle(GameObject objTog)
	{
		UISprite sprTog = objTog.GetComponent<UISprite>();
		sprTog.spriteName = "biaoqianan";
		sprTog.height = 52;
		Vector3 pos = objTog.transform.localPosition;
		// Unselected tabs sit at y 72.5 with height 52, while selected ones rise to 79.64 with
		// height 60; x is kept.
		objTog.transform.localPosition = new Vector3(pos.x, 72.5f, 0);
		// The tab's label is taken from its first child.
		UILabel lbl = objTog.transform.GetChild(0).GetComponent<UILabel>();
		lbl.applyGradient = false;
		lbl.color = new Color(0.29f, 0f, 0f); 
	}

	private void _toggleSelect(GameObject objTog)
	{
		UISprite sprTog = objTog.GetComponent<UISprite>();
		sprTog.spriteName = "biaoqian liang3";
		sprTog.height = 60;
		sprTog.depth = 19;
		Vector3 pos = objTog.transform.localPosition;
		objTog.transform.localPosition = new Vector3(pos.x, 79.64f, 0);
		UILabel lbl = objTog.transform.GetChild(0).GetComponent<UILabel>();
		lbl.applyGradient = true;
		lbl.color = Color.white;
		lbl.gradientTop = new Color(0.725f, 0f, 0f);
		lbl.gradientBottom = Color.black;
	}

	public void AddMail(VALBEZA.MailHead[] mailHeads)
	{
		uiMail.AddMailItems(mailHeads);
	}

	public void ReadMail(string mailContent)
	{
		uiMail.ReadMail(mailContent);
	}

	public void AlterIcon(Texture texture)
	{
		playerIcon.mainTexture = texture;
	}
}
