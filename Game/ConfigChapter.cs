/*
 * Loads chapter, battle, monster, spawn-position and path tables from XML documents into lists and
 * dictionaries, then answers lookups by ID. Each loader is public, so SetConfig can reach it by
 * name through reflection, with the document passed as the only argument. The chapter, battle and
 * monster loaders clear their list and rebuild it. The position, path and birth loaders instead
 * add one keyed entry per document, so several files build up side by side. Battle and monster
 * loads resolve text indices through Main.config.language, which must already be loaded, and
 * lookups scan the lists in order and return the first match.
 */
using System.Xml;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

using UnityEngine;

///  配置表系统
public class ConfigChapter
{
	/// <summary>
	/// Rebuilt from scratch by SetChapterData; GetAllChapterCount depends on the order of its
	/// entries.
	/// </summary>
	private List<DefChapter.ChapterData> chapterDataList = 
		new List<DefChapter.ChapterData> ();
	/// <summary>
	/// Filled by SetBattleData in document order; every battle lookup walks this list and stops at
	/// the first match, so a repeated ID hides the later entries.
	/// </summary>
	private List<DefChapter.BattleData> battleDataList = 
		new List<DefChapter.BattleData> ();
	private List<DefMonster.MonsterData> monsterDataList = 
		new List<DefMonster.MonsterData> ();
	/// <summary>
	/// Keyed by the name attribute of the document's Info element; loading a document with the same
	/// name again replaces its entry.
	/// </summary>
	private Dictionary<string,List<DefChapter.BattlePathData>> pathDataList = 
		new Dictionary<string,List<DefChapter.BattlePathData>>();
	/// <summary>
	/// Shares its keys with pathDataList, since both are written from the same document under the
	/// same name.
	/// </summary>
	private Dictionary<string,List<DefChapter.BattleBirthData>> birthDataList = 
		new Dictionary<string,List<DefChapter.BattleBirthData>>();
	/// <summary>
	/// Keyed by the id attribute of the position document's id element, and not cleared between
	/// loads.
	/// </summary>
	private Dictionary<int, List<DefChapter.BattlePosData>> battlePosDataList = 
		new Dictionary<int,List<DefChapter.BattlePosData>> ();
	private List<DefChapter.BattlePlayData> playDataList = 
		new List<DefChapter.BattlePlayData> ();

	/// 构造函数	
	public ConfigChapter ()
	{
		// 初始化
		Init ();
	}
	
	/// 初始化
	private void Init ()
	{
		
	}

	/// 销毁
	public void Destroy ()
	{
		
	}

	/// 配置设置函数
	/// <param name="_fun">_fun.</param>
	/// <param name="_data">_data.</param>
	public void SetConfig (string _fun, object[] _data)
	{
		// GetMethod finds a public method by its exact name and ignores an unknown name silently;
		// an overloaded name such as GetBattleDataList makes GetMethod throw
		// AmbiguousMatchException.
		MethodInfo method = GetType ().GetMethod (_fun);
		if (method != null) {
			// _data is the argument array, so for the loaders it must hold exactly one
			// XmlDocument, or null.
			method.Invoke (this, _data);
		}
	}

	/// 设置章节数据
	public void SetChapterData (XmlDocument _xmlDoc)
	{
		// Cleared before the null check, so passing null leaves the chapter table empty.
		chapterDataList.Clear();
		if(_xmlDoc == null) {
			return ;
		}
		// Every item element becomes one chapter; a missing or non-numeric attribute makes
		// int.Parse throw and stops the load with the list only partly filled.
		XmlNodeList items = _xmlDoc.GetElementsByTagName ("item");	
		foreach(XmlElement item in items) {
			DefChapter.ChapterData ChapterData=new DefChapter.ChapterData();
			ChapterData.chapterID = int.Parse(item.GetAttribute("ID"));
			// The index attribute feeds sceneID.
			ChapterData.sceneID = int.Parse(item.GetAttribute("index"));
			ChapterData.name = item.GetAttribute("name");
			ChapterData.level = int.Parse(item.GetAttribute("level"));
			ChapterData.resID = int.Parse(item.GetAttribute("resID"));
			chapterDataList.Add(ChapterData);
		}
	}

