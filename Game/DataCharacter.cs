/*
 * Keeps the client-side copy of the player's character: profile, combat stats, skill and equipment
 * loadouts for three pages, lottery, VIP and charge-reward state. The Save and Set methods fill it
 * from server messages. Loadouts are stored as flat lists (slotList, equipList). Each entry
 * records its page in `current` and its position in slotIndex or bagIndex, and the getters filter
 * by currentPage or by an explicit page. Several save methods also call
 * Main.scene.loading.CountCmd() when a loading scene exists. The charge-reward queries read
 * chargeRewardInfo and chargeRewardLimitInfo, which are filled by SetChargeRewardInfo and
 * SetChargeRewardLimitInfo.
 */
using System.Collections;
using System.Collections.Generic;
using VALBEZA;
using UnityEngine;

/// <summary>
/// 用戶數據管理類
/// </summary>
public class DataCharacter {
	//角色基本信息
	public string name = null;
	public Texture2D headicon_texture = null;
	/// <summary>
	/// Read from PlayerPrefs in Init when the object is constructed.
	/// </summary>
	public bool isWXUser;
	public int ID = 0;
	public int level = 0;
	public sbyte career = 0;
	public int gender = 0;
	public int atk = 0;
	public int hp = 0;
	public float doubleHit = 0;
	public int morale = 0;
	public int round = 0;
	public int allGem = 0;
	public int fight = 0;
	/// <summary>
	/// Copied as received from SC_RoleDetail.
	/// </summary>
	public SignDetail signDetail;
	
	//顯示的編隊框標號
	public int selectSkillSlotIndex;
	//場上替換技能框的三個按鈕
	public bool changeSkillState = false;
	
	/// <summary>
	/// Filled by SaveCharacterData only when the server sends power data; total holds the server's
	/// max value.
	/// </summary>
	public DefCharacter.Power power = new DefCharacter.Power();//當前精力值
	public DefCharacter.Exp   exp   = new DefCharacter.Exp();//經驗值
	public string headicon = "1";
	public int fashion = 1001;
	/// <summary>
	/// Holds equipped items of all three pages together; each entry's current field names its page
	/// and bagIndex names its position, 0 to 3.
	/// </summary>
	public List<DefEquip.EquipData> equipList = new List<DefEquip.EquipData>();
	/// <summary>
	/// Holds skill slots of all three pages together, tagged by their current field; nothing keeps
	/// one entry per page and slot unique except the way entries are added.
	/// </summary>
	public List<DefCharacter.SkillSlot> slotList = new List<DefCharacter.SkillSlot>();
	public List<DefSkill.SkillData> skillList = new List<DefSkill.SkillData>();
	/// <summary>
	/// Most getters and clear methods compare each entry's current field with this value to pick
	/// the active page.
	/// </summary>
	public sbyte currentPage;		//技能页索引
	public int[] iconList;
	//免费箱子2
	public int freeBox2OpenTimestamp;	//解锁时间点，如果可领，状态为负数
	public int freeBox2CurrentNum;		//完成的任务
	public int freeBox2TotalNum;			//总任务
	/// <summary>
	/// Computed in SaveLotteryInfo from the task counts and the finish time rather than sent
	/// directly.
	/// </summary>
	public int freeBox2OpenState;		//解锁状态,0未解锁,1解锁,已经可领取
	
	public int skillLotCount;		//技能抽奖折扣
	public int equipLotCount;		//装备抽奖折扣
	
	public int   lastPvpStarCount = 0;	//上次PVP结束后获得的星数（传到结算UI前使用，否则当前星数无法对比）

  public int	 sceneSkillShowType;	//場上技能槽顯示類型
  public int sceneEquipType = 10000;

  public int sceneChapterBattleID = 0; //场景章节战斗ID
  //首充物品条目
  private List<int> firstChargeItemList = null;


	public int noticeImgCount = 0 ;//头部公告图片数量
	//PVP
	public int mpvpPoint = 0;
	/// <summary>
	/// The setter looks up the stage score info before storing the value. Writing mpvpPoint
	/// directly skips that lookup, so pvpScoreInfo then keeps describing the old score.
	/// </summary>
	public int pvpPoint {
		get {
			return mpvpPoint;
		}
		set {
			pvpScoreInfo = Main.config.fightModel.GetStageScoreInfo(value);
			mpvpPoint = value;
		}
	}
	public int pvpTotal = 0;
	public ConfigFightModel.PvpScoreInfo pvpScoreInfo;

