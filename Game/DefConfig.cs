/// <summary>
/// Names config tables. Each int is a category id from 1 to 28, used once each, and the strings
/// after it name the data sets in that category. Most values start with Set, while CHAT_CONFIG and
/// GLOBAL_CONFIG start with Save.
/// </summary>
public class DefConfig
{
	public const int SKILL = 1;
	public const string SKILL_CONFIG = "SetSkillData";

	/// <summary>
	/// Buff category with two data sets, the buff rows and the buff casting rows.
	/// </summary>
	public const int BUFF = 2;
	public const string BUFF_CONFING = "SetBuffData";
	public const string BUFF_CASTING_CONFING = "SetBuffCastingData";

	/// <summary>
	/// These ids are separate from DefCmd's: EQUIP is 3 here but 6 there, and CHAPTER 5 here but 3
	/// there, so the two classes' constants can't be swapped.
	/// </summary>
	public const int EQUIP = 3;
	public const string EQUIP_CONFIG = "SetEquipData";
	public const string EQUIP_STRENGTHEN = "SetStrengthenData";
	public const string EQUIP_STRENGTHEN_SPEND = "SetStrengthenSpendData";
	public const string EQUIP_SUIT = "SetSuitData";

	public const int GOODS = 4;
	public const string GOODS_CONFIG = "SetGoodsData";
    public const string GOODS_UPGRADE = "SetUpgrade";
	
	/// <summary>
	/// The chapter category holds five sets: chapters, battles, monsters, positions and paths.
	/// </summary>
	public const int CHAPTER = 5;
	public const string CHAPTER_CONFIG = "SetChapterData";
	public const string CHAPTER_BATTLE_CONFIG = "SetBattleData";
	public const string CHAPTER_MONSTER_CONFIG = "SetMonsterData";
	public const string CHAPTER_POS_CONFIG = "SetBattlePosData";
	public const string CHAPTER_PATH_CONFIG = "SetBattlePathData";
	
	public const int AI = 6;
	public const string AI_CONFIG = "SetAiData";
	
	public const int COMPOSE = 7;
	public const string COMPOSE_CONFIG = "SetComposeData";

    public const int DIALOG = 8;
    public const string DIALOG_CONFIG = "SetDialogData";

    public const int DROP = 9;
    public const string DROP_CONFIG = "SetDropData";

    public const int BATTLE_DROP = 10;
    public const string BATTLE_DROP_CONFIG = "SetBattleDropData";

    public const int FORGE = 11;
    public const string FORGE_CONFIG = "SetForgeData";

    /// <summary>
    /// The gem category has four sets: casting, group, delete and start.
    /// </summary>
    public const int GEM = 12;
    public const string GEM_CASTING_CONFIG = "SetGemCastingData";
    public const string GEM_GROUP_CONFIG = "SetGemGroupData";
    public const string GEM_DElETE_CONFIG = "SetGemDeleteData";
    public const string GEM_START_CONFIG = "SetGemStartData";

    /// <summary>
    /// Fight model sets plus PLAYER_SCORE_INFO, which also sits in category 13.
    /// </summary>
    public const int FIGHTMODEL = 13;
    public const string FIGHT_MODEL_CONFIG = "SetFightModelData";
    public const string FIGHT_MODEL_CASTING_CONFIG = "SetFightModelCastingData";
    public const string PLAYER_SCORE_INFO = "SetPlayerScoreInfo";

	public const int TASK = 14;
	public const string TASK_GUID_CONFIG = "SetTaskGuidData";

    public const int SIGN = 15;
    public const string SIGN_MONTH_CONFIG = "SetSignData";

    /// <summary>
    /// Category 16 pairs SetHGHJ with the player icon set.
    /// </summary>
    public const int PLAYER_MODEL = 16;
    public const string PLAYER_MODEL_HGHJ = "SetHGHJ";
    public const string PLAYER_ICON = "SetPlayerIcon";

    public const int GUIDE = 17;
    /// <summary>
    /// Guide steps and guide tips are both in category 17.
    /// </summary>
    public const string GUIDE_CONFIG = "SetGuideData";
	public const string GUIDE_TIPS_CONFIG = "SetTipsData";

    public const int PVE_PLAY_MODEL = 18;
	public const string PVE_PLAY_MODEL_CONFIG = "SetModelData";
    		
	public const int CHAT = 19;
	public const string CHAT_CONFIG = "SaveChatData";

    /// <summary>
    /// The shop category has four sets: shop items, charge, charge items and charge rewards.
    /// </summary>
    public const int SHOP = 20;
    public const string SHOP_CONFIG = "SetShopData";
    public const string SHOP_CHARGE_CONFIG = "SetChargeData";
    public const string SHOP_CHARGE_ITEM_CONFIG = "SetChargeItemData";
    public const string SHOP_CHARGE_REWARD = "SetChargeRewardData";

    public const int GLOBAL = 21;
    public const string GLOBAL_CONFIG = "SaveGlobelData";

    public const int WORD = 22;
    public const string WORD_CONFIG = "SetWordsData";
    
    public const int EFFECT = 23;
    public const string EFFECT_CONFIG = "SetEffectData";

    /// <summary>
    /// Text tables appear in categories 22 (SetWordsData) and 24 (SetChineseWordsData), and
    /// language settings in 25.
    /// </summary>
    public const int CHINESE_WORDS = 24;
    public const string CHINESE_WORDS_CONFIG = "SetChineseWordsData";

    public const int LANGEUAGE = 25;
    public const string LANGEUAGE_CONFIG = "SetLanguage";

    public const int INVITE = 26;
    public const string INVITE_CONFIG = "SetInvite";

    /// <summary>
    /// Task data is split across categories 14, 27 and 28.
    /// </summary>
    public const int TASK_POOL = 27;
    public const string TASK_POOL_CONFIG = "SetTaskPool";

    public const int NEW_HAND_TASK = 28;
    public const string NEW_HAND_TASK_CONFIG = "SetNewHandTask";
	
	public DefConfig()
	{
	}
	
}