	/// 设置战斗数据
	public void SetBattleData (XmlDocument _xmlDoc)
	{
		// As with chapters, null input leaves the battle list empty.
		battleDataList.Clear();
		if(_xmlDoc == null) {
			return ;
		}
		// The language table is fetched once per load; the name, description, story and plot
		// fields hold the text it returns, not the indices.
		ConfigLanguage _Language=Main.config.language;
		int index = 0;
		string _attribute=string.Empty;
		XmlNodeList items = _xmlDoc.GetElementsByTagName ("item");	
		foreach(XmlElement item in items) {
		
			_attribute=string.Empty;
			List<string> _attributeList = new List<string>();
			// 战斗数据
			DefChapter.BattleData battleData=new DefChapter.BattleData();
			battleData.chapterID = int.Parse(item.GetAttribute("chapterID"));
			battleData.ID = int.Parse(item.GetAttribute("ID"));
			index  = int.Parse(item.GetAttribute("name"));
			battleData.name = _Language.GetInfoByIndex(index);
			index = int.Parse(item.GetAttribute("addInfo"));
			battleData.playModelDes = _Language.GetInfoByIndex(index);
			index = int.Parse(item.GetAttribute("playTips"));
			// A playTips index of 0 skips the lookup and stores the literal string "0".
			battleData.playTips = index==0?index.ToString():_Language.GetInfoByIndex(index);
			battleData.winDes = item.GetAttribute("winDes");
			index = int.Parse(item.GetAttribute("storyDes"));
			battleData.storyDes = _Language.GetInfoByIndex(index);
			battleData.tipDes = item.GetAttribute("tipDes");
			battleData.type = int.Parse(item.GetAttribute("type"));
			battleData.fightCount = int.Parse(item.GetAttribute("fightCount"));
			battleData.power = int.Parse(item.GetAttribute("power"));
			battleData.losePower = int.Parse(item.GetAttribute("losePower"));
			battleData.iconID = item.GetAttribute("iconID");
			battleData.standRes = item.GetAttribute("standRes");
			battleData.model = int.Parse(item.GetAttribute("model"));
			battleData.star1 = int.Parse(item.GetAttribute("star1"));
			battleData.star2 = int.Parse(item.GetAttribute("star2"));
			battleData.star3 = int.Parse(item.GetAttribute("star3"));
			battleData.pre = int.Parse(item.GetAttribute("pre"));
			battleData.next = int.Parse(item.GetAttribute("next"));
			battleData.bossID = int.Parse(item.GetAttribute("bossID"));
			battleData.prizeID = int.Parse(item.GetAttribute("prizeID"));
			battleData.gemStart = int.Parse(item.GetAttribute("gemStart"));
			battleData.path = item.GetAttribute("path");
			battleData.isHide = int.Parse(item.GetAttribute("ifHide"));
			battleData.bg1 = item.GetAttribute("bg1");
			battleData.bg2 = item.GetAttribute("bg2");
			battleData.music = item.GetAttribute("music");
			battleData.showTurn = int.Parse(item.GetAttribute("showTurn"));
			battleData.index = int.Parse(item.GetAttribute("index"));

			// 玩家模式类型
			battleData.playModelTypeList = new List<int>();
			_attribute=item.GetAttribute("playerModel");
			// A value of "0" means no player models, and the empty list made just above stays;
			// otherwise CutStringToInt splits the comma-separated IDs.
			if(_attribute!="0")
			{
				battleData.playModelTypeList = Main.monoTool.CutStringToInt(_attribute,',');
			}

			// 玩家模式ID
			battleData.playModelIDList=new List<int>();
			_attribute=item.GetAttribute("playerModelID");
			if(_attribute!="0")
			{
				battleData.playModelIDList = Main.monoTool.CutStringToInt(_attribute,',');
			}

			// 玩家出生地
			_attribute=item.GetAttribute("pos");
			
			// 最大星星奖励
			battleData.maxStarReward = int.Parse(item.GetAttribute("xxxx"));
			
			// 对象出生地x、y
			if(_attribute!="0")
			{
				// Example: pos "3-4" gives x = 3 and y = 4; a value of "0", or fewer than two
				// parts, leaves x and y at their defaults.
				_attributeList = Main.monoTool.CutString(_attribute,'-');
				if(_attributeList!=null && _attributeList.Count>=2)
				{
					battleData.x = int.Parse(_attributeList[0]);
					battleData.y = int.Parse(_attributeList[1]);
				}
			}
			
			// 胜利条件
			_attribute=item.GetAttribute("winValue");
			// The six '-' parts map in order to round, time, red, yellow, blue and green; for
			// example, "10-0-5-0-0-0" sets winRound.value to 10 and winRed.value to 5. A value of
			// "0", or fewer than six parts, leaves all six untouched.
			if(_attribute!="0")
			{
				_attributeList = Main.monoTool.CutString(_attribute,'-');
				if(_attributeList!=null && _attributeList.Count>=6)
				{
					battleData.winRound.value = int.Parse(_attributeList[0]);
					battleData.winTime.value = int.Parse(_attributeList[1]);
					battleData.winRed.value = int.Parse(_attributeList[2]);
					battleData.winYellow.value = int.Parse(_attributeList[3]);
					battleData.winBlue.value = int.Parse(_attributeList[4]);
					battleData.winGreen.value = int.Parse(_attributeList[5]);
				}
			}

			// 胜利条件类型
			_attribute=item.GetAttribute("winType");
			// Uses the same six-slot order as winValue and fills the type half of each condition.
			if(_attribute!="0")
			{
				_attributeList = Main.monoTool.CutString(_attribute,'-');
				if(_attributeList!=null && _attributeList.Count>=6)
				{
					battleData.winRound.type = int.Parse(_attributeList[0]);
					battleData.winTime.type = int.Parse(_attributeList[1]);
					battleData.winRed.type = int.Parse(_attributeList[2]);
					battleData.winYellow.type = int.Parse(_attributeList[3]);
					battleData.winBlue.type = int.Parse(_attributeList[4]);
					battleData.winGreen.type = int.Parse(_attributeList[5]);
				}
			}
			
			// 失败条件
			_attribute=item.GetAttribute("loseValue");
			// Lose conditions follow the same six-slot layout as the win conditions.
			if(_attribute!="0")
			{
				_attributeList = Main.monoTool.CutString(_attribute,'-');
				if(_attributeList!=null && _attributeList.Count>=6)
				{
					battleData.loseRound.value = int.Parse(_attributeList[0]);
					battleData.loseTime.value = int.Parse(_attributeList[1]);
					battleData.loseRed.value = int.Parse(_attributeList[2]);
					battleData.loseYellow.value = int.Parse(_attributeList[3]);
					battleData.loseBlue.value = int.Parse(_attributeList[4]);
					battleData.loseGreen.value = int.Parse(_attributeList[5]);
				}
			}
			
			// 失败条件类型
			_attribute=item.GetAttribute("loseType");
			// loseType fills the type of each lose condition in the same order.
			if(_attribute!="0")
			{
				_attributeList = Main.monoTool.CutString(_attribute,'-');
				if(_attributeList!=null && _attributeList.Count>=6)
				{
					battleData.loseRound.type = int.Parse(_attributeList[0]);
					battleData.loseTime.type = int.Parse(_attributeList[1]);
					battleData.loseRed.type = int.Parse(_attributeList[2]);
					battleData.loseYellow.type = int.Parse(_attributeList[3]);
					battleData.loseBlue.type = int.Parse(_attributeList[4]);
					battleData.loseGreen.type = int.Parse(_attributeList[5]);
				}
			}

			// addInfo is resolved a second time here; playModelDes above already holds the same
			// lookup.
			_attribute=item.GetAttribute("addInfo");
			battleData.addInfo = _Language.GetInfoByIndex(int.Parse(_attribute));
			// 配置的战斗数据
			battleData.configData = item.GetAttribute("configData");
			// 剧情对白
			_attribute=item.GetAttribute("plotData");
			battleData.plotData = _Language.GetInfoByIndex(int.Parse(_attribute));

			_attribute=item.GetAttribute("roundPlotData");
			battleData.roundPlotData = _Language.GetInfoByIndex(int.Parse(_attribute));
			
			_attribute=item.GetAttribute("gemPlotData");
			battleData.gemPlot = _Language.GetInfoByIndex(int.Parse(_attribute));

			// The demo file and description are read only for type 2 battles, so other types may
			// omit those attributes.
			if(battleData.type==2) {
				// 试玩文件
				battleData.demoData = item.GetAttribute("demoData");
				
				// 试玩介绍
				index = int.Parse(item.GetAttribute("demoDes"));
				battleData.demoDes = _Language.GetInfoByIndex(index);
			}

			// The battle is added only after all parsing succeeds, so an exception partway through
			// an item never stores a half-built battle.
			battleDataList.Add(battleData);
		}
	}
	