	//VIP信息
	public int vipReamainday;	//vip剩余时间以天为单位
	public int playerPvpCount;	//当天玩家已使用PVP次数
	public int playerPveCount;	//当天玩家已使用PVE体力次数
	public int viplevel;
	public int totalcharge;	//总充值额度
	public int totallimit;	//vip等级提升至下一级vip所需要充值额度	
	public int viptype;		//0为vip，1为틱틱会员	
	public int vipprice;	//vip激活金砖价格	
	public int keepdays;	//续期所需天数	
	public int returngold;	//vip激活金砖价格的90%，用于显示	
	public int powerlimitadd;	//增加体力上限	
	public int powertimecut;	//叶子生长时间百分比	
	public int freeboxcount;	//免费宝箱（金色）	
	public int freeboxcd;	//金色宝箱冷却时间（秒）	
	public int missionboxcount;	//宝箱（金色）任务	
	public int missionboxcd;	//宝箱（金色）任务冷却时间（秒）	
	public int pverelivecount;	//pve复活次数
	public int pvpunpunishcount;	//pvp免输卡次数
	public bool isGetDailyBonus;	//是否领取过腾讯专享礼包

	/// <summary>
	/// 充值赠送信息
	/// </summary>
	private DefCharacter.ChargeRewardInfo chargeRewardInfo;
	//储存限时储值赠送信息(用ChargeRewardInfo类型也是可以，应为结构都是一样。)
	private DefCharacter.ChargeRewardLimitInfo chargeRewardLimitInfo;

	/// <summary>
	/// 初始化
	/// </summary>
	public DataCharacter()
	{
		// Init runs for every new instance, so isWXUser always reflects PlayerPrefs at
		// construction time.
		Init();
	}

	void Init()
	{
		// Any stored nonzero value counts as true; a missing key falls back to 0 and gives false.
		isWXUser = PlayerPrefs.GetInt("isWXUser", 0) == 0 ? false : true;
	}

	/// <summary>
	/// 将首充物品列表保存到内存，为解析做准备
	/// </summary>
	/// <param name="itemStr">Item string.</param>
	public void SetFirstChargeItemList (string itemStr)
	{
    // A new list replaces the old one on every call, so items from an earlier call are dropped
    // even when itemStr is empty.
    firstChargeItemList = new List<int>();
    //如果为空则不做进一步解析 talbe.csv中设置为NULL
    if (!string.IsNullOrEmpty(itemStr))
    {
      // Example: "101,102" becomes [101, 102]. int.Parse throws on any piece that is not a number,
      // including the empty piece in "1,,2".
      string[] strItemId = itemStr.Split(',');
      for (int i = 0; i < strItemId.Length; i++)
      {
        firstChargeItemList.Add(int.Parse(strItemId[i]));
      }
    }
	}

	/// <summary>
	/// 获取首充物品列表
	/// </summary>
	/// <returns>The first charge item list.</returns>
	public List<int> GetFirstChargeItemList()
  {	
    // Before SetFirstChargeItemList has run, each call gets a fresh empty list, so callers never
    // receive null. Afterwards the stored list itself is returned, and changes a caller makes to
    // it persist.
    if (firstChargeItemList == null)
    {
		return new List<int>();
    }
	
    return firstChargeItemList;
	}


	//内存释放动作
	public void Destroy ()
	{
	}

	public void SaveLotteryCount (int skillCount, int equipCount)
	{
		skillLotCount = skillCount;
		equipLotCount = equipCount;
	}
	
	public void SaveLotteryInfo (LotteryInfo _data)
	{
		skillLotCount = _data.skillRemainCount;
		equipLotCount = _data.equipRemainCount;
		
		// The finish time is truncated to int before it is stored.
		freeBox2OpenTimestamp = (int)_data.goldboxFinishTime;
		freeBox2CurrentNum = _data.goldboxcount;
		freeBox2TotalNum = _data.goldmissionCount;
		// Example: 5 of 5 tasks with finish time 0 gives 1; 5 of 5 with finish time 30 gives 0; 4
		// of 5 gives 0 whatever the time.
		freeBox2OpenState = (_data.goldboxcount >= _data.goldmissionCount && _data.goldboxFinishTime <= 0) ? 1 : 0;
    if(Main.scene.loading != null)
    {
      // Tells the loading scene that this message has been handled.
      Main.scene.loading.CountCmd();
    }
	}

