/// <summary>
/// MailHead.status as DataMail reads it: 0 unread, 1 read, 2 read with the attachments taken.
/// </summary>
public enum MailStatus { UNREAD = 0, READ = 1, READ_GET_AWARD = 2 }
