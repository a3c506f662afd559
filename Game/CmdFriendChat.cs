/// <summary>
/// Carries the friend system and both private and world chat. Outgoing calls build a protocol
/// object, serialise it and send it through the login service. Rt handlers first update
/// Main.data.friends and then, if the UI scene is loaded, refresh the friends page: its search
/// dialog, invite list, friend list, private chat window or world chat. Private messages are stored
/// locally when sent, so the matching server echo from the local player is ignored. The server's
/// type and result codes in each reply choose the branch taken.
/// </summary>
public class CmdFriendChat : CmdBase {
	public CmdFriendChat() {
	}
	
	/// <summary>
	/// The type selects the friend operation and is cast to sbyte. The name and the id list are
	/// optional and default to an empty string and null.
	/// </summary>
	public void ManageFriend(int type, int targedId, string targetName = "", int[] targetIdArray = null) {
		ProtocolClient.CS_FriendLink _proc = new ProtocolClient.CS_FriendLink();
		_proc.type = (sbyte)type;
		_proc.targetId = targedId;
		_proc.targetName = targetName;
		_proc.targetIdList = targetIdArray;
		ProtocolClient.Message _msg = new ProtocolClient.Message(_proc);
		NetService.LoginService.CurrentService().SendCmd(_msg.ToBytes());
	}
	
	/// <summary>
	/// Handled only when the UI scene exists. Results -2 and -4 show localized errors in the friend
	/// dialog and -3 is logged. All three return before the type switch, and any other result goes
	/// on to it.
	/// </summary>
	public void RtManageFriend(ProtocolClient.SC_FriendLink buff) {
		if(Main.scene.ui != null) {
			UIInviteDialog _diaCommon = Main.scene.ui.pageFriends.InviteDialog;
			DiaFriendManage _diaFriend = _diaCommon.ObjDiaCommon.GetComponent<DiaCommon>().friendManage;
			ConfigLanguage language = Main.config.language;
			switch(buff.result) {
			case -2:
				_diaFriend.ShowFindError(language.GetInfoByIndex(39015));
				return;
			case -3:
				UnityEngine.Debug.LogError("SC_FriendLink错误码：" + buff.result);
				return;
			case -4:
				_diaFriend.ShowFindError(language.GetInfoByIndex(39016));
				return;
			}
			switch(buff.type) {
			// A search result is shown only when the first match is neither the local player nor
			// an existing friend.
			case 2:
				if(buff.friendlist.Length != 0) {
					if(_isFriendUsable(buff.friendlist[0].playerid)) {
						_diaFriend.ShowFindInfo(buff.friendlist[0]);
					}
				}
				break;
			
			// The first entry is added as a pending invite and the invite panel is rebuilt.
			case 3:
				if(buff.friendlist.Length != 0) {
					Main.data.friends.AddInviteItem(buff.friendlist[0]);
					if(Main.scene.ui != null) {
						Main.scene.ui.pageFriends.playerInvite.ResetInviteInfo();
					}
				}
				break;
			
			case 6:
				break;
			
			default:
				break;
			}
		}
	}
	