	//储存User数据，需要分类复制，离开时直接存储即可
	public void SaveCharacterData (Role _data)
	{
		Main.data.bag.SetGold((int)_data.gold);
		// A name of exactly 12 characters is cut to its first two characters; a name of any other
		// length is kept whole.
		name = _data.name.Length == 12 ? _data.name.Substring(0, 2) : _data.name;
		ID = _data.id;
		gender = _data.gender;
		headicon = _data.iconId.ToString();
		// Writes the rename count into shared global config, not into this object.
		Main.config.global.alterNameInfo.alterNameCount = _data.nameModifyTimes;
	}

    public void SaveNickname ( string _nickname )
    {
        name = _nickname;
    }
	
	//储存User数据，需要分类复制，离开时直接存储即可
	public void SaveCharacterData (ProtocolClient.SC_RoleDetail _data)
	{
		// Both loadout lists are rebuilt from this message, so they are emptied first; skillList
		// is left as it is.
		equipList.Clear();
		slotList.Clear();
		
		Main.data.bag.SetGold((int)_data.gold);
		signDetail = _data.signDetail;
	
		// When power is absent, the previous power values stay.
		if (_data.power != null)
		{
			power.power = _data.power.power;
			power.total = _data.power.max;
		}
		
		//property
		atk = (int)_data.properties.atk;
		hp = (int)_data.properties.hp;
		morale = (int)_data.properties.morale;
		doubleHit = (float)_data.properties.doubleAtk;
		fight = _data.properties.ab;
		
		//技能页书签和三页技能的数据
		currentPage = _data.items.current;
		iconList = _data.items.iconList;
		// Sets a static on the skill page button so the UI opens on the server's current page.
		UiPageSkillCurrentBtn.clickIndex = currentPage;//记录进入游戏时候的编队页
		
		//编队数据
		_saveEquipData(_data.items.set0, 0);
		_saveEquipData(_data.items.set1, 1);
		_saveEquipData(_data.items.set2, 2);
		//技能装备数据
		_saveSkillSlotSet(_data.skillSlotSet.set0, 0);
		_saveSkillSlotSet(_data.skillSlotSet.set1, 1);
		_saveSkillSlotSet(_data.skillSlotSet.set2, 2);
		if(Main.scene.loading != null)
		{
			Main.scene.loading.CountCmd();
		}
  }
	
	/// <summary>
	/// A null array element produces no entry, so a page yields only as many entries as the server
	/// sent non-null slots.
	/// </summary>
	void _saveSkillSlotSet (SkillSlot[] skillSlotArray, int current)
	{
		// Every server slot becomes an entry, empty or not, so a page yields one entry per slot
		// with its lock state.
		for (int i = 0, j = skillSlotArray.Length; i < j; i++) {
			DefCharacter.SkillSlot slot;
			if (skillSlotArray[i] != null)
			{
				slot = new DefCharacter.SkillSlot();
				slot.current = (sbyte)current;
				slot.isLocked = skillSlotArray[i].locked;
				slot.slotIndex = skillSlotArray[i].slotIndex;
				slot.unlockLevel = skillSlotArray[i].unlockLevel;
				// Empty slots keep a default skill whose id is 0.
				slot.skill = default(DefSkill.SkillData);
				if (skillSlotArray[i].skill != null)
				{
					// A slot that holds a skill gets the full record from the owned-skill data,
					// looked up by id.
					slot.skill = Main.data.skillData.GetSkillData(skillSlotArray[i].skill.skillId);
				}
				slotList.Add(slot);
			}
		}
	}

	/// <summary>
	/// Refreshes the skill record of every slot on every page that holds this skill id. Each slot
	/// is copied out, changed and stored back at the same index.
	/// </summary>
	public void ResetSkillSlot (int skillId)
	{
		for (int i = 0,j = slotList.Count; i < j; i++) {
			if (slotList[i].skill.skillID == skillId)
			{
				DefCharacter.SkillSlot tmp = slotList[i];
				tmp.skill = Main.data.skillData.GetSkillData(tmp.skill.skillID);
				slotList[i] = tmp;
			}
		}
	}

	/// <summary>
	/// Item positions 0 to 3 become bagIndex 0 to 3 for the given page.
	/// </summary>
	void _saveEquipData (AvatarItems items, int current)
	{
		_saveEquipData(items.item0, current, 0);
		_saveEquipData(items.item1, current, 1);
		_saveEquipData(items.item2, current, 2);
		_saveEquipData(items.item3, current, 3);
	}