	/// 设置怪物数据
	/// <param name="_xmlDoc">_xml document.</param>
	public void SetMonsterData (XmlDocument _xmlDoc)
	{
		// Null input leaves the monster table empty.
		monsterDataList.Clear();
		if(_xmlDoc == null) {
			return ;
		}
		ConfigLanguage _Language=Main.config.language;
		int index = 0;
		XmlNodeList items = _xmlDoc.GetElementsByTagName ("item");	
		foreach(XmlElement item in items) {
			DefMonster.MonsterData monsterData=new DefMonster.MonsterData();
			monsterData.ID = int.Parse(item.GetAttribute("id"));
			monsterData.battleID = int.Parse(item.GetAttribute("battle"));
			// sbyte.Parse throws OverflowException for type values outside -128 to 127.
			monsterData.type = sbyte.Parse(item.GetAttribute("type"));
			index = int.Parse(item.GetAttribute("des"));
			monsterData.des = _Language.GetInfoByIndex(index);
			monsterData.fight = int.Parse(item.GetAttribute("fight"));
			monsterData.atk = int.Parse(item.GetAttribute("atk"));
			monsterData.hp = int.Parse(item.GetAttribute("hp"));
			monsterData.doubleHit = int.Parse(item.GetAttribute("doubleHit"));
			monsterData.morale = int.Parse(item.GetAttribute("morale"));
			// Skill attributes are numbered skill0 to skill3 while equipment uses equip1 to
			// equip4; each set fills slots 0 to 3.
			monsterData.skillArray = new int [4];
			monsterData.skillArray[0] = int.Parse(item.GetAttribute("skill0"));
			monsterData.skillArray[1] = int.Parse(item.GetAttribute("skill1"));
			monsterData.skillArray[2] = int.Parse(item.GetAttribute("skill2"));
			monsterData.skillArray[3] = int.Parse(item.GetAttribute("skill3"));
			monsterData.equipArray = new int [4];
			monsterData.equipArray[0] = int.Parse(item.GetAttribute("equip1"));
			monsterData.equipArray[1] = int.Parse(item.GetAttribute("equip2"));
			monsterData.equipArray[2] = int.Parse(item.GetAttribute("equip3"));
			monsterData.equipArray[3] = int.Parse(item.GetAttribute("equip4"));
			index = int.Parse(item.GetAttribute("res"));
			// res goes through the language table like des does, while headRes is kept as raw
			// text.
			monsterData.res = _Language.GetInfoByIndex(index);
			monsterData.headRes = item.GetAttribute("headRes");
			monsterDataList.Add(monsterData);
		}
	}

