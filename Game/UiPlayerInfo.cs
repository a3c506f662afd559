/*
 * Shows another player's detail profile and lets the viewer add or remove that player as a friend.
 * SetInfo stores the player id, fills the labels, picks the head frame from the PVP stage, and
 * rebuilds the skill and equipment icon slots from pipe-separated id and quality lists before
 * activating the panel. The friend button depends on the playerId that SetInfo stores, so SetInfo
 * must run before it is clicked. For a current friend it opens a confirm dialog whose confirm
 * branch sends the delete command, removes the link locally, refreshes the friends page and
 * restyles the button; otherwise it sends the add command at once.
 */
using VALBEZA;
using UnityEngine;

public class UiPlayerInfo : BaseUiPanel
{
	/// <summary>
	/// Id of the player on display; SetInfo sets it and the friend handlers act on it.
	/// </summary>
	private int playerId;
	
	public UnityEngine.GameObject ObjFriendManage;
	public UILabel labHighScore;//巅峰积分
	public UISprite SprFrame;
	public UITexture playerIcon;
	public UILabel labName;
	public UILabel labId;
	public UILabel labRank;//阶位
	public UILabel labSkill;
	public UILabel labStarCount;
	public UILabel labTreasure;
	public UILabel labPassCount;
	public UILabel labOftenSkill;
	public UILabel labPVPWinCount;
	public UILabel labOftenTreasure;
	public UILabel labPVPScore;
	public IcoSkill[] icoSkillArray;
	public IcoEquip[] icoEquipArray;

	private void Start()
	{
		base.Start();

		if (ObjFriendManage != null)
		{
			UIEventListener.Get(ObjFriendManage).onClick = _friendManage;
			Main.monoTool.AddBtnSound(ObjFriendManage,"Sound/ButtonDown");
		}
	}
	
	//管理好友，直接加好友
	private void _friendManage(GameObject obj)
	{
		if (Input.touchCount < 2)
		{
			Main.sound.PlayBtnAudio();
			ConfigLanguage configLanguage = Main.config.language;
			//是否已经好友，是提示是否要删除 否则直接加好友
			FriendLink tempFriend = Main.data.friends.GetFriend(playerId);
			if (tempFriend != null)
				Main.tips.ShowDialogTwoBtn(configLanguage.GetInfoByIndex(39099),_deleteFriendConfirm);
			else if (tempFriend == null)
			{
				// Command code 3 is used for adding here and 6 for deleting in
				// _deleteFriendConfirm.
				Main.cmd.friendChat.ManageFriend(3,playerId,string.Empty,null);
				Main.tips.AlertTip(configLanguage.GetInfoByIndex(39024));
			}
		}
	}

	//删除好友，是否删除好友操作
	private void _deleteFriendConfirm(GameObject obj)
	{
		// The dialog passes the clicked button; only btnConfirm acts, and any other name does
		// nothing here.
		switch (obj.name)
		{
			case "btnConfirm":
				DataFriends dataFri = Main.data.friends;
				Main.cmd.friendChat.ManageFriend(6,playerId,string.Empty, null);
				//在本地数据中删除friendLink
				dataFri.RemoveFriendList(playerId);
				//刷新好友面板
				System.Collections.Generic.List<DataFriends.FriendInfo> friendInfoList = dataFri.GetFriendList();
				// The friends page is rebuilt from the local list right after the removal, so it
				// matches without waiting for the server.
				Main.scene.ui.pageFriends.friendList.SetFriendList(friendInfoList.ToArray());
				Main.tips.AlertTip(Main.config.language.GetInfoByIndex(39023));
				_setBtnManageFriend();
				break;
			default:
				break;
		}
	}
	
	public override void ClickEvent(GameObject obj)
	{
		if (Input.touchCount < 2)
		{
			playBtnSound();
			switch (obj.name){
				case "BtnClose":
					gameObject.SetActive(false);
					break;
				default:
					break;
			}
		}
	}

	//设置管理好友的按钮状态
	private void _setBtnManageFriend()
	{
		UILabel lab;
		ConfigLanguage configLanguage = Main.config.language;
		if (ObjFriendManage != null)
		{
			// The flag lives in shared friend data, and SetInfo clears it when the profile shown
			// is the local player's own.
			if (!Main.data.friends.isShowControlFriend)
				ObjFriendManage.SetActive(false);
			else
			{
				ObjFriendManage.SetActive(true);
				FriendLink fr = Main.data.friends.GetFriend(playerId);
				// When no friend link exists, the button shows the add style "xiaobut" with text
				// 39026; a current friend gets "quxiaobut" with text 39025 and a red outline.
				ObjFriendManage.GetComponent<UISprite>().spriteName = fr == null ? "xiaobut" : "quxiaobut";
				lab = ObjFriendManage.transform.GetChild(0).GetComponent<UILabel>();
				lab.text =  fr == null ? configLanguage.GetInfoByIndex(39026) : configLanguage.GetInfoByIndex(39025);
				lab.effectColor = fr == null ? new Color(0.286f,0.184f,0.0118f) : new Color(0.557f,0.066f,0.066f);
			}
		}
	}

