/*
 * Carries invite-code exchanges with the server. A type 3 reply lists claimed and awaiting entries
 * as comma-separated strings. The awaiting entries, minus claimed ones, are kept in a list. That
 * list drives the share page's new-invite count and shrinks through RemoveItem.
 */
using System.Collections.Generic;


public class CmdInvite : CmdBase {
	
	/// <summary>
	/// Null until the first type 3 reply, so GetNewInviteCount returns 0 before then.
	/// </summary>
	private List<string> inviteWaitgetList;
	public CmdInvite() {
	}
	
	public void InputInviteCode(string key, int inviteType) {
		ProtocolClient.CS_InviteFriendCDK _proc = new ProtocolClient.CS_InviteFriendCDK();
		_proc.key = key; 
		_proc.type = (sbyte)inviteType;
		ProtocolClient.Message _msg = new ProtocolClient.Message(_proc);
		NetService.LoginService.CurrentService().SendCmd(_msg.ToBytes());
	}
	
	/// <summary>
	/// Type 1 shows a confirmed player or an error code, type 2 hides the invite panel, type 3
	/// refreshes the reward items and type 4 shows the player's key. The share flag is updated
	/// after every reply.
	/// </summary>
	public void RtInviteFriendCDK(ProtocolClient.SC_InviteFriendCDK buff) {
		string[] arrayGeted = new string[0];
		string[] arrayWaitGet = new string[0];
		if(buff.type == 3) { 
			arrayGeted = buff.listGet.Split(',');
			arrayWaitGet = buff.listAwait.Split(',');
			inviteWaitgetList = new List<string>(arrayWaitGet);
			//删除列表重复项
			for(int i = 0; i < arrayGeted.Length; i++) { 
				// List.Remove drops only the first match. For awaiting "a,b,b" and claimed "b",
				// the list keeps ["a","b"].
				inviteWaitgetList.Remove(arrayGeted[i]);
			}
		}
		if(Main.scene.ui != null) {
			SceneUi _ui = Main.scene.ui;
			switch(buff.type) { 
			case 1: 
				if(buff.result != 0) { 
					_ui.pageFriends.UiShare.inviteInfo.ShowErrorInfo(buff.result);
				} else { 
					_ui.pageFriends.UiShare.inviteInfo.ShowConfirmPlayer(buff.name, buff.iconID);
				}
				break;
			case 2: 
				_ui.pageFriends.UiShare.inviteInfo.gameObject.SetActive(false);
				break;
			case 3: 
				// The panel gets the raw split arrays, not the reduced list.
				_ui.pageFriends.UiShare.RefreshRewardItem(new List<string>(arrayGeted), new List<string>(arrayWaitGet));
				break;
			case 4: 
				_ui.pageFriends.UiShare.SetInviteKey(buff.cdkey);
				break;
			}
			_ui.pageFriends.SetShareFlagInfo(GetNewInviteCount());
		}
	}
	
	/// <summary>
	/// Counts the remaining awaiting entries that SystemTools.IsInteger accepts.
	/// </summary>
	public int GetNewInviteCount() { 
		int inviteNewCount = 0;
		if(inviteWaitgetList != null) { 
			for(int i = 0; i < inviteWaitgetList.Count; i++) {
				if(SystemTools.IsInteger(inviteWaitgetList[i])) { 
					inviteNewCount++;
				}
			}
		}
		return inviteNewCount;
	}
	
	public void RemoveItem(string item) { 
		if(inviteWaitgetList != null) { 
			inviteWaitgetList.Remove(item);
		}
	}
	
	public void GetInviteReward(int itemId) { 
		ProtocolClient.CS_GetInviteFriendReward _proc = new ProtocolClient.CS_GetInviteFriendReward();
		// The item id is sent as the request's type, cast to sbyte.
		_proc.type = ((sbyte)itemId);
		ProtocolClient.Message _msg = new ProtocolClient.Message(_proc);
		NetService.LoginService.CurrentService().SendCmd(_msg.ToBytes());
	}
	
	public void RtInviteFriendReward(ProtocolClient.SC_GetInviteFriendReward buff) { 
		UnityEngine.Debug.Log("领取结果" + buff.result);
	}
}
