/*
 * Monthly VIP purchase entry. Start wires a background tap to open the VIP info panel and
 * refreshes the status. RefreshVipStatus swaps the price label for a remaining-days label when
 * vipReamainday is non-zero. SetInfo stores the charge and pay ids and leaves the price display to
 * the base class.
 */
using UnityEngine;

public class UiBuyVip : UiSetCharge
{
    public GameObject ObjGetedVip;
    public UILabel LabRemainTime;
    public GameObject ObjBg;

    private void Start()
    {
        UIEventListener.Get(ObjBg).onClick = ShowVipInfo;
        Main.monoTool.AddBtnSound(ObjBg, "Sound/ButtonDown");
        RefreshVipStatus();
    }

    public void RefreshVipStatus()
    {
        if (Main.data.character.vipReamainday != 0)
        {
            ObjGetedVip.SetActive(true);
            labMoney.gameObject.SetActive(false);
            string baseInfo = Main.config.language.GetInfoByIndex(39093);
            // vipReamainday goes through GetDayCountBySecond, so it is held in seconds; the day
            // count fills the language template.
            LabRemainTime.text = string.Format(baseInfo, SystemTools.GetDayCountBySecond(Main.data.character.vipReamainday));
        }
        else
        {
            ObjGetedVip.SetActive(false);
            labMoney.gameObject.SetActive(true);
        }
    }

    public void ShowVipInfo(GameObject obj)
    {
        if (Input.touchCount < 2)
        {
            Main.sound.PlayBtnAudio();
            Main.scene.ui.pageShop.uiCharge.VipInfo.gameObject.SetActive(true);
        }
    }

    public void SetInfo(DefShop.ShopChargeData chargeData)
    {
        chargeItemId = chargeData.chargeId;
        pay_ID = chargeData.payId;
        setMoneyInfo(chargeData);
    }

    public void BuySuccess()
    {
        Debug.Log("月卡购买成功");
    }
}
