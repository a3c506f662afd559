/*
 * Shows one invite reward row. SetInfo fills in the item name, amount and icons and stores the
 * item for later. SetStatus chooses the status sprite and decides whether a click can claim. A
 * claim sends the request, shows the gained item, marks the row claimed locally and refreshes the
 * friends page count.
 */
using UnityEngine;

public class UIInviteItem : MonoBehaviour
{
    public int id; 

    public UISprite SprItem;
    public UISprite SprItemSmall;
    public UILabel LabAddCount;
    public UILabel LabInviteInfo;
    public UISprite SprStatus;
    public UIEventListener clickListener;
    /// <summary>
    /// 物品图标背框
    /// </summary>
    public UISprite SprItemFrame;    

    private int addCount;
    private int addItemId;

    void Start()
    {
        clickListener.onClick = _objClick;
        Main.monoTool.AddBtnSound(clickListener.gameObject, "Sound/ButtonDown");
    }

    void _objClick(GameObject obj)
    {
        // Multi-touch taps are ignored.
        if (Input.touchCount < 2)
        {
            Main.sound.PlayBtnAudio();
            // isGet is true only after SetStatus(1), so rows that are claimed or unfinished do
            // nothing when clicked.
            if (isGet)
            {
                Main.cmd.invite.GetInviteReward(id);
                Main.scene.ui.GetItem.SetInfo(addItemId, addCount);

                // Setting status 0 straight away stops a second tap from claiming twice.
                SetStatus(0);
                Main.cmd.invite.RemoveItem(id.ToString());
                Main.scene.ui.pageFriends.SetShareFlagInfo(Main.cmd.invite.GetNewInviteCount());
            }            
        }
    }

    public void SetInfo(DefInvite.InviteData inviteData)
    {
        id = inviteData.id;
        string itemName = Main.config.goods.GetGoodsData(inviteData.itemID).name;
        LabInviteInfo.text = string.Format("[b]{0}[-]", inviteData.inviteInfo);
        LabAddCount.text = string.Format("[b]{0} +{1}[-]", SystemTools.GetStr(itemName), inviteData.itemNum);
        addCount = inviteData.itemNum;
        addItemId = inviteData.itemID;
        _setSprInfo(SprItem, inviteData.itemID.ToString(), 50);
        _setSprInfo(SprItemSmall, inviteData.itemID.ToString(), 40);
        SprItemFrame.spriteName = Main.data.bag.GetGoodsFrame(inviteData.itemID);   
    }

    public bool isGet;
    /// <summary>
    /// A value outside 0 to 2 leaves the sprite and isGet unchanged, but the sprite is still
    /// resized to its native size.
    /// </summary>
    public void SetStatus(int status)
    {
        ConfigLanguage language = Main.config.language;
        //0 已领取      1 已完成未领取     2 未完成
        if (status == 0)
        {
            isGet = false;
            SprStatus.spriteName = "yilingqu";
        }
        else if (status == 1)
        {
            isGet = true;
            SprStatus.spriteName = "kelingqu";
        }
        else if (status == 2)
        {
            isGet = false;
            SprStatus.spriteName = "weidacheng";
        }
        SprStatus.MakePixelPerfect();
    }

    void _setSprInfo(UISprite spr, string sprName, int itemWidth)
    {
        spr.spriteName = sprName;
        // Aspect is freed so that MakePixelPerfect sets the native size. It is then locked to
        // width so the new width scales the height: a native size of 100×80 with width 50 becomes
        // 50×40.
        spr.keepAspectRatio = UIWidget.AspectRatioSource.Free;
        spr.MakePixelPerfect();
        spr.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
        spr.width = itemWidth;
    }
}
