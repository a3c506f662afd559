/// <summary>
/// MailHead.status that UiMail sets when attachments are taken; the same 2 that DataMail reads as
/// MailStatus.READ_GET_AWARD.
/// </summary>
public enum E_MailStatus { TakeMailAttachment = (int)MailStatus.READ_GET_AWARD }