	/// 设置初始化位置
	/// <param name="_xmlDoc">_xml document.</param>
	public void SetBattlePosData (XmlDocument _xmlDoc)
	{
		// Unlike the list loaders, nothing is cleared here, so earlier position sets stay.
		if(_xmlDoc == null) {
			return ;
		}
		int ID = 0;
		// Only the last id element counts; with none, ID stays 0 and the set is stored under key
		// 0.
		XmlNodeList IDs = _xmlDoc.GetElementsByTagName ("id");	
		foreach(XmlElement id in IDs) {
			ID = int.Parse(id.GetAttribute("id"));
		}
		List<DefChapter.BattlePosData> _onePositionDataList = new List<DefChapter.BattlePosData>();
		XmlNodeList items = _xmlDoc.GetElementsByTagName ("item");	
		foreach(XmlElement item in items) {
			DefChapter.BattlePosData _BornData=new DefChapter.BattlePosData();
			// Parsed with the invariant culture so "1.5" reads the same under any device locale,
			// unlike the int.Parse calls, which use the current culture.
			_BornData.x = float.Parse(item.GetAttribute("x"), CultureInfo.InvariantCulture);
			_BornData.y = float.Parse(item.GetAttribute("y"), CultureInfo.InvariantCulture);
			_onePositionDataList.Add(_BornData);
		}
		// Indexer assignment replaces an existing set with the same ID instead of throwing.
		battlePosDataList[ID] = _onePositionDataList;
	}

