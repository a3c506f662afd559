/*
 * On each enable, the VIP panel refreshes the remaining days, the buy button, the price and the
 * daily gold button; on Start it clones the item template once per configured VIP item. Buying
 * chains two web requests, creating an order and then signing it, before calling the SDK charge.
 * Claiming gold sends the request and at once updates the local state and UI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boomlagoon.JSON;

public class UiVipInfo : BaseUiPanel {
	public int chargeItemId;
	public string pay_id;
	public UISprite sprBuyFont;
	public UISprite sprBuyBg;
	public UILabel labRemainTime;
	public UILabel labMoney;
	public GameObject objItem;
	public UISprite SprVipGetGold;
	public UISprite SprVipGetFlag;

	void OnEnable ()
	{
		base.OnEnable ();
		_setInfo ();
		_setBtnPvpGetGold ();
	}

	void Start ()
	{
		base.Start();
		_addItem();

	}

	void _addItem ()
	{
		GameObject tempObj;
		List<DefShop.VipItemData> tempList = Main.config.shop.GetVipItemList ();
		for (int i = 0; i < tempList.Count; i++) {
			// Clones go under the template's parent, 45 units apart downward from y = 120 (item 2
			// sits at 30), and each clone is activated explicitly.
			tempObj = NGUITools.AddChild (objItem.transform.parent.gameObject, objItem);
			tempObj.GetComponent<UiVipItem> ().SetInfo (tempList [i]);
			tempObj.transform.localPosition = new Vector3 (0, -45 * i + 120, 0);
			tempObj.SetActive (true);
		}
	}

	public override void ClickEvent (GameObject obj)
	{
		// Clicks are ignored while two or more fingers touch the screen.
		if (Input.touchCount < 2) {
			Main.sound.PlayBtnAudio ();
			if (obj.name == "BtnClose") {
				this.gameObject.SetActive(false);
			} else if (obj.name == "BtnBuy") {
				StartCoroutine(getChargeOrder());
			} else if (obj.name == "BtnGet") {
				// Local state changes right after the request is sent, without waiting for a
				// reply. The gold shown is the first number in a language entry.
				Main.cmd.character.VipGold(1);
				Main.data.character.isGetDailyBonus = true;
				_setBtnPvpGetGold();
				Main.scene.ui.topBar.SetVipInfo();
				int gold = (int)SystemTools.GetNumList(Main.config.language.GetInfoByIndex(39095))[0];
				Main.scene.ui.GetItem.SetInfo(DataBag.GOLD_ID,gold);
			}
		}
	}

	IEnumerator getChargeOrder(){
		string postStr = "account_id=" + Main.data.account.accountID
			+ "&buy_id=" + chargeItemId
			+ "&sp=com.online.tiaodousanguo.uc.116";

		WWW web = new WWW(DefLogin.CHARGESERVER + "/createorder.php?" + postStr);

		Debug.Log (web.url);
		yield return web;
		
		// Signing runs only when the order reply has non-empty text and no error. The reply must
		// be JSON with server_order_id and buy_id.
		if (web.isDone && string.IsNullOrEmpty(web.error) && !string.IsNullOrEmpty(web.text)){
			StartCoroutine (getChargeSign (web.text));
		}
	}

	IEnumerator getChargeSign(string orderInfo){
		JSONObject json = JSONObject.Parse (orderInfo);

		string postStr = "accountId=" + Main.data.account.macAddress 
			+ "amount=" + Main.config.shop.GetChargeDataById (chargeItemId).price.ToString ("F2")
			+ "callbackInfo=com.online.tiaodousanguo.uc.116cpOrderId=" + json["server_order_id"].Str
			+ "serverId=0";
		
		WWW web = new WWW(DefLogin.CHARGESERVER + "/ali/sign.php?content=" + postStr);
		
		Debug.Log (web.url);
		yield return web;
		
		if (web.isDone && string.IsNullOrEmpty(web.error) && !string.IsNullOrEmpty(web.text)){
			Main.monoTool.sdkCharge(json["server_order_id"].Str, json["buy_id"].Str, Main.config.shop.GetChargeDataById (chargeItemId).title, Main.config.shop.GetChargeDataById (chargeItemId).price.ToString (), web.text);
		}
	}

	void _setBtnPvpGetGold ()
	{
		// Claiming is enabled only when today's bonus is unclaimed and VIP time remains, and the
		// collider, sprite and flag always change together.
		if (!Main.data.character.isGetDailyBonus && Main.data.character.vipReamainday != 0) {
			SprVipGetGold.GetComponent<BoxCollider> ().enabled = true;
			SprVipGetGold.spriteName = "xiaobut";
			SprVipGetFlag.gameObject.SetActive (true);
		} else {
			SprVipGetGold.GetComponent<BoxCollider> ().enabled = false;
			SprVipGetGold.spriteName = "xiaobuthui";
			SprVipGetFlag.gameObject.SetActive (false);
		}	
	}

	void _setBtnBuy (DataCharacter character)
	{
		// The buy button is enabled only while the remaining days (converted from seconds) are at
		// most keepdays. With no VIP time left, the remaining-time label is replaced by a language
		// entry.
		if (SystemTools.GetDayCountBySecond (character.vipReamainday) <= character.keepdays) {
			if(character.vipReamainday <= 0){
				sprBuyFont.spriteName = "goumai";
				string dayText = Main.config.language.GetInfoByIndex(30117);
				labRemainTime.text = string.Format("[b]{0}[-]",dayText);
			}else{
				sprBuyFont.spriteName = "xufei";
			}
			sprBuyBg.spriteName = "dabut";
			sprBuyBg.GetComponent<BoxCollider> ().enabled = true;
		} else {
			sprBuyBg.spriteName = "dabuthui";
			sprBuyBg.GetComponent<BoxCollider> ().enabled = false;
			sprBuyFont.spriteName = "goumai";
		}
	}

	void _setInfo ()
	{
		DataCharacter character = Main.data.character;
		List<DefShop.ShopChargeData> chargeList = Main.config.shop.GetChargeDataByType (3);
		// Only the first charge entry of type 3 is used. Its pay_id keys the store price, and the
		// label stays empty when no price is known.
		chargeItemId = chargeList[0].chargeId;
		pay_id = chargeList[0].payId;
		string dayText = Main.config.language.GetInfoByIndex(30116);
		labRemainTime.text = string.Format ("[b]{0}{1}[-]", SystemTools.GetDayCountBySecond (character.vipReamainday), dayText);
		_setBtnBuy (character);
		if(Main.monoTool.shopItemPriceDic != null && Main.monoTool.shopItemPriceDic.ContainsKey(pay_id)){
			labMoney.text = Main.monoTool.shopItemPriceDic [pay_id];
		}else{
			labMoney.text = string.Empty;
		}
	}
}