	/// <summary>
	/// Returns false after showing a localized error when the id is the local player's own or
	/// already a friend. It reads Main.scene.ui without a check, so it is only called from inside
	/// RtManageFriend's UI-scene branch.
	/// </summary>
	private bool _isFriendUsable(int playerId) {
		ConfigLanguage language = Main.config.language;
		UIInviteDialog _diaCommon = Main.scene.ui.pageFriends.InviteDialog;
		DiaFriendManage _diaFriend = _diaCommon.ObjDiaCommon.GetComponent<DiaCommon>().friendManage;
		if(Main.data.character.ID == playerId) {
			_diaFriend.ShowFindError(language.GetInfoByIndex(39018));
			return false;
		}
		VALBEZA.FriendLink _friendLink = Main.data.friends.GetFriend(playerId);
		if(_friendLink != null) {
			_diaFriend.ShowFindError(language.GetInfoByIndex(39019));
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Friend data is updated even without a UI. An open chat window marks the target online when
	/// type is 0, then the friend list is redrawn.
	/// </summary>
	public void RtNotifyFriendLink(ProtocolClient.SC_NotifyFriendLink buff) {
		Main.data.friends.ResetFriendInfo(buff.targetid, buff.status, buff.type);
		if(Main.scene.ui != null) {
			UIPageFriends _pageFriends = Main.scene.ui.pageFriends;
			if(_pageFriends.chatWithFriend.gameObject.activeInHierarchy) {
				_pageFriends.chatWithFriend.SetIsOnline(buff.targetid, (buff.type == 0));
			}
			System.Collections.Generic.List<DataFriends.FriendInfo> _friendList = Main.data.friends.GetFriendList();
			if(_friendList != null) {
				_pageFriends.friendList.SetFriendList(_friendList.ToArray());
			}
		}
	}
	
	public void GetListInfoByType(int type, int targetId = 0) {
		ProtocolClient.CS_FriendLinkList _proc = new ProtocolClient.CS_FriendLinkList();
		_proc.type = (sbyte)type;
		_proc.targetId = targetId;
		ProtocolClient.Message _msg = new ProtocolClient.Message(_proc);
		NetService.LoginService.CurrentService().SendCmd(_msg.ToBytes());
	}
	
	/// <summary>
	/// Type 0 replaces the friend list and type 1 the invite list. Other types are ignored.
	/// </summary>
	public void RtFriendList(ProtocolClient.SC_FriendLinkList buff) {
		if(buff.type == 0) {
			Main.data.friends.SetFriendList(buff.friendlist);
			System.Collections.Generic.List<DataFriends.FriendInfo> _friendList = Main.data.friends.GetFriendList();
			if(Main.scene.ui != null) {
				Main.scene.ui.pageFriends.friendList.SetFriendList(_friendList.ToArray());
			}
		} else if(buff.type == 1) {
			System.Collections.Generic.List<VALBEZA.FriendLink> _inviteList = Main.data.friends.SetInviteList(buff.friendlist);
			if(Main.scene.ui != null) {
				Main.scene.ui.pageFriends.playerInvite.SetInviteList(_inviteList.ToArray());
			}
		}
	}
	
	/// <summary>
	/// The message is recorded locally right after sending, as going from the local player to
	/// playerId, without waiting for a reply.
	/// </summary>
	public void FriendChat(int playerId, string chatContent) {
		ProtocolClient.CS_FriendLinkChat _proc = new ProtocolClient.CS_FriendLinkChat();
		_proc.targetId = playerId;
		_proc.contentClient = chatContent;
		ProtocolClient.Message _msg = new ProtocolClient.Message(_proc);
		NetService.LoginService.CurrentService().SendCmd(_msg.ToBytes());
		int _playerId = Main.data.character.ID;
		Main.data.friends.AddFriendChat(_playerId, playerId, chatContent);
	}
	
	public void RtFriendChat(ProtocolClient.SC_FriendLinkChat buff) {
		int _playerId = Main.data.character.ID;
		// Messages whose sender is the local player were already stored by FriendChat, so they are
		// skipped here to avoid a second copy.
		if(buff.fromID != _playerId) {
			Main.data.friends.SetNewMsg(buff.fromID);
			Main.data.friends.AddFriendChat(buff.fromID, _playerId, buff.contentServer);
			if(Main.scene.ui != null) {
				UIPageFriends _pageFriends = Main.scene.ui.pageFriends;
				DataFriends.ChatInfo _info = new DataFriends.ChatInfo();
				_info.fromId = buff.fromID;
				_info.targetId = _playerId;
				_info.chatInfo = buff.contentServer;
				// The message is appended only when the chat window is open on this sender.
				// Otherwise the friend list is redrawn so the new-message mark set above shows.
				if((_pageFriends.chatWithFriend.gameObject.activeInHierarchy) && (_pageFriends.chatWithFriend.GetPlayerId() == buff.fromID)) {
					_pageFriends.chatWithFriend.AddNewMsg(_info);
				} else {
					System.Collections.Generic.List<DataFriends.FriendInfo> _friendList = Main.data.friends.GetFriendList();
					if(_friendList != null) {
						_pageFriends.friendList.SetFriendList(_friendList.ToArray());
					}
				}
			}
		}
	}
	
	public void WorldChat(int type, string content = "", int index = 0) {
		ProtocolClient.CS_WeChatLink _proc = new ProtocolClient.CS_WeChatLink();
		_proc.type = (sbyte)type;
		_proc.content = content;
		_proc.index = index;
		ProtocolClient.Message _msg = new ProtocolClient.Message(_proc);
		NetService.LoginService.CurrentService().SendCmd(_msg.ToBytes());
	}
	
	/// <summary>
	/// Types 3 and 1 hand the whole batch, with its type, to the world chat panel. Type 10 adds
	/// messages one at a time, skipping the local player's own.
	/// </summary>
	public void RtWorldChat(ProtocolClient.SC_WeChatLink buff) {
		if(Main.scene.ui != null) {
			if(buff.type == 3) {
				Main.scene.ui.pageFriends.worldChat.AddWorldMsg(buff.weChatLink, buff.type);
			} else if(buff.type == 10) {
				for(int i = 0, length = buff.weChatLink.Length; i < length; i++) {
					if(buff.weChatLink[i].playerId != Main.data.character.ID) {
						Main.scene.ui.pageFriends.worldChat.AddNewMsg(buff.weChatLink[i]);
					}
				}
			} else if(buff.type == 1) {
				Main.scene.ui.pageFriends.worldChat.AddWorldMsg(buff.weChatLink, buff.type);
			}
		}
	}
	
	/// <summary>
	/// Coroutine that adds world messages one by one, waiting 0.01 seconds between each.
	/// </summary>
	private System.Collections.IEnumerator _addWorldChatMsg(VALBEZA.WeChatLink[] chatList) {
		for(int i = 0, length = chatList.Length; i < length; i++) {
			Main.scene.ui.pageFriends.worldChat.AddNewMsg(chatList[i]);
			yield return new UnityEngine.WaitForSeconds(0.01f);
		}
	}
}
