/*
 * Plain record of a player's id, name, icon and pvp points, an sbyte type and status, a long
 * lastLoginTime and a vipLevel.
 */
namespace VALBEZA
{
    public class FriendLink
    {
        public int playerid;//FriendLink.playerid   
        public string name;//FriendLink.name   
        public int iconid;//FriendLink.iconid   
        public int pvppoint;//FriendLink.pvppoint   
        public sbyte type;//FriendLink.type   
        public sbyte status;//FriendLink.status   
        public long lastLoginTime;//FriendLink.lastLoginTime   
        public int vipLevel;//FriendLink.vipLevel   
    }
}
