/*
 * One gold or soul charge button. SetInfo checks the player's already-charged ids to decide the
 * first-charge state; once an id has been charged, it swaps to a row with a lower id. _setBaseInfo
 * shows the amount, the first-charge bonus badge and the currency icon, and passes the price to
 * the base class. After payment, BuyGoldSuccess and BuySoulSuccess switch the entry to the row
 * without the bonus.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiChargeItem : UiSetCharge
{
    public GameObject ObjSoul;
    public UILabel LabBoxName;
    public GameObject objFirstCharge;
    public UILabel LabAddCount;
    public UISprite SprAddItemIcon;
    public UILabel labGoldCount;
    public UISprite SprItemIcon;

    private bool isFirstCharge = false;
    public UISprite SprLabelBg;

    public void SetInfo(DefShop.ShopChargeData chargeData)
    {
        isFirstCharge = true;
        List<int> firstBuyItem = Main.data.character.GetFirstChargeItemList();
        if (firstBuyItem.Contains(chargeData.chargeId))
        {
            isFirstCharge = false;
        }
        SprItemIcon.spriteName = getGoldFlag(chargeData.chargeId);

        int showItemId = chargeData.chargeId;
        // Once charged, type 2 rows drop by 6 and other rows by 3 to reach the row shown from then
        // on; charge id 9 of type 2 becomes 3.
        if (!isFirstCharge)
        {
        if (chargeData.type == 2)
        {
            showItemId = showItemId - 6;
        }
        else
        {
            showItemId = showItemId - 3;
        }
        
            chargeData = Main.config.shop.GetChargeDataById(showItemId);
        }



        chargeItemId = showItemId;
        pay_ID = chargeData.payId;
        _setBaseInfo(chargeData);
        LabBoxName.text = chargeData.title;

    }

    public void BuyGoldSuccess()
    {
        // After payment, ids above 6 drop by 6; ids of 6 or less are kept.
        if (chargeItemId > 6)
        {
            chargeItemId -= 6;
        }
        _payDoneSetInfo();
    }

    public void BuySoulSuccess()
    {
        // Soul ids above 20 drop by 3; lower ids are kept.
        if (chargeItemId > 20)
        {
            chargeItemId -= 3;
        }
        _payDoneSetInfo();
    }

    private void _payDoneSetInfo()
    {
        isFirstCharge = false;
        objFirstCharge.SetActive(false);
        DefShop.ShopChargeData chargeData = Main.config.shop.GetChargeDataById(chargeItemId);
        _setBaseInfo(chargeData);
    }

    private void _setBaseInfo(DefShop.ShopChargeData chargeData)
    {
        string item;
        if (!isFirstCharge)
        {
            item = chargeData.goldCount.ToString(); ;
        }
        else
        {
            // During first charge the base amount excludes the bonus, which is shown on its own:
            // goldCount 120 with addGoldCount 20 shows 100 and a bold "+20".
            item = (chargeData.goldCount - chargeData.addGoldCount).ToString();
        }
        objFirstCharge.SetActive(isFirstCharge);
        labGoldCount.text = item;
        if (isFirstCharge)
        {
            LabAddCount.text = string.Format("[b]+{0}[-]", chargeData.addGoldCount);
            // A bonus of 100 or more uses a different badge sprite; MakePixelPerfect then resizes
            // the badge to that sprite.
            if (chargeData.addGoldCount >= 100)
            {
                SprLabelBg.spriteName = "dabiao";
            }
            else
            {
                SprLabelBg.spriteName = "shouchongjiachengdi";
            }
            SprLabelBg.MakePixelPerfect();
        }

        if (chargeData.type == 5 || chargeData.type == 6)
        {
            // The currency icon's sprite name is the item id as a string.
            item = DataBag.ALL_POWERFUL_SOUL.ToString();
        }
        else
        {
            item = DataBag.GOLD_ID.ToString();
        }
        SprAddItemIcon.spriteName = item;
        setMoneyInfo(chargeData);
    }
}