	void _saveEquipData (AvatarItem _ai, int _current, int _index)
	{
		// Null items and items with id 0 are skipped, so equipList holds only occupied positions.
		// Owned equipment data is the base, and the page, position, pID and level are then set
		// from the server item.
		if (_ai != null) {
			if (_ai.itemId != 0) {
				DefEquip.EquipData equip = Main.data.equipData.GetEquipData(_ai.itemId);
				equip.bagIndex = _index;
				equip.current = (sbyte)_current;
				equip.pID = _ai.pId;
				equip.level = _ai.itemLevel;
				equipList.Add(equip);
			}
		}
	}

	// 清理当前编队的所有技能和装备
	// 在后续的插入操作之前必须要执行的操作
    public void ClearSkillAndEquipSlot()
    {
		// Both lists lose every entry tagged with currentPage; the other two pages stay untouched.
		ClearSkillSlot();
		ClearEquipSlot();
	}

	//清理当前编队的所有技能
	public void ClearSkillSlot ()
	{
		// After RemoveAt the next element moves into index i, so i is stepped back to check it.
		// Example: entries with pages [0,0,1] and currentPage 0 leave [1].
		for (int i = 0; i < slotList.Count; i++) {
			if (slotList[i].current == currentPage)
			{
				slotList.RemoveAt(i);
				i--;
			}
		}
	}

	// 清理当前编队的所有装备
	public void ClearEquipSlot()
	{
		for (int i = 0; i < equipList.Count; i++) {
			if (equipList[i].current == currentPage)
			{
				equipList.RemoveAt(i);
				i--;
			}
		}
	}

	/// <summary>
	/// Returns every current-page entry at this position, so duplicates at one position all appear;
	/// the list is empty when there are none.
	/// </summary>
	public List<DefEquip.EquipData> GetCurPageEquipSlotSlit(int index)
	{
		List<DefEquip.EquipData> tmpList = new List<DefEquip.EquipData>();
		for (int i = 0,j = equipList.Count; i < j; i++) {
			if (equipList[i].current == currentPage)
			{
				if (equipList[i].bagIndex == index)
				{
					tmpList.Add(equipList[i]);
				}
			}
		}
		return tmpList;
	}

	//根据道具栏下标和当前页获取装备槽数据
	public DefEquip.EquipData GetEquipDataByIndex (int index)
	{
		// Returns the first match; the default value when the current page has nothing at this
		// position.
		for (int i = 0,j = equipList.Count; i < j; i++) {
			if (equipList[i].current == currentPage)
			{
				if (equipList[i].bagIndex == index)
				{
					return equipList[i];
				}
			}
		}
		return default(DefEquip.EquipData);
	}

	//根据模拟初始化场景，可能需要同时指定编队和道具栏
	public DefEquip.EquipData GetEquipSlot (int pageIndex, int slotIndex)
	{
		// Uses the given page instead of currentPage, so it can read pages that are not active.
		for (int i = 0,j = equipList.Count; i < j; i++) {
			if (equipList[i].current == pageIndex)
			{
				if (equipList[i].bagIndex == slotIndex)
				{
					return equipList[i];
				}
			}
		}
		return default(DefEquip.EquipData);
	}

	//获取当前主编队的技能列表
	public List<DefCharacter.SkillSlot> GetCurPageSkillSlotList ()
	{
		// Returns the current page's slots in list order, not sorted by slotIndex.
		List<DefCharacter.SkillSlot> tmpList = new List<DefCharacter.SkillSlot>();
		for (int i = 0,j = slotList.Count; i < j; i++) {
			if (slotList[i].current == currentPage)
			{
				tmpList.Add(slotList[i]);
			}
		}
		return tmpList;
	}

	//根据变量主编队页面和技能栏索引获取技能槽数据
	public DefCharacter.SkillSlot GetCurSkillSlotByIndex (int index)
	{
		for (int i = 0,j = slotList.Count; i < j; i++) {
			if (slotList[i].current == currentPage)
			{
				if (slotList[i].slotIndex == index)
				{
					return slotList[i];
				}
			}
		}
		// Default struct with skill id 0 is returned when there is no slot here.
		return default(DefCharacter.SkillSlot);
	}

	//根据模拟初始化场景，可能需要同时指定编队和技能栏
	public DefCharacter.SkillSlot GetSkillSlot (int pageIndex, int slotIndex)
	{
		for (int i = 0,j = slotList.Count; i < j; i++) {
			if (slotList[i].current == pageIndex)
			{
				if (slotList[i].slotIndex == slotIndex)
				{
					return slotList[i];
				}
			}
		}
		return default(DefCharacter.SkillSlot);
	}

