/*
 * One row in the mail list, showing the sender, the title, a read state and a star flag. SetInfo
 * stores the mail header and the owning mail UI and works out the read state from the header
 * status; the read and flag properties keep their backing fields and sprites in step. Clicking the
 * read sprite sends a read command for the stored id and tells the mail UI to read the header.
 * Clicking the flag sprite only toggles the flag locally.
 */
using UnityEngine;
using VALBEZA;

public class MailItem : MonoBehaviour
{
    public UIEventListener []listeners;

    public int mailId;
    public UILabel labSendName;
    public UILabel labTitle;
    public UISprite sprIsReadBG;
    public UISprite SprIsRead;
    public UISprite sprIsFlag;
    public UILabel labIsRead;

    /// <summary>
    /// 星星标志
    /// </summary>
    public bool IsFlag
    {
        get
        {
            return isFlag;
        }
        set
        {
            // Only the sprite and the field change here; no command is sent when the flag is
            // toggled.
            sprIsFlag.gameObject.SetActive(value);
            isFlag = value;
        }
    }
    /// <summary>
    /// 邮件是否已读
    /// </summary>
    public bool IsRead { get
    {
        return isRead;
    }
        set
    {
            // The read state chooses the background and icon sprites and shows the read label, and
            // MakePixelPerfect resizes the icon to fit the new sprite.
            labIsRead.gameObject.SetActive(value);
            if (value)
            {
                sprIsReadBG.spriteName = "yikanxingjiandi";
                SprIsRead.spriteName = "MailRead";
            }
            else
            {
                sprIsReadBG.spriteName = "weikanxingjian";
                SprIsRead.spriteName = "MailUnRead";
            }
            SprIsRead.MakePixelPerfect();
            isRead = value;
        }
    }

    private bool isFlag;
    private bool isRead;
    
    /// <summary>
    /// Stored by SetInfo, which must run before the read sprite is clicked.
    /// </summary>
    private UiMail uiMail;
    public VALBEZA.MailHead mailHead;

    void Start()
    {
        for (int i = 0; i < listeners.Length; i++)
        {
            listeners[i].onClick = _objClick;
        }        
    }
    private void _objClick(GameObject obj)
    {
        switch (obj.name)
        {
            case "SprIsRead":
                Main.cmd.mail.ReadMail(mailId);
                uiMail.ReadMail(mailHead);
                break;
            case "SprFlag":
                IsFlag = !IsFlag;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 获取并设置显示的信息  邮件管理界面使用到的方法
    /// </summary>
    public void SetInfo(UiMail uiMail, VALBEZA.MailHead mailHead)
    {
        this.mailHead = mailHead;
        this.uiMail = uiMail;
        mailId = mailHead.mailId;
        labSendName.text = mailHead.fromUser;
        labTitle.text = mailHead.title;
        // Status 0 means unread; every other status counts as read.
        IsRead = (mailHead.status == 0) ? false : true;
    }
    private Texture _getTextureById(int imgId)
    {
        // Ids listed in DataBag.KEYS_List_ID all share one image id instead of using their own.
        if (DataBag.KEYS_List_ID.Contains(imgId))
        {
            return Main.netResource.GetImageFromAB(210005);
        }
        return Main.netResource.GetImageFromAB(imgId);
    }
}