	public void SetInfo(PlayerDetailInfo playerInfo)
	{
		// The id has to be stored before the self check and the button restyle, both of which read
		// it.
		playerId = playerInfo.playerid;
		//相同则不显示管理好友按钮
		if (playerId == Main.data.character.ID)
			Main.data.friends.isShowControlFriend = false;
		_setBtnManageFriend();

		labHighScore.text = playerInfo.pvpAllPointTop.ToString();
		playerIcon.mainTexture = Main.netResource.GetImageFromAB(playerInfo.playerIconId);
		labName.text = playerInfo.name.ToString();
		labId.text = playerInfo.playerid.ToString();
		// The rank label shows the raw pvpPoint, and the same point picks the head frame through
		// the stage lookup.
		labRank.text = playerInfo.pvpPoint.ToString();
		//阶位 转化
		ConfigFightModel.PvpScoreInfo tempPvpInfo = Main.config.fightModel.GetStageScoreInfo(playerInfo.pvpPoint);
		SprFrame.spriteName = tempPvpInfo.headFrame;
		MonoTool.SetSprByWidth(90,SprFrame);
		labSkill.text = playerInfo.skillCount.ToString();
		labStarCount.text = playerInfo.totalStars.ToString();
		labTreasure.text = playerInfo.itemCount.ToString();
		// The pass count shows the chapter config's battle index for currentStage rather than the
		// raw stage id.
		labPassCount.text = Main.config.chapter.GetBattleIndex(playerInfo.currentStage).ToString();
		//常用
		DefSkill.SkillData skillUsual = Main.config.skill.GetSkillData(playerInfo.usualSkill);
		string usualStr;
		// Skill id 0 means no usual skill and shows fallback text 30034; equipment id 0 is handled
		// the same way below.
		if (skillUsual.skillID == 0)
			usualStr = Main.config.language.GetInfoByIndex(30034);
		else
			usualStr = SystemTools.GetStr(skillUsual.name);
		labOftenSkill.text = usualStr;
		labPVPWinCount.text = playerInfo.totalWin.ToString();
		DefEquip.EquipData equipUsual = Main.config.equip.GetEquipData(playerInfo.usualItem,1);
		if (equipUsual.ID == 0)
			usualStr = Main.config.language.GetInfoByIndex(30034);
		else
			usualStr = SystemTools.GetStr(equipUsual.name);
		labOftenTreasure.text = usualStr;
		labPVPScore.text = playerInfo.pvpPointTop.ToString();
		// The skills string holds ids and qualities as "ids|qualities", comma-separated and paired
		// by position; e.g. "12,0,7|2,1,3" gives slot 0 skill 12 at quality 2, slot 1 id 0 with no
		// click, and slot 2 skill 7 at quality 3. The string needs a '|', a quality for each id
		// and no more ids than icon slots.
		string[] items = playerInfo.skills.Split('|');
		string[] items0 = items[0].Split(',');
		string[] items1 = items[1].Split(',');
		int iTemp = 0;
		int quality = 1;
		// Every slot is first reset to the id-0, quality-1 entry with no click handler, so slots
		// past the end of the list stay blank.
		for (int i = 0; i < icoSkillArray.Length; i++)
		{
			icoSkillArray[i].clickFun = null;
			icoSkillArray[i].SetInfo(Main.config.skill.GetSkillData(0,1));
		}
		//技能
		for (int i = 0; i < items0.Length; i++)
		{
			// Empty or non-numeric IDs are skipped, and that icon slot stays cleared.
			if (items0[i] != string.Empty && SystemTools.IsInteger(items0[i]))
			{
				iTemp = int.Parse(items0[i]);
				quality = int.Parse(items1[i]);
				DefSkill.SkillData skillData = Main.config.skill.GetSkillData(iTemp,quality);
				icoSkillArray[i].SetInfo(skillData);
				// ID 0 fills the slot but gets no click handler. Handlers are cleared before
				// the slots are filled.
				if (iTemp != 0)
				{
					icoSkillArray[i].clickFun = _itemCellClick;
					Main.monoTool.AddBtnSound(icoSkillArray[i].gameObject,"Sound/ButtonDown");
				}
			}
		}
		// Equipment uses the same "ids|qualities" layout and the same slot rules as skills.
		items = playerInfo.items.Split('|');
		items0 = items[0].Split(',');
		items1 = items[1].Split(',');
		for (int i = 0; i < icoEquipArray.Length; i++)
		{
			icoEquipArray[i].clickFun = null;
			icoEquipArray[i].SetInfo(Main.config.equip.GetEquipData(0,1));
		}
		//装备
		for (int i = 0; i < items0.Length; i++)
		{
			if (items0[i] != string.Empty && SystemTools.IsInteger(items0[i]))
			{
				iTemp = int.Parse(items0[i]);
				quality = int.Parse(items1[i]);
				DefEquip.EquipData equipData = Main.config.equip.GetEquipData(iTemp,quality);
				icoEquipArray[i].SetInfo(equipData);
				if (iTemp != 0)
				{
					icoEquipArray[i].clickFun = _itemCellClick;
					Main.monoTool.AddBtnSound(icoEquipArray[i].gameObject,"Sound/ButtonDown");
				}
			}
		}
		gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Overload picked when a skill icon's click delegate fires; it opens the skill tip for that
	/// icon's data.
	/// </summary>
	private void _itemCellClick(IcoSkill icoSkill)
	{
		Main.sound.PlayBtnAudio();
		Main.scene.ui.SkillInfoTip.SetInfo(icoSkill.GetData(),true,false,false);
	}
	
	private void _itemCellClick(IcoEquip icoEquip)
	{
		Main.sound.PlayBtnAudio();
		Main.scene.ui.EquipInfoTip.SetInfo(icoEquip.GetData(),true,false,false);
	}

	public void ShowName(string name)
	{
		labName.text = name;
	}
}