	//根据当前编队的栏位下标获取dataCahracter中技能槽列表的的下标
	public int GetCurSkillSlotIndex (int index)
	{
		// Returns the position in slotList, not the slot index, for writing back into the list; -1
		// if the current page has no such slot.
		for (int i = 0,j = slotList.Count; i < j; i++) {
			if (slotList[i].current == currentPage)
			{
				if (slotList[i].slotIndex == index)
				{
					return i;
				}
			}
		}
		return -1;
	}

	//修改当前编队的技能组
	public void AlterSkillGroup (int skillId, int slotIndex)
	{
		DefSkill.SkillData skillData = Main.data.skillData.GetSkillData(skillId);
		DefCharacter.SkillSlot curSlot = GetCurSkillSlotByIndex(slotIndex);
		// An entry that already exists for this slot on the current page is replaced in
		// place; otherwise a new unlocked entry for the current page is appended.
		int index = GetCurSkillSlotIndex(slotIndex);
		// Overwrites the existing current-page entry in place, keeping its lock state and unlock
		// level.
		if (index != -1)
		{
			curSlot.skill = skillData;
			slotList[index] = curSlot;
		}
		else
		{
			// A new entry gets the default lock state and unlock level.
			DefCharacter.SkillSlot slot = new DefCharacter.SkillSlot();
			slot.current = currentPage;
			slot.skill = skillData;
			slot.slotIndex = (sbyte)slotIndex;
			slotList.Add(slot);
		}
	}	

	public void SetIconList (int[] iconList)
	{
		this.iconList = iconList;
	}
	
	/// <summary>
	/// Skills are appended without clearing skillList, so calling this twice lists each skill
	/// twice; only skillID is filled.
	/// </summary>
	public void SaveSkillList (ProtocolClient.SC_ListSkills _data)
	{
		if (_data != null)
		{
			if (_data.skill != null)
			{
				for (int i = 0; i < _data.skill.Length; i++) {
					DefSkill.SkillData skill = new DefSkill.SkillData();
					skill.skillID = _data.skill[i].skillId;
					skillList.Add(skill);
				}
			}
		}
	}
	
	//储存User数据，需要分类复制，离开时直接存储即可
	public void SaveSkillSlot (ProtocolClient.SC_MySkillSlotList _data)
	{
		slotList.Clear();
	}
	
	//判断某个道具是否已经装备
	public bool IsEquip (int _type, string _pID, int _ID)
	{
		 // Matches type, pID and ID together across all pages, not only the current one.
		 for (int i = 0; i < equipList.Count; i++) {
			if (equipList[i].type == _type)
			{
				if (equipList[i].pID == _pID)
				{
					if (equipList[i].ID == _ID)
					{
						return true;
					}
				}
			} 
		}
		return false;
	}
	
	//获取可以使用的空位
	public int GetEnptySkillSlotIndex ()
	{
		// Scans all pages in list order and returns the slotIndex of the first unlocked slot whose
		// skill id is 0, or -1 when there is none.
		if (slotList != null)
		{
			for (int i = 0; i < slotList.Count; i++) {
				if (!slotList[i].isLocked)
				{
					DefCharacter.SkillSlot tmp = slotList[i];
					if (tmp.skill.skillID == 0)
					{
						return slotList[i].slotIndex;
					}
				} 
			}
		}
		return -1;
	}

	//获取对应的编队下标
	public int GetSkillSlotIndex (int _skillID)
	{
		// Returns the slotIndex of the first slot on any page holding this skill, or 10 when no
		// slot holds it.
		if (slotList != null)
		{
			for (int i = 0; i < slotList.Count; i++) {
				DefCharacter.SkillSlot tmp = slotList[i];
				if (tmp.skill.skillID == _skillID)
				{
					return slotList[i].slotIndex;
				} 
			}
		}
		return 10;
	}
	
