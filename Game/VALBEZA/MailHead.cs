namespace VALBEZA
{
    /* 邮件头 */
    public class MailHead
    {
        /// <summary>
        /// time is a long; attachments are carried as Item, not AttachmentInfo.
        /// </summary>
        public int mailId;//MailHead.mailId   
        public sbyte mailType;//MailHead.mailType   
        public int fromUserId;//MailHead.fromUserId   
        public string fromUser;//MailHead.fromUser   
        public string title;//MailHead.title   
        public long time;//MailHead.time   
        public sbyte status;//MailHead.status   
        /*附件列表*/
        public Item[] itemList;
    }
}