	/// 设置移动范围数据
	/// <param name="_xmlDoc">_xml document.</param>
	public void SetBattlePathData (XmlDocument _xmlDoc)
	{
		if(_xmlDoc == null) {
			return ;
		}
		// Stays empty when there is no Info element, and the paths are then stored under the empty
		// name.
		string _name = string.Empty;
		XmlNodeList ids = _xmlDoc.GetElementsByTagName ("Info");	
		foreach(XmlElement item in ids) {
			_name = item.GetAttribute("name");
		}
		List<DefChapter.BattlePathData> _battlePathDateList = 
			new List<DefChapter.BattlePathData>();
		// Tag names are case-sensitive: paths come from Item and born borders from BornBorderItem,
		// not from the lowercase item the other loaders use.
		XmlNodeList items = _xmlDoc.GetElementsByTagName ("Item");	
		foreach(XmlElement item in items) {
			DefChapter.BattlePathData battlePathData=new DefChapter.BattlePathData();
			battlePathData.x = int.Parse(item.GetAttribute("PosX"));
			battlePathData.y = int.Parse(item.GetAttribute("PosY"));
			battlePathData.targetX = int.Parse(item.GetAttribute("TargetPosX"));
			battlePathData.targetY = int.Parse(item.GetAttribute("TargetPosY"));
			battlePathData.direction = int.Parse(item.GetAttribute("Direction"));
			battlePathData.picName = item.GetAttribute("BgName");
			battlePathData.priorityList = new List<int>();
			// The empty list assigned just before is replaced by whatever CutStringToInt returns
			// for the comma-separated Priority.
			battlePathData.priorityList = Main.monoTool.CutStringToInt(item.GetAttribute("Priority"),',');
				
			_battlePathDateList.Add(battlePathData);
		}
		pathDataList[_name] = _battlePathDateList;
		
		List<DefChapter.BattleBirthData> _battleBirthDataList = 
			new List<DefChapter.BattleBirthData>();
		items = _xmlDoc.GetElementsByTagName ("BornBorderItem");	
		foreach(XmlElement item in items) {
			DefChapter.BattleBirthData _Data=new DefChapter.BattleBirthData();
			_Data.x = int.Parse(item.GetAttribute("TargetPosX"));
			_Data.y = int.Parse(item.GetAttribute("TargetPosY"));
			_Data.direction = int.Parse(item.GetAttribute("Direction"));
			_Data.priority = int.Parse(item.GetAttribute("Priority"));
			// bool.Parse accepts only "true" or "false" in any letter case; any other value throws
			// FormatException.
			_Data.isEnabled = bool.Parse(item.GetAttribute("IsEnable"));
			_battleBirthDataList.Add(_Data);
		}
		// The path and birth lists for one name are written together, so both getters reflect the
		// same document.
		birthDataList[_name] = _battleBirthDataList;
	}

	/// 获得战斗路径数据
	/// <returns>The battle path data.</returns>
	/// <param name="_name">_name.</param>
	public List<DefChapter.BattlePathData> GetBattlePathData(string _name)
	{
		// Returns the stored list itself, so a caller that edits it changes the cached data.
		if(pathDataList != null && pathDataList.ContainsKey(_name)==true) {
			return pathDataList[_name];
		}
		return null;
	}

	/// 返回出生点数据
	/// <returns>The battle birth data.</returns>
	/// <param name="_name">_name.</param>
	public List<DefChapter.BattleBirthData> GetBattleBirthData(string _name)
	{
		// Returns null when no document with that name was loaded.
		if(birthDataList != null && birthDataList.ContainsKey(_name)==true) {
			return birthDataList[_name];
		}
		return null;
	}

	/// 根据战斗的ID，查询前一场战斗
	public DefChapter.BattleData GetBattlePreData (int _battleID)
	{
		// A fresh record with ID 0 marks not found.
		DefChapter.BattleData battlePreData=new DefChapter.BattleData();
		battlePreData.ID = 0;
		if (battleDataList != null) {
			for(int i=0;i<battleDataList.Count;i++){
				// Matches the battle whose next points at _battleID; for example, if battle 101
				// has next = 102, GetBattlePreData(102) returns battle 101.
				if(battleDataList[i].next==_battleID){
					battlePreData = battleDataList[i];
					return battlePreData;
				}
			}
			
		}
		return battlePreData;
	}

	/// 根据战斗的ID，获得战斗对象数据
	/// <returns>The battle data.</returns>
	/// <param name="_battleID">_battle I.</param>
	public DefChapter.BattleData GetBattleData (int _battleID)
	{
		// Uses the same not-found value as GetBattlePreData: a fresh record with ID 0.
		DefChapter.BattleData battleData=new DefChapter.BattleData();
		battleData.ID = 0;
		if (battleDataList != null) {
			for(int i=0;i<battleDataList.Count;i++){
				if(battleDataList[i].ID==_battleID){
					battleData = battleDataList[i];
					return battleData;
				}
			}
			
		}
		return battleData;
	}