	public List<int> GetSkillIDInSlot ()
	{
		// Covers all pages, so a skill placed on two pages appears twice.
		List<int> retValue = new List<int>();
		for (int i = 0; i < slotList.Count; i++) {
			DefCharacter.SkillSlot temp = slotList[i];
			if (temp.skill.skillID != 0) {
				retValue.Add(slotList[i].skill.skillID);
			}
		}
		return retValue;
	}
	public List<DefEquip.EquipSuitBuffData> GetEquipBuffList ()
	{
		// Each non-empty current-page item is looked up in config at level 1, and every buff id it
		// lists becomes one record with buffTarget 1.
		List<DefEquip.EquipSuitBuffData> retValue = new List<DefEquip.EquipSuitBuffData>();
		if (equipList != null)
		{
			for (int i = 0; i < equipList.Count; i++) {
				if (equipList[i].current == currentPage)
				{
					if (equipList[i].ID != 0)
					{
						DefEquip.EquipData equipData = Main.config.equip.GetEquipData(equipList[i].ID, 1);
						if (equipData.buffIDList != null && equipData.buffIDList.Count != 0)
						{
							for (int j = 0; j < equipData.buffIDList.Count; j++) {
								DefEquip.EquipSuitBuffData equit = new DefEquip.EquipSuitBuffData();
								equit.ID = equipData.ID;
								equit.buffID = equipData.buffIDList[j];
								equit.buffTarget = 1;
								retValue.Add(equit);
							}
						}
					}
				}
			}
		}
		return retValue;
	}
	
	/// <summary>
	/// Counts pieces per suit over the equipment of the current page; for example three pieces of
	/// one suit yield only the three-piece buff, not the two-piece one as well.
	/// </summary>
	public List<DefEquip.EquipSuitBuffData> GetSuitBuffList ()
	{
		List<DefEquip.EquipSuitBuffData> retValue = new List<DefEquip.EquipSuitBuffData>();
		// Maps suit id to a SuitCount. SuitCount is a struct, so after each increment the copy
		// must be written back into the table.
		Hashtable suitTable = new Hashtable();
		DefEquip.EquipData equipData;
		if (equipList != null)
		{
			for (int i = 0; i < equipList.Count; i++) {
				// The config lookup happens for every entry, but only current-page items with a
				// nonzero suit are counted.
				equipData = Main.config.equip.GetEquipData(equipList[i].ID, 1);
				if (equipList[i].current == currentPage && equipData.suit != 0)
				{
					if (!suitTable.ContainsKey(equipData.suit))
					{
						SuitCount suit = new SuitCount();
						suit.suitID = equipData.suit;
						suit.count = 1;
						suitTable[equipData.suit] = suit;
					}
					else
					{
						SuitCount suit = (SuitCount)suitTable[equipData.suit];
						suit.count ++;
						suitTable[equipData.suit] = suit;
					}
				}
			}
		}
		// Counts other than 2, 3 or 4 add nothing; a single piece or five pieces of one suit give
		// no suit buff.
		foreach (SuitCount item in suitTable.Values) {
			DefEquip.EquipSuitData suitData = Main.config.equip.GetSuitData(item.suitID);
			// A suit whose config lookup returns ID 0 is skipped.
			if (suitData.ID != 0)
			{
				if (item.count == 2)
				{
					DefEquip.EquipSuitBuffData equit = new DefEquip.EquipSuitBuffData();
					equit.ID = suitData.ID;
					equit.count = 2;
					equit.buffID = suitData.buffID2;
					equit.buffTarget = suitData.buffTarget2;
					retValue.Add(equit);
				}
				else if (item.count == 3)
				{
					DefEquip.EquipSuitBuffData equit = new DefEquip.EquipSuitBuffData();
					equit.ID = suitData.ID;
					equit.count = 3;
					equit.buffID = suitData.buffID3;
					equit.buffTarget = suitData.buffTarget3;
					retValue.Add(equit);
				}
				else if (item.count == 4)
				{
					DefEquip.EquipSuitBuffData equit = new DefEquip.EquipSuitBuffData();
					equit.ID = suitData.ID;
					equit.count = 4;
					equit.buffID = suitData.buffID4;
					equit.buffTarget = suitData.buffTarget4;
					retValue.Add(equit);
				}
			}
		}
		return retValue;
	}

	public int GetSuitCount (int _suitID)
	{
		// Counts matching pieces on every page, not just the current one. Example: one piece on
		// page 0 and one on page 1 give 2.
		int retValue = 0;
		if (equipList != null)
		{
			for (int i = 0; i < equipList.Count; i++) {
				DefEquip.EquipData equipData = Main.config.equip.GetEquipData(equipList[i].ID, 1);
				if (equipData.suit != 0)
				{
					if (equipData.suit == _suitID)
					{
						retValue ++;
					}
				}
			}	
		}
		return retValue;
	}

	/// <summary>
	/// Table value used by GetSuitBuffList for counting pieces per suit.
	/// </summary>
	private struct SuitCount {
		public int suitID;
		public int count;
		public int buffID;
	}
	
