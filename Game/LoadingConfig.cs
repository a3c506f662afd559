/*
 * Builds the list of config XML files to fetch, one LoadingRes per file. Every entry gets the same
 * web loading type, XML read type and address, and its file name defaults to the config function
 * name plus ".xml". GetLoadingList is empty until Init has run, and Init rebuilds the list from
 * scratch on each call. Several entries share one config type and are told apart by their config
 * function name.
 */
using System.Collections.Generic;

/// <summary>
/// The list of config XML files to load from DefLoading.WEB_XML_ADDRESS, one per table loader that
/// ConfigManager routes, language first (the other tables resolve their text through it).
/// </summary>
public class LoadingConfig
{
	public delegate void LoadingCompleteFun();

	/// <summary>
	/// Only stored here; this class never calls it, so the code that drives the loading has to
	/// invoke it.
	/// </summary>
	public LoadingCompleteFun completeFun;

	/// <summary>
	/// GetLoadingList hands out this same instance, so a later Init or ClearLoadingList also
	/// changes the list a caller is holding.
	/// </summary>
	private List<DefLoading.LoadingRes> loadingList = new List<DefLoading.LoadingRes>();

	/// <summary>
	/// Rebuilds the list at the current address; the language file follows MonoTool.languageType,
	/// named as MonoTool._loadLocalXML expects it.
	/// </summary>
	public void Init()
	{
		// Clearing first keeps a repeated Init from adding every file twice.
		loadingList.Clear();
		// Only the language entry gets an explicit name; if languageType casts to 2, the file is
		// language_config2.xml.
		_add(DefConfig.LANGEUAGE, DefConfig.LANGEUAGE_CONFIG, "language_config" + ((int)MonoTool.languageType).ToString() + ".xml");
		// From here on the file name is the config function name plus ".xml". Entries with the
		// same config type keep the order they are added in.
		_add(DefConfig.SKILL, DefConfig.SKILL_CONFIG);
		_add(DefConfig.BUFF, DefConfig.BUFF_CONFING);
		_add(DefConfig.BUFF, DefConfig.BUFF_CASTING_CONFING);
		_add(DefConfig.EQUIP, DefConfig.EQUIP_CONFIG);
		_add(DefConfig.EQUIP, DefConfig.EQUIP_STRENGTHEN);
		_add(DefConfig.EQUIP, DefConfig.EQUIP_STRENGTHEN_SPEND);
		_add(DefConfig.EQUIP, DefConfig.EQUIP_SUIT);
		_add(DefConfig.GOODS, DefConfig.GOODS_CONFIG);
		_add(DefConfig.GOODS, DefConfig.GOODS_UPGRADE);
		_add(DefConfig.CHAPTER, DefConfig.CHAPTER_CONFIG);
		_add(DefConfig.CHAPTER, DefConfig.CHAPTER_BATTLE_CONFIG);
		_add(DefConfig.CHAPTER, DefConfig.CHAPTER_MONSTER_CONFIG);
		_add(DefConfig.CHAPTER, DefConfig.CHAPTER_POS_CONFIG);
		_add(DefConfig.CHAPTER, DefConfig.CHAPTER_PATH_CONFIG);
		_add(DefConfig.AI, DefConfig.AI_CONFIG);
		_add(DefConfig.COMPOSE, DefConfig.COMPOSE_CONFIG);
		_add(DefConfig.DIALOG, DefConfig.DIALOG_CONFIG);
		_add(DefConfig.DROP, DefConfig.DROP_CONFIG);
		_add(DefConfig.BATTLE_DROP, DefConfig.BATTLE_DROP_CONFIG);
		_add(DefConfig.GEM, DefConfig.GEM_CASTING_CONFIG);
		_add(DefConfig.GEM, DefConfig.GEM_GROUP_CONFIG);
		_add(DefConfig.GEM, DefConfig.GEM_DElETE_CONFIG);
		_add(DefConfig.GEM, DefConfig.GEM_START_CONFIG);
		_add(DefConfig.FIGHTMODEL, DefConfig.FIGHT_MODEL_CONFIG);
		_add(DefConfig.FIGHTMODEL, DefConfig.FIGHT_MODEL_CASTING_CONFIG);
		_add(DefConfig.FIGHTMODEL, DefConfig.PLAYER_SCORE_INFO);
		_add(DefConfig.TASK, DefConfig.TASK_GUID_CONFIG);
		_add(DefConfig.SIGN, DefConfig.SIGN_MONTH_CONFIG);
		_add(DefConfig.PLAYER_MODEL, DefConfig.PLAYER_ICON);
		_add(DefConfig.GUIDE, DefConfig.GUIDE_CONFIG);
		_add(DefConfig.GUIDE, DefConfig.GUIDE_TIPS_CONFIG);
		_add(DefConfig.PVE_PLAY_MODEL, DefConfig.PVE_PLAY_MODEL_CONFIG);
		_add(DefConfig.CHAT, DefConfig.CHAT_CONFIG);
		_add(DefConfig.SHOP, DefConfig.SHOP_CONFIG);
		_add(DefConfig.SHOP, DefConfig.SHOP_CHARGE_CONFIG);
		_add(DefConfig.SHOP, DefConfig.SHOP_CHARGE_ITEM_CONFIG);
		_add(DefConfig.SHOP, DefConfig.SHOP_CHARGE_REWARD);
		_add(DefConfig.GLOBAL, DefConfig.GLOBAL_CONFIG);
		_add(DefConfig.WORD, DefConfig.WORD_CONFIG);
		_add(DefConfig.EFFECT, DefConfig.EFFECT_CONFIG);
		_add(DefConfig.CHINESE_WORDS, DefConfig.CHINESE_WORDS_CONFIG);
		_add(DefConfig.INVITE, DefConfig.INVITE_CONFIG);
		_add(DefConfig.TASK_POOL, DefConfig.TASK_POOL_CONFIG);
		_add(DefConfig.NEW_HAND_TASK, DefConfig.NEW_HAND_TASK_CONFIG);
	}

	private void _add(int _configType, string _configFun, string _fileName = null)
	{
		DefLoading.LoadingRes res = new DefLoading.LoadingRes();
		res.loadingType = DefLoading.LoadingType.WEB;
		res.readType = DefLoading.ReadType.XML;
		res.address = DefLoading.WEB_XML_ADDRESS;
		res.configType = _configType;
		res.configFun = _configFun;
		// Only null is replaced, so an empty name passed in would be kept as it is.
		res.fileName = _fileName ?? _configFun + ".xml";
		loadingList.Add(res);
	}

	public List<DefLoading.LoadingRes> GetLoadingList()
	{
		return loadingList;
	}

	public void ClearLoadingList()
	{
		// Empties the list without rebuilding it; GetLoadingList returns nothing until Init runs
		// again.
		loadingList.Clear();
	}
}
