/*
 * One day cell in the sign-in grid. SetInfo styles the cell from a DefSign.SignData and marks it
 * signable only if it is the next unsigned day and today is not yet signed. ClickToSign sends the
 * sign command and raises the local count. It works out the reward, doubled on double days while
 * VIP days remain, adds it to the bag, reports it to the sign panel and refreshes the UI that
 * shows that item. Pressing the cell shows the item's name as a tip.
 */
using UnityEngine;

public class UiSignItem : MonoBehaviour
{
    private string m_ItemName;
    public UISprite SprBg;
    public UILabel LabSignDay;
    public UILabel LabGetItemCount;
    public GameObject ObjDouble;            //是否双倍

    public GameObject ObjIssign;            //是否签到
    public UISprite SprSignItem;            //签到物品的icon

    /// <summary>
    /// Cleared after a sign, so a second ClickToSign on the same cell does nothing.
    /// </summary>
    private bool clickToSign;
    private int itemId;                     //记录道具id

    private string signWord;

    void OnPress(bool isPress)
    {
        if (isPress)
        {
            Main.scene.ui.TouchShowTip.SetInfo(transform.GetComponentInParent<UIPanel>(), m_ItemName);
        }
        else
        {
            Main.scene.ui.TouchShowTip = null;
        }
    }

    public void ClickToSign(GameObject obj)
    {
        if (clickToSign)
        {
            Main.cmd.character.PlayerSign((int)FixedInfo.eChooseSignReward.DOUBLE);
            Main.data.sign.AddSignCount();
            clickToSign = false;
            ObjIssign.SetActive(true);

            DataCharacter dataCharacter = Main.data.character;
            // The amount is parsed from the label through SystemTools.GetStr. For example, 50 on a
            // double day gives 100 while VIP days remain and 50 without them.
            int doubleValue = ObjDouble.activeSelf ? 2 : 1;
            if (dataCharacter.vipReamainday <= 0)
            {
                doubleValue = 1;
            }
            int count = int.Parse(SystemTools.GetStr(LabGetItemCount.text)) * doubleValue;
            Main.scene.ui.pagePvp.SignInfo.ShowGetedItem(SprSignItem.spriteName, count, signWord);
            Main.data.bag.AddCount(itemId, count);
            //判断是否开箱子的道具如果是刷新shop界面,如果不是直接刷新顶栏
            if (DataBag.KEYS_List_ID.Contains(itemId))
            {
                // Key items refresh the shop boxes, the soul item refreshes the skill page, and
                // any other item refreshes the top bar.
                Main.scene.ui.pageShop.UpdateShopBoxItem();
            }
            else if (itemId == DataBag.ALL_POWERFUL_SOUL)
            {
                Main.scene.ui.pageSkill.UpdateUi();
            }
            else
            {
                Main.scene.ui.UpdateTopBarUI();
            }
        }
    }

    public void SetInfo(DefSign.SignData data, int signIndex, int signCount)
    {
        signWord = data.signWord;

        ObjDouble.SetActive(data.isDouble);
        string tempStr = Main.config.language.GetInfoByIndex(39091);
        LabSignDay.text = string.Format(tempStr, data.day);
        LabGetItemCount.text = "[b]" + data.itemCount + "[-]";
        // Days up to signCount show the signed marker.
        ObjIssign.SetActive(signIndex <= signCount);

        bool isTodaySign = Main.data.sign.IsTodaySign();
        // With signCount 4, a day already signed today targets day 4, which gets the 39092 label
        // but cannot be clicked; otherwise day 5 is the target and can be signed.
        int targetLimit = isTodaySign ? signCount : signCount + 1;

        //设置底图
        if (data.quality == 3)
        {
            SprBg.spriteName = "shishi";
        }
        else if (data.quality == 2)
        {
            SprBg.spriteName = "xiyou";
        }
        else
        {
            SprBg.spriteName = "putong";
        }

        if (signIndex == targetLimit)
        {
            LabSignDay.text = Main.config.language.GetInfoByIndex(39092);
            clickToSign = true;
            // The net result is that the target day can be signed only while today is unsigned.
            clickToSign = !isTodaySign;
        }
        else
        {
            clickToSign = false;
        }
        _setSignItemInfo(data.itemId);
    }
    
    private void _setSignItemInfo(int itemId)
    {
        // The goods name is kept for the press tip, and the icon sprite is named by the item id.
        m_ItemName = Main.config.goods.GetGoodsData(itemId).name;
        this.itemId = itemId;
        //设置物品信息
        SprSignItem.spriteName = itemId.ToString();
        SprSignItem.MakePixelPerfect();
    }
}