	/// <summary>
	/// Owned skills are checked first, then owned equipment.
	/// </summary>
	public bool IsHaveObj (int objId)
	{
		if (Main.data.skillData.IsHaveSkill(objId))
		{
			return true;
		}
		if (Main.data.equipData.IsHaveEquip(objId))
		{
			return true;
		}
		return false;
	}

	//储存VIP信息，用于显示
	public void SaveVipInfo(VipInfo _data)
	{
		 vipReamainday = _data.vipReamainday;	//vip剩余时间以天为单位
		 playerPvpCount = _data.playerPvpCount;	//当天玩家已使用PVP次数
		 playerPveCount = _data.playerPveCount;	//当天玩家已使用PVE体力次数
		 viplevel = _data.viplevel;
		 totalcharge = _data.totalcharge;	//总充值额度
		 totallimit = _data.totallimit;		//vip等级提升至下一级vip所需要充值额度	
		 viptype = _data.viptype;		//0为vip，1为틱틱会员	
		 vipprice = _data.vipprice;	//vip激活金砖价格	
		 keepdays = _data.keepdays;	//续期所需天数	
		 returngold = _data.returngold;	//vip激活金砖价格的90%，用于显示	
		 powerlimitadd = _data.powerlimitadd;	//增加体力上限	
		 powertimecut = _data.powertimecut;	//叶子生长时间百分比	
		 freeboxcount = _data.freeboxcount;	//免费宝箱（金色）	
		 freeboxcd = _data.freeboxcd;	//金色宝箱冷却时间（秒）	
		 missionboxcount = _data.missionboxcount;	//宝箱（金色）任务	
		 missionboxcd = _data.missionboxcd;	//宝箱（金色）任务冷却时间（秒）	
		 pverelivecount = _data.pverelivecount;	//pve复活次数
		 pvpunpunishcount = _data.pvpunpunishcount;	//pvp免输卡次数
     if (Main.scene.loading != null)
     {
       Main.scene.loading.CountCmd();
     }
	}
	
	/// <summary>
	/// 储值界面
	/// </summary>
	public void SetChargeRewardInfo (int totalCount, int[] getRewardList)
	{
		Debug.Log("总充值数量："+totalCount);
		// Replaces any previous record, so totals added by ChargeGold before this call are lost.
		chargeRewardInfo = new DefCharacter.ChargeRewardInfo();
		chargeRewardInfo.totalCharge = totalCount;
		chargeRewardInfo.getRewardList = getRewardList;
	}

	//充值赠送计算
	public void ChargeGold (int chargeGoldCount)
	{
		// Each charge raises both the regular and the time-limited totals by the same amount.
		chargeRewardInfo.totalCharge += chargeGoldCount;
		chargeRewardLimitInfo.totalCharge += chargeGoldCount;
		Debug.Log(string.Format("总充值数{0}，当前充值{1}", chargeRewardInfo.totalCharge, chargeGoldCount));
	}

	/// <summary>
	/// Returns the claimed ids that also appear in the config reward list, in config order; claimed
	/// ids not in config are dropped.
	/// </summary>
	public int[] GetAlreadyRewardInfo ()
	{
		List<int> rewardInfo = new List<int>();
		List<int> chargeList = new List<int>(chargeRewardInfo.getRewardList);
		List<DefShop.ShopChargeRewardData> dataList = Main.config.shop.GetChargeRewardList();
		for (int i = 0, j = dataList.Count; i < j; i++) {
			if (chargeList.Contains(dataList[i].itemId))
			{
				rewardInfo.Add(dataList[i].itemId);
			}
		}
		return rewardInfo.ToArray();
	}

	public DefCharacter.ChargeRewardInfo GetRewardInfo ()
	{
		return chargeRewardInfo;
	}

	//存储已领取的档位id
	public void SetAlreadyRewardInfo (int rewardId, bool isLimit)
	{
		// Builds a new array with the id appended; no check stops an id from being recorded twice.
		List<int> alreadList = new List<int>();
		if (isLimit)
		{
			alreadList.AddRange(chargeRewardLimitInfo.getRewardList);
			alreadList.Add(rewardId);
			chargeRewardLimitInfo.getRewardList = alreadList.ToArray();
		}
		else
		{	
			alreadList.AddRange(chargeRewardInfo.getRewardList);
			alreadList.Add(rewardId);
			chargeRewardInfo.getRewardList = alreadList.ToArray();
		}
	}

