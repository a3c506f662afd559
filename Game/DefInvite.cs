/*
 * One InviteData row: a type with its parameter, a needed count, and an item ID with its item
 * amount.
 */
using UnityEngine;
using VALBEZA;

public class DefInvite
{
    public DefInvite()
    {
    }

    public struct InviteData
    {
        public int id;
        public int type;
        public int type_par;
        public int need_num;
        public int itemID;
        public int itemNum;
        public string inviteInfo;
    }
}
