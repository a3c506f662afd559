/*
 * Keeps the client-side friend state: the friend list with a local unread message counter per
 * friend, pending friend requests, and a flat log of chat messages. Server data arrives through
 * SetFriendList and SetInviteList, and later events patch single entries by player id (status
 * changes, new messages, removals). All three lists start null. The friend and chat lists are
 * created by their first setter, while the invite list exists only after SetInviteList, so the
 * other invite methods need that call first. GetFriendList reorders the stored list in place every
 * time it is read.
 */
using ProtocolClient;
using UnityEngine;
using System.Collections.Generic;
using System;
using VALBEZA;

public class DataFriends {
    /// <summary>
    /// One chat line with sender and recipient player ids; kept unfiltered in chatInfoList and
    /// filtered per player by GetChatInfoById.
    /// </summary>
    public struct ChatInfo {
        public int fromId;
        public int targetId;
        public string chatInfo;
    }
    /// <summary>
    /// Pairs a server friend record with a local unread counter. As a struct it comes out of the
    /// list as a copy, so a msgCount change must write a whole new value back, while edits to
    /// friendLink's members reach the shared object.
    /// </summary>
    public struct FriendInfo {
        public FriendLink friendLink;
        public int msgCount;
    }
    public const int OFF_LINE = 0;         //不在线
    public const int ON_LINE = 1;          //在线
    
    public bool isShowControlFriend;        //是否开启了好友栏
        
    /// <summary>
    /// Null until the first SetFriendList; GetFriend and RemoveFriendList use it without a null
    /// check.
    /// </summary>
    private List<FriendInfo> friendList;    // 玩家好友集合
    /// <summary>
    /// Null until SetInviteList is called; ClearFriendInviteList, AddInviteItem and
    /// RemoveInviteList use it without a check.
    /// </summary>
    private List<FriendLink> friendInviteList; // 玩家好友申请列表
    /// <summary>
    /// Every chat message in arrival order, for all players; created on first use by AddFriendChat
    /// or GetChatInfoById.
    /// </summary>
    private List<ChatInfo> chatInfoList;

    public DataFriends() 
    {
        _init();
    }
    
    void _init()
    {
        
    }
    
    public void Destroy()
    {
    }
    
    public void ClearFriendInviteList()
    {
        friendInviteList.Clear();
    }
    
    // 玩家好友
    public void SetFriendList(FriendLink[] friends)
    {
        if (friendList == null)
        {
            friendList = new List<FriendInfo>();
        }
        // Snapshot of the old entries so unread counts survive a refresh: if player 7 had msgCount
        // 3 and is still in the new array, the new entry keeps 3, while a newly listed player
        // starts at 0. Friends missing from the new array are dropped along with their counts.
        List<FriendInfo> temp = new List<FriendInfo>(friendList);
        friendList.Clear();
        for (int i = 0, iMax = friends.Length; i < iMax; ++i)
        {
            FriendInfo info = new FriendInfo();
            info.msgCount = _getFriendById(temp, friends[i].playerid).msgCount;
            info.friendLink = friends[i];
            friendList.Add(info);
        }
    }
    
    private FriendInfo _getFriendById(List<FriendInfo> infoList, int playerId)
    {
        for (int i = 0; i < infoList.Count; ++i)
        {
            if (infoList[i].friendLink.playerid ==  playerId)
	        {
                return infoList[i];
	        }
        }
        // No match gives a default struct with msgCount 0 and a null friendLink; SetFriendList
        // relies on this to start new friends at zero.
        return new FriendInfo();
    }
    
     // 玩家好友邀请
    public List<FriendLink> SetInviteList(FriendLink[] friends)
    {
        // Copies the server array into a fresh list and returns the stored list itself, so a
        // caller that changes the result changes the held invites.
        friendInviteList = new List<FriendLink>(friends);
        return friendInviteList;
    }
    
    public void AddInviteItem(FriendLink friendLink)
    {
        int i = 0;
        // Linear search by player id; i ends equal to Count only when nothing matched, which the
        // check below uses to skip duplicates.
        for(i = 0; i < friendInviteList.Count; i++)
        {
            if(friendInviteList[i].playerid == friendLink.playerid)
            {
                break;
            }
        }
        
        // 没有,添加进去
        if(i == friendInviteList.Count)
        {
            friendInviteList.Add(friendLink);
        }
    }
    
    public List<FriendLink> GetInviteList()
    {
        // Returns the stored list, not a copy; null before SetInviteList.
        return friendInviteList;
    }
    