	/// <summary>
	/// 获取可领取的档位id
	/// 状态:
	/// 1)已到达可领取下一档位,但是没有领取，返回物品智Id和1
	/// 2)下一档还没可领取，返回物品只Id，还差充值数和2
	/// 3)已全部领取
	/// </summary>
	/// <returns>The ready get item identifier.</returns>
	public int GetReadyGetItemId (ref int status, ref int goldCount)
	{
		// Regular tiers are checked first, in config order, and the first unclaimed tier decides
		// the result. Example: total 80 and next unclaimed need 100 gives status 2 and goldCount
		// 20; total 120 gives status 1. goldCount changes only when status is 2.
		List<DefShop.ShopChargeRewardData> chargeProfitList = Main.config.shop.GetChargeRewardList();
		List<int> alreadyChargeList = new List<int>(GetAlreadyRewardInfo());
		for (int i = 0, j = chargeProfitList.Count; i < j; i++) {
			// Claimed state is matched on itemId, while the value returned is getObjId.
			if (!alreadyChargeList.Contains(chargeProfitList[i].itemId))
			{
				//当领取|领取了当前档位，进行下一档的获取
				if (chargeRewardInfo.totalCharge >= chargeProfitList[i].needNum)
				{
					status = 1;
					return chargeProfitList[i].getObjId;
				}
				else
				{
					status = 2;
					goldCount = chargeProfitList[i].needNum - chargeRewardInfo.totalCharge; 
					return chargeProfitList[i].getObjId;
				}			
			}
		}

		//限时储值部分
		alreadyChargeList = new List<int>(GetAlreadyRewardLimit());
		// Reached only when every regular tier is claimed; limited tiers follow the same rules,
		// matched on key and returning itemId.
		for (int i = 0, j = chargeRewardLimitInfo.rewardList.Length; i < j; i++) {
			if (!alreadyChargeList.Contains(chargeRewardLimitInfo.rewardList[i].key))
			{
				if (chargeRewardLimitInfo.totalCharge >= chargeRewardLimitInfo.rewardList[i].needNum)
				{
					status = 1;
					return chargeRewardLimitInfo.rewardList[i].itemId;
				}
				else
				{
					status = 2;
					goldCount = chargeRewardLimitInfo.rewardList[i].needNum - chargeRewardLimitInfo.totalCharge; 
					return chargeRewardLimitInfo.rewardList[i].itemId;
				}
			}
		}
		// Every tier in both lists is claimed.
		status = -1;
		return -1;
	}

	public int GetTotalChargeCount (bool isLimit)
	{
		if(isLimit)
		{
			return chargeRewardLimitInfo.totalCharge;
		}
		return chargeRewardInfo.totalCharge;	
	}

	////////////////////////////////////
	//限时储值部分
	////////////////////////////////////
	public void SetChargeRewardLimitInfo (ProtocolClient.SC_ChargeRewardTimeLimit data)
	{
		chargeRewardLimitInfo = new DefCharacter.ChargeRewardLimitInfo();
		// Server timestamps are converted to DateTime by passing them through their string form.
		chargeRewardLimitInfo.beginTime = SystemTools.GetDateTimeByTimestamp(data.beginTime.ToString());
		chargeRewardLimitInfo.endTime = SystemTools.GetDateTimeByTimestamp(data.endTime.ToString());
		chargeRewardLimitInfo.rewardList = data.itemlist;
		chargeRewardLimitInfo.getRewardList = data.rewardList;
		chargeRewardLimitInfo.totalCharge = data.totalChargeTimeLimit;
	}
	
	public VALBEZA.ChargeReward[] GetChargeRewardLimit ()
	{
		return chargeRewardLimitInfo.rewardList;
	}
	
	public int[] GetAlreadyRewardLimit ()
	{
		List<int> rewardInfo = new List<int>();
		// Works like GetAlreadyRewardInfo, but matches the limited reward list on key.
		List<int> chargeList = new List<int>(chargeRewardLimitInfo.getRewardList);
		VALBEZA.ChargeReward[] dataList = chargeRewardLimitInfo.rewardList;
		for (int i = 0, j = dataList.Length; i < j; i++) {
			if (chargeList.Contains(dataList[i].key))
			{
				rewardInfo.Add(dataList[i].key);
			}
		}
		return rewardInfo.ToArray();
	}

	//是否有充值数据，当前设计规则为起始时间为空
	public bool IsChargeRewardLimitHaveData ()
	{
		// The begin time is converted back to a timestamp; 0 counts as no limited event data.
		return SystemTools.GetTimeStamp(chargeRewardLimitInfo.beginTime) != 0;
	}

	public System.DateTime GetLimitEndTime ()
	{
		return chargeRewardLimitInfo.endTime;
	}
	
}
