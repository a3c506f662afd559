/*
 * Holds one handler object per command group and routes each incoming message to one of them by
 * its numeric command code, passing the sub-command string and argument array through unchanged.
 * The constructor builds every handler, and Destroy tears them down and clears the fields. After
 * Destroy every field Analytical checks is null, so later calls do nothing.
 */
using UnityEngine;

public class CmdManager {
	public CmdLogin login;
	public CmdCharacter character;
	public CmdChapter chapter;
	public CmdBag bag;
	public CmdEquip equip;
	public CmdFight fight;
	public CmdGuide guide;
	public CmdMail mail;
	public CmdLottery lottery;
	public CmdIndex index;
	public CmdUnion union;
	public CmdInvite invite;
	public CmdInvitePvp invitePvp;
	public CmdFriendChat friendChat;
	public CmdPersonMission personMission;
	// Use this for initialization
	public CmdManager() {
		Init();
	}
	/// <summary>
	/// Init fills every field, so Analytical can dispatch as soon as the constructor returns.
	/// </summary>
	void Init() {
		login = new CmdLogin();
		character = new CmdCharacter ();
		chapter = new CmdChapter ();
		bag = new CmdBag ();
		equip = new CmdEquip ();
		fight = new CmdFight ();
		guide = new CmdGuide ();
		mail = new CmdMail ();
		lottery = new CmdLottery ();
		index = new CmdIndex();
		union = new CmdUnion();
		invite = new CmdInvite ();
		invitePvp = new CmdInvitePvp ();
		friendChat = new CmdFriendChat ();
		personMission = new CmdPersonMission ();
	}
	
	/// <summary>
	/// Each handler is destroyed before its field is nulled, so a second call to Destroy would
	/// dereference null and throw.
	/// </summary>
	public void Destroy() {
		login.Destroy ();
		login = null;
		character.Destroy ();
		character = null;
		chapter.Destroy ();
		chapter = null;
		bag.Destroy ();
		bag = null;
		equip.Destroy();
		equip = null;
		fight.Destroy ();
		fight = null;
		guide.Destroy ();
		guide = null;
		mail.Destroy ();
		mail = null;
		lottery.Destroy ();
		lottery = null;
		index.Destroy ();
		index = null;
		union.Destroy();
		union = null;
		invite.Destroy ();
		invite = null;
		invitePvp.Destroy ();
		invitePvp = null;
		friendChat.Destroy ();
		friendChat = null;
		personMission = null;
	}

	/// <summary>
	/// Codes are matched one by one in an if/else chain, and the first match wins. For example,
	/// _cmd 7 reaches fight. A code with no branch, such as 5, or a code whose handler is null,
	/// falls through without any effect. Note that 16 goes to friendChat and 17 to invitePvp, which
	/// is not the order the fields are declared in.
	/// </summary>
	public void Analytical(int _cmd,string _subCmd,object[] _obj){	
		if (_cmd == 1 && login!=null) {
			login.Analytical (_subCmd,_obj);
		}else if (_cmd == 2 && character!=null) {
			character.Analytical(_subCmd,_obj);
		}else if (_cmd == 3 && chapter!=null) {
			chapter.Analytical(_subCmd,_obj);
		}else if (_cmd == 4 && bag!=null) {
			bag.Analytical(_subCmd,_obj);
		}else if (_cmd == 6 && equip!=null) {
			equip.Analytical(_subCmd,_obj);
		}else if (_cmd == 7 && fight!=null) {
			fight.Analytical (_subCmd, _obj);
		}else if (_cmd == 10 && guide!=null) {
			guide.Analytical (_subCmd, _obj);
		}else if (_cmd == 11 && mail!=null) {
			mail.Analytical (_subCmd, _obj);
		}else if (_cmd == 12 && lottery!=null) {
			lottery.Analytical (_subCmd, _obj);
		}else if (_cmd == 13 && index!=null) {
			index.Analytical(_subCmd,_obj);
		}else if (_cmd == 14 && union!=null) {
			union.Analytical(_subCmd,_obj);
		}else if (_cmd == 15 && invite!=null) {
			invite.Analytical(_subCmd,_obj);
		}else if (_cmd == 16 && friendChat!=null) {
			friendChat.Analytical(_subCmd,_obj);
		}else if (_cmd == 17 && invitePvp!=null) {
			invitePvp.Analytical(_subCmd,_obj);
		}else if (_cmd == 18 && personMission!=null) {
			personMission.Analytical(_subCmd,_obj);
		}
	}
}