	/// 获得战斗在列表中的索引
	/// <returns>The battle index.</returns>
	/// <param name="battleId">Battle identifier.</param>
	public int GetBattleIndex (int battleId)
	{
		for (int i=0;i<battleDataList.Count;i++) {
			if(battleDataList[i].ID == battleId) {
				// Returns the battle's configured index attribute, not its list position; the
				// result is -1 when no battle has that ID.
				return battleDataList[i].index;
			}
		}
		return -1;
	}


	/// 根据章节的ID，获得章节数据
	/// <returns>The chapter data.</returns>
	/// <param name="_chapterID">_chapter I.</param>
	public DefChapter.ChapterData GetChapterData (int _chapterID)
	{
		// A default-constructed record comes back when no chapter ID matches.
		DefChapter.ChapterData chapterData=new DefChapter.ChapterData();
		if (battleDataList != null) {
			for(int i=0;i<chapterDataList.Count;i++){
				if(chapterDataList[i].chapterID == _chapterID){
					return chapterDataList[i];
				}
			}
			
		}
		return chapterData;
	}

	/// 通过战斗的ID获得章节数据
	/// <returns>The chapter data by battle I.</returns>
	/// <param name="_battleID">_battle I.</param>
	public DefChapter.ChapterData GetChapterDataByBattleID (int _battleID)
	{
		
		DefChapter.ChapterData chapterData=new DefChapter.ChapterData();
		if (battleDataList != null) {
			for(int i=0;i<chapterDataList.Count;i++){
				// For each chapter, scans the battles for _battleID and returns that chapter when
				// the battle's chapterID matches; for example, battle 205 with chapterID 2 returns
				// the chapter whose chapterID is 2. The cost grows with chapters times battles.
				for(int m=0;m<battleDataList.Count;m++){
					if(battleDataList[m].ID == _battleID){
						if(battleDataList[m].chapterID==chapterDataList[i].chapterID)
						{
							return chapterDataList[i];
						}
					}
				}
				
			}
			
		}
		return chapterData;
	}

	
	/// 获得章节数据列表
	/// <returns>The chapter data list.</returns>
	public List<DefChapter.ChapterData> GetChapterDataList ()
	{
		// Returns the live list, not a copy.
		return chapterDataList;
	}

	/// 获得战斗数据列表
	/// <returns>The battle data list.</returns>
	public List<DefChapter.BattleData> GetBattleDataList ()
	{
		return battleDataList;
	}

	/// 获得某章节的战斗列表
	public List<DefChapter.BattleData> GetBattleDataList(int _chapterID)
	{
		// Builds a new list in battle-list order, so callers can change it without touching the
		// table; an unknown chapter gives an empty list.
		List<DefChapter.BattleData> tempList = new List<DefChapter.BattleData> ();
		if (battleDataList != null) {
			for(int i=0;i<battleDataList.Count;i++){
				if(battleDataList[i].chapterID == _chapterID){
					tempList.Add(battleDataList[i]);
				}
			}
		}
		return tempList;
	}

	/// 获得怪物数据
	/// <returns>The monster data.</returns>
	/// <param name="_monsterID">_monster I.</param>
	public DefMonster.MonsterData GetMonsterData (int _monsterID)
	{
		
		// This default record is returned when no monster has _monsterID.
		DefMonster.MonsterData monsterData=new DefMonster.MonsterData();
		
		for(int i=0;i<monsterDataList.Count;i++){
			if(monsterDataList[i].ID == _monsterID){
				return monsterDataList[i];
			}
		}
		
		
		return monsterData;
	}

	/// 获得某一场战斗的出生位置
	public List<DefChapter.BattlePosData> GetBattlePosList(int _chapterID)
	{
		// The key is the id read by SetBattlePosData; the result is null when that set was never
		// loaded.
		if(battlePosDataList.ContainsKey(_chapterID)) {
			return battlePosDataList[_chapterID];
		}
		return null;
	}
	
	/// get chapter count
	/// <returns></returns>
	public int GetAllChapterCount()
	{
		// Counts changes of chapterID between neighbours rather than distinct IDs, so equal IDs
		// are expected to sit together; for example, IDs 1,1,2,3 give 3. It reads element 0 first,
		// so at least one chapter must be loaded.
		int chaptercount = 1;
		int temp = chapterDataList[0].chapterID;
		for (int i = 0;i < chapterDataList.Count; i++)
		{
			if(chapterDataList[i].chapterID != temp)
			{
				chaptercount ++;
				temp = chapterDataList[i].chapterID;
			}
		}

		return chaptercount;
	}
}
