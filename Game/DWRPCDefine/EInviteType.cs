namespace DWRPCDefine
{
    // UIInviteDialog.SetInfo show types (callers pass 1 find, 2 invite wait, 3 confirm, 4 group select)
    public enum EInviteType { FIND_FRIEND = 1, INVITE_FRIEND = 2, INVITE_CONFIRM = 3, INVITE_SHOW_GROUP = 4 }
}