    /// <summary>
    /// 得到好友列表：有消息的在线好友在前，按pvp积分排序；
    /// 其次无消息的在线好友，按pvp积分排序；
    /// 其余好友按最后上线时间排序
    /// </summary>
    /// <returns></returns>
    public List<FriendInfo> GetFriendList()
    {
        // Friends are split by field values: type 0 with nonzero status and pending messages go
        // into the first output group, type 0 with nonzero status and no messages into the second,
        // everyone else into the last.
        List<FriendInfo> new_unread_friends = new List<FriendInfo>();
        List<FriendInfo> readed_unaudited_friends = new List<FriendInfo>();
        List<FriendInfo> readed_audited_friends = new List<FriendInfo>();
        
        if (friendList != null)
        {
            for (int i = 0, iMax = friendList.Count; i < iMax; ++i)
            {
                // A nonzero type or a zero status sends a friend to the last group whatever its
                // message count.
                if (friendList[i].friendLink.type != 0 || friendList[i].friendLink.status == 0)
                {
                    readed_audited_friends.Add(friendList[i]);
                }
                else if (friendList[i].msgCount == 0)
                {
                    new_unread_friends.Add(friendList[i]);
                }
                else
                {
                    readed_unaudited_friends.Add(friendList[i]);
                }
            }
            // Both leading groups sort by pvppoint descending (y minus x), so 1200 comes before
            // 900.
            readed_unaudited_friends.Sort(delegate(FriendInfo x, FriendInfo y) { return (y.friendLink.pvppoint - x.friendLink.pvppoint); });
            new_unread_friends.Sort(delegate(FriendInfo x, FriendInfo y) { return (y.friendLink.pvppoint - x.friendLink.pvppoint); });
            // The last group sorts by lastLoginTime descending, most recent first.
            readed_audited_friends.Sort(delegate(FriendInfo x, FriendInfo y) { return (int)(y.friendLink.lastLoginTime - x.friendLink.lastLoginTime); });
            // The stored list is rebuilt in place, so the new order persists and any reference
            // returned earlier sees it.
            friendList.Clear();

            friendList.AddRange(readed_unaudited_friends);
            friendList.AddRange(new_unread_friends);
            friendList.AddRange(readed_audited_friends);
        }
        // Returns the internal list itself, or null if SetFriendList was never called.
        return friendList;
    }
    
    public void RemoveFriendList(int playerId)
    {
        // Removes only the first entry with this id; the break stops the loop from indexing past
        // the shortened list.
        for (int i = 0, iMax = friendList.Count; i < iMax; ++i)
        {
            if (friendList[i].friendLink.playerid == playerId)
            {
                friendList.RemoveAt(i);
                break;
            }
        }
    }
    
    public void RemoveInviteList(int playerId)
    {
        for (int i = 0, iMax = friendInviteList.Count; i < iMax; ++i)
        {
            if (friendInviteList[i].playerid == playerId)
            {
                friendInviteList.RemoveAt(i);
                break;
            }
        }
    }
    
    public FriendLink GetFriend(int playerId)
    {
        for (int i = 0, iMax = friendList.Count; i < iMax; ++i)
        {
            if (friendList[i].friendLink.playerid == playerId)
            {
                return friendList[i].friendLink;
            }
        }
        // No friend with this id; otherwise the shared FriendLink object is returned.
        return null;
    }
    
    public void ResetFriendInfo(int friendId, int status, int type)
    {
        if (friendList != null)
        {
            for (int i = 0, iMax = friendList.Count; i < iMax; ++i)
            {
                if (friendList[i].friendLink.playerid == friendId)
                {
                    // friendList[i] yields a struct copy, but friendLink is a reference, so these
                    // writes land on the stored FriendLink object.
                    friendList[i].friendLink.status = (sbyte)status;
					friendList[i].friendLink.type = (sbyte)type;
                    // 玩家上线设定最后上线时间
                    if(type == 1)
                    {
                       // Type 1 stamps lastLoginTime with the current system timestamp, which
                       // feeds the recency sort in GetFriendList.
                       friendList[i].friendLink.lastLoginTime = SystemTools.GetSystemTimestamp();
                    }
                    break;
                }
            }
            
        }
    }
    
    public void SetNewMsg(int targetId)
    {
        if (friendList != null)
        {
            for (int i = 0, iMax = friendList.Count; i < iMax; ++i)
            {
                if (friendList[i].friendLink.playerid == targetId)
                {
                    // msgCount lives in the struct itself, so a new FriendInfo with count plus one
                    // (2 becomes 3) replaces the list slot; assigning friendList[i].msgCount
                    // directly would not compile. Unknown ids change nothing.
                    FriendInfo newInfo = new FriendInfo();
                    newInfo.msgCount = friendList[i].msgCount + 1;
                    newInfo.friendLink = friendList[i].friendLink;
                    friendList[i] = newInfo;
                    break;
                }
            }
        }
    }
    
    public void ClearMsg(int targetId)
    {
        if (friendList != null)
        {
            for (int i = 0, iMax = friendList.Count; i < iMax; ++i)
            {
                if (friendList[i].friendLink.playerid == targetId)
                {
                    // Resets the unread count to 0 by the same whole-struct replacement as
                    // SetNewMsg; unknown ids leave the list unchanged.
                    FriendInfo newInfo = new FriendInfo();
                    newInfo.msgCount = 0;
                    newInfo.friendLink = friendList[i].friendLink;
                    friendList[i] = newInfo;
                    break;
                }
            }
        }
    }    
    
    public void AddFriendChat(int fromId, int targetId, string chatContent)
    {
        if (chatInfoList == null)
        {
            chatInfoList = new List<ChatInfo>();
        }
        // Appended without any check against the friend list, so chats with non-friends are kept
        // as well.
        ChatInfo chat = new ChatInfo();
        chat.fromId = fromId;
        chat.targetId = targetId;
        chat.chatInfo = chatContent;
        chatInfoList.Add(chat);
    }
    
    public List<ChatInfo> GetChatInfoById(int playerId)
    {
        if (chatInfoList == null)
        {
            chatInfoList = new List<ChatInfo>();
        }
        // A new list of messages sent by or to playerId, in the order they were added; empty when
        // none match.
        List<ChatInfo> chatInfo = new List<ChatInfo>();
        for (int i = 0, iMax = chatInfoList.Count; i < iMax; ++i)
        {
            if (chatInfoList[i].fromId == playerId || chatInfoList[i].targetId == playerId)
            {
                chatInfo.Add(chatInfoList[i]);
            }
        }
        return chatInfo;
    }
}
