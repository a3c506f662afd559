/*
 * Sends mail requests to the server and applies the replies to Main.data.mail and the mail UI.
 * GetMailList works out the next page from the number of cached mails, and _getMailList then does
 * one of three things: it shows the cached heads, it only refreshes the top-bar flag when the
 * server total (loadCount) is already reached, or it sends CS_MailList. The MailList reply stores
 * the heads and the total, so later calls can stop asking. DeletMail and GetAward change local
 * data before sending their requests, and most reply handlers end with SetMailFlag.
 */
using UnityEngine;
using ProtocolClient;

public class CmdMail : CmdBase
{
    /// <summary>
    /// Default page size for list requests. It is also the local count below which a deletion
    /// triggers a new list request.
    /// </summary>
    const int loadMaxCount = 50;

    public CmdMail()
    {
    }

    private void _getMailList(sbyte page, sbyte pageSize = loadMaxCount)
    {
        DataMail dataMail = Main.data.mail;

        // The local cache is used when floor(count / pageSize) > page. For example, 120 cached
        // mails with pageSize 50 give floor(2.4) = 2, so pages 0 and 1 are served locally.
        VALBEZA.MailHead[] mailHeads = dataMail.GetAllMail();
        //本地足够,不需要请求服务器
        if (mailHeads.Length != 0 && (Mathf.FloorToInt(mailHeads.Length * 1.0f / pageSize) > page))
        {
            _addMailInfo(mailHeads);
        }
        else if(dataMail.loadCount!= 0 && mailHeads.Length >= dataMail.loadCount)
        {
            //邮件数量不足,但服务器上已无更多邮件
            this.SetMailFlag();
        }
        else
        {
            // The server answers through MailList, which saves the page and records the server
            // total in loadCount.
            CS_MailList req = new CS_MailList();
            req.pageSize = pageSize;
            req.page = page;

            Message msg = new Message(req);

            byte[] reqData = msg.ToBytes();
            NetService.LoginService.CurrentService().SendCmd(reqData);
        }
    }


    public void GetMailList(int pageSize = loadMaxCount)
    {
        int mailLength = Main.data.mail.GetMailLength();
        // The page is the ceiling of cached count over page size. For example, 120 cached mails
        // with pageSize 50 give ceil(2.4) = 3, and 0 cached mails give page 0.
        int page = Mathf.CeilToInt(mailLength * 1.0f / pageSize);
        _getMailList((sbyte)page, (sbyte)pageSize);
    }

    public void MailList(SC_MailList buff)
    {
        Main.data.mail.newMailCount = buff.newMailNum;
        Main.data.mail.SaveMail(buff.list);
        // This total is what _getMailList compares the cache length against, so no further pages
        // are requested once the cache holds that many.
        Main.data.mail.loadCount = buff.totalMail;
        this.SetMailFlag();

        if (Main.scene.loading != null)
        {
            // Reports this reply to the loading scene, but only while one exists.
            Main.scene.loading.CountCmd();
        }
    }

    private void _addMailInfo(VALBEZA.MailHead [] mailHead)
    {
        if (Main.scene.ui != null)
        {
            Main.scene.ui.PersonalInfo.AddMail(mailHead);
        }
    }

    public void SetNewMailCount(int count)
    {
        // Negative counts are clamped, so the unread badge never shows below zero.
        if (count < 0)
        {
            count = 0;
        }
        Main.data.mail.newMailCount = count;
        Main.scene.ui.PersonalInfo.uiMail.SetNotReadCount(Main.data.mail.newMailCount);
    }


    public void ReadMail(int mailId)
    {
        CS_ReadMail req = new CS_ReadMail();
        req.mailId = mailId;

        Message msg = new Message(req);

        byte[] reqData = msg.ToBytes();
        NetService.LoginService.CurrentService().SendCmd(reqData);
    }

    public void MailRead(SC_ReadMail mail)
    {
        Main.data.mail.MailRead(mail.head);
        Main.scene.ui.PersonalInfo.ReadMail(mail.content);
        this.SetMailFlag();
    }

    /// <summary>
    /// 删除邮件
    /// </summary>
    /// <param name="mailId"></param>
    public void DeletMail(int[] mailId)
    {
        // The mail is removed locally first, so the length check below already sees the reduced
        // count.
        Main.data.mail.DeleteMail(mailId);
        CS_DeleteMail req = new CS_DeleteMail();
        req.mailId = mailId;

        Message msg = new Message(req);

        byte[] reqData = msg.ToBytes();
        NetService.LoginService.CurrentService().SendCmd(reqData);

        //删除后本地邮件数量小于loadMaxCount时，直接拉取一次邮件列表
        if (Main.data.mail.GetAllMail().Length < loadMaxCount)
        {
            // Uses the default page size of 50, so the next page is derived from the count left
            // after deletion.
            GetMailList();
        }

    }

    public void MailDelete(SC_DeleteMail _mail)
    {
    }


    public void GetAward(int[] mailId)
    {
        // Marks the attachments as taken locally before the server confirms, and the flag is
        // refreshed straight away.
        Main.data.mail.GetAward(mailId);
        CS_GetMailAttachment req = new CS_GetMailAttachment();
        req.mailId = mailId;

        Message msg = new Message(req);

        byte[] reqData = msg.ToBytes();
        NetService.LoginService.CurrentService().SendCmd(reqData);
        this.SetMailFlag();
    }

    public void MailGet(SC_GetMailAttachment buff)
    {
        if (buff.result == 0)
        {
            // Only a result of 0 refreshes VIP info through the character command; every result
            // still refreshes the flag.
            Main.cmd.character.GetVipInfo();
        }
        this.SetMailFlag();
    }

    public void MailNewNotice(SC_NewMailNotify buff)
    {
        Main.data.mail.NewMail(buff.mailHead);

        if (Main.scene.ui != null && Main.scene.ui.personalInfo != null)
        {
            // The list is refreshed only when the personal info panel exists; the data store gets
            // the head regardless.
            Main.scene.ui.personalInfo.uiMail.RefreshMailItems();
        }
        this.SetMailFlag();
    }

    public void SetMailFlag()
    {
        if (Main.scene.ui != null)
        {
            Main.scene.ui.topBar.SetMailFlag();
        }
    }
}
