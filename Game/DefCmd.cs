/*
 * Names the server message groups and messages. Each int is a group id, and the strings after it
 * are message names in that group. The ids run from 1 to 18, each used once. The strings share no
 * fixed form: most start with Rt, some with RT or RT_, the mail ones with neither, and one with
 * Re_.
 */
using ProtocolClient;

public class DefCmd
{
	/// <summary>
	/// Login group: connect results, the several login messages, version check and game entry.
	/// </summary>
	public const int LOGIN = 1;
	public const string LOGIN_RT_CONNECT_COMPLETE = "RtConnectComplete";
	public const string LOGIN_RT_CONNECT_FIAL = "RtConnectFail";
	public const string LOGIN_RT_QUICK_NEW_ACCOUNT = "RtQuickNewAccount";
    public const string LOGIN_RT_LOGIN = "RtLogin";
    public const string LOGIN_RT_QUICK_LOGIN = "RtQuickLogin";
    public const string LOGIN_RT_XIAOMI_LOGIN = "RtXiaomiLogin";
    public const string LOGIN_RT_UC_LOGIN = "RtUCLogin";
    public const string LOGIN_RT_ENTER_GAME = "RtEnterGame";
    public const string LOGIN_RT_CHECK_VERSION = "RtCheckVersion";
    public const string LOGIN_RT_HB = "RtHB";
    public const string LOGIN_RT_IN_OUT_MSG = "RtInOut";
    public const string LOGIN_RT_WEIXIN_LOGIN = "RtWXLogin";
    public const string LOGIN_RT_FB_LOGIN = "RtFBLogin";
    public const string LOGIN_RT_SDK_LOGIN = "RtSDKLogin";

	
    /// <summary>
    /// Character group: profile edits, character and skill lists, equip and skill slot changes,
    /// money, power and charge notices.
    /// </summary>
    public const int CHARACTER = 2;
    public const string CHARACTER_RT_MODIFY_HEADICON = "RtModifyHeadIcon";
    public const string CHARACTER_RT_RENAME_NICKNAME = "RtRenameNickname";
    public const string CHARACTER_RT_GET_NICKNAME = "RtGetNickname";
    public const string CHARACTER_RT_CREATE_CHARACTER = "RtCreateCharacter";
    public const string CHARACTER_RT_GET_CHARACTER_LIST = "RtGetCharacterList";
    public const string CHARACTER_RT_GET_SKILL_LIST = "RtGetCharacterSkillList";
    public const string CHARACTER_RT_GET_CHARECTER_DATA = "RtGetCharacterData";
    public const string CHARACTER_RT_BUY_POWER = "RtBuyPower";
    public const string CHARACTER_RT_ON_EQUIP = "RtOnEquip";
    public const string CHARACTER_RT_OFF_EQUIP = "RtOffEquip";
    public const string CHARACTER_RT_ON_SKILL = "RtOnSkill";
    public const string CHARACTER_RT_OFF_SKILL = "RtOffSkill";
    public const string CHARACTER_RT_GET_MY_SKILL_SLOT_LIST = "RtGetMySkilSlotlList";
    public const string CHARACTER_RT_GET_MY_HAVE_SKILL_LIST = "RtGetMyHaveSkillList";
	public const string CHARACTER_RT_LEVEL_UP = "RtLevelUp";
    public const string CHARACTER_RT_MONEY_CHANGE = "RtMoneyChange";
    public const string CHARACTER_RT_AVATAR_SET_CHANGE = "RtAvatarSetChange";
    public const string CHARACTER_RT_PLAYER_DETAIL_INFO = "RtPlayerDetailInfo";
    public const string CHARACTER_RT_PLAYER_POWER_INFO = "RtPlayerPowerInfo";
    public const string CHARACTER_RT_NOTIFYMESSAGE = "RtNotifyMessage";
    public const string CHARACTER_RT_APPLYKEY = "RtApplyKey";
    public const string CHARACTER_RT_LANGUAGETYPE = "RtLanguageType";
    public const string CHARACTER_RT_CHARGE_SUCCESS = "RtChargeSuccess";
    public const string CHARACTER_RT_LINK_SUCCESS = "RtLinkSuccess";
    /// <summary>
    /// Two values here break the Rt pattern, RTiconChanged and RTNotice, so their exact case must
    /// be kept when copying them.
    /// </summary>
    public const string CHARACTER_RT_REFRESH_ICON = "RTiconChanged";
    public const string CHARACTER_RT_NOTICE = "RTNotice";
    /// <summary>
    /// CHARACTER_RT_SIGN sits in this group with value RtSignInfo, apart from the SIGN group below.
    /// </summary>
    public const string CHARACTER_RT_SIGN = "RtSignInfo";
    public const string CHARACTER_RT_VIP_GOLD = "RtVipGold";
	public const string CHARACTER_RT_CARD_GROUP = "RtCardGroup";
	public const string CHARACTER_RT_STRENGTHENLEVEL = "RtStrengthenLevel";


    /// <summary>
    /// Chapter group: chapter, scene and battle lists, starting, finishing, sweeping and restarting
    /// battles, star awards and VIP info.
    /// </summary>
    public const int CHAPTER = 3;
    public const string CHAPTER_RT_GET_LIST = "RtGetList";
	public const string CHAPTER_RT_GET_SCENE_LIST = "RtGetSceneList";
	public const string CHAPTER_RT_GET_BATTLE_LIST = "RtGetBattleList";
	public const string CHAPTER_RT_GET_BATTLE_LIST_BY_CHAPTER_ID = "RtGetBattleListByChapterID";
    public const string CHAPTER_RT_PLAYER_BATTLE = "RtPlayerBattle";
    public const string CHAPTER_RT_FINISH_BATTLE = "RtFinishBattle";
    public const string CHAPTER_RT_SWEEP_BATTLE = "RtSweepBattle";
    public const string CHAPTER_RT_GETAWARD = "RtGetChapterAward";
	public const string CHAPTER_RT_GETSTARLIST = "RtGetChapterAwardList";
    public const string CHAPTER_RT_GET_BATTLE_INFO = "RtGetBattleInfo";
    /// <summary>
    /// Here name and value differ: VIP_FUNTION holds RtUpdateVipInfo and VIP_INFO holds
    /// RtGetVipInfo.
    /// </summary>
    public const string CHAPTER_RT_VIP_FUNTION = "RtUpdateVipInfo";
    public const string CHAPTER_RT_VIP_INFO = "RtGetVipInfo";
	public const string CHAPTER_RT_RESTART_BATTLE = "RtRestartBattle";
	public const string CHAPTER_RT_REWARDLIST = "RtRewardList";

    /// <summary>
    /// Bag group: list and item fetch, sell, use and compose.
    /// </summary>
    public const int BAG = 4;
    public const string BAG_RT_GET_LIST = "RtGetBagList";
    public const string BAG_RT_GET_ITEM = "RtGetBagItem";
    public const string BAG_RT_SELL_ITEM = "RtSellItem";
    public const string BAG_RT_USE_ITEM = "RtUseItem";
    public const string BAG_RT_COMPOSE_ITEM = "RtComposeItem";

    public const int FORGE = 5; //铸造砸蛋
    public const string FORGE_RT_FORGE = "RtForge";
    public const string FORGE_RT_ONE_FORGE = "RtOneForge";
    public const string FORGE_RT_FORGE_HISTORY = "RtGetForgeHistory";   
	
	public const int EQUIP = 6; //装备
	/// <summary>
	/// Equipment bag, strengthen and sell messages; selling equipment has its own value, apart from
	/// BAG_RT_SELL_ITEM.
	/// </summary>
	public const string EQUIP_RT_GET_EQUIP_BAG = "RtGetEquipBag";
	public const string EQUIP_RT_STRENGTHEN = "RtStrengthen";
	public const string EQUIP_RT_EQUIP_SELL = "RtSellEquip";
	
	public const int FIGHT = 7; //对战
	/// <summary>
	/// Only some of these carry PVP in the name; game start, turn, move, reset, skill use and time
	/// out are listed with them under group 7.
	/// </summary>
	public const string FIGHT_RT_JOIN_PVP = "RtJoinPVP";
    public const string FIGHT_RT_QUIT_PVP = "RtQuitPVP"; //退出匹配
    public const string FIGHT_RT_PVP_MATCH = "RtPVPMatch"; //匹配成功
    public const string FIGHT_RT_PVP_MATCH_START = "RtPVPMatchStart"; //匹配成功开始游戏
    public const string FIGHT_RT_PVP_GAMEOVER = "RtPVPGameOver"; //匹配成功结束游戏
    public const string FIGHT_RT_PVP_GAMEQUIT = "RtPVPGameQuit"; //通知敌人放弃
	public const string FIGHT_RT_GAME_START = "RtGameStart";
	public const string FIGHT_RT_GAME_TURN = "RtGameTurn";
	public const string FIGHT_RT_MOVE = "RtMove";
	public const string FIGHT_RT_RESET = "RtReset";
	public const string FIGHT_RT_USE_SKILL = "RtUseSkill";
	public const string FIGHT_RT_TIME_OUT = "RtTimeOut";
    public const string FIGHT_RT_GETRANK = "RtGetRankList";
    public const string FIGHT_RT_GETPLYERDETAL = "RtGetPlayerBack";
    public const string FIGHT_RT_RECONNECTION = "RtPVPMatchNotifyReconnect";
    public const string FIGHT_RT_PVPINFO = "RTPVPInfo"; //PVP信息推送已登陆
    public const string FIGHT_RT_MATCHEND = "RtMatchOver"; //竞技累积结束到达领奖时间
    public const string FIGHT_RT_PVPLOTTERY = "RtPvpLottery"; //竞技已领奖
	public const string FIGHT_RT_CHAT = "RtChat"; //战斗聊天
	
	public const int TASK = 8; //任务
    /// <summary>
    /// Story, daily and achievement data fetches come before the prize messages.
    /// </summary>
    public const string TASK_RT_GET_STORY = "RtGetStoryData";
	public const string TASK_RT_GET_DAILY = "RtGetDailyData";
	public const string TASK_RT_GET_ACHIEVEMENT = "RtGetAchievementData";
	public const string TASK_RT_EXTRACT = "RtExtractTask"; //领取奖励
	public const string TASK_RT_GET_STORY_PRIZE = "RtGetStroyPrize"; //领取故事奖励
	public const string TASK_RT_GET_DAILY_PRIZE = "RtGetDailyPrize"; //领取每日奖励
	public const string TASK_RT_GET_DAILY_SCORE_PRIZE = "RtGetDailyScorePrize"; //领取每日活跃奖励
	
	public const int SIGN = 9; //签到
    /// <summary>
    /// Seven-day and month sign-in plus a prize; SIGN_RT_MONTHLIST uses the Re_ prefix, unlike the
    /// rest.
    /// </summary>
    public const string SIGN_RT_SEVEN = "RtSevenSign";
    public const string SIGN_RT_MONTH = "RtMonthSign";
    public const string SIGN_RT_PRIZE = "RtPrize";
    public const string SIGN_RT_MONTHLIST = "Re_MonthSignList";

    public const int GUIDE = 10; //新手引导
	public const string GUIDE_RT_GET_STEP = "RtGetStep";
	public const string GUIDE_RT_SAVE_STEP = "RtSaveStep";
	
	public const int MAIL = 11; //邮件
	/// <summary>
	/// Mail values drop the Rt prefix and start with Mail instead.
	/// </summary>
	public const string MAIL_LIST = "MailList";
    public const string MAIL_READ = "MailRead";
    public const string MAIL_GET = "MailGet";
    public const string MAIL_NEW = "MailNewNotice"; //新邮件提醒
	public const string MAIL_DELETE = "MailDelete";

    public const int LOTTERY = 12; //抽奖
    public const string LOTTERYINFO = "RT_LotteryInfo"; //前端发
    public const string GETLOTTERY = "RT_LotteryBack"; //返回抽奖结果
    /// <summary>
    /// Lottery values use the RT_ prefix except BLACK_MARK, which holds BlackMarketList with none.
    /// </summary>
    public const string SPECIAL_LOTTERY = "RT_SpecialLottery"; //凤符用消息
    public const string CHARGE_REWARD = "RT_ChargeReward"; //充值返利规则
    public const string CHARGE_REWARD_LIMIT = "RT_ChargeRewardLimit"; //限时礼包
	public const string BLACK_MARK = "BlackMarketList";
	public const string BLACK_MARK_MANAGE = "RT_BlackMarketManage";

    /// <summary>
    /// Group 13 has only one message name.
    /// </summary>
    public const int INDEX = 13;
    public const string NOTIFYLIST = "RtRemind";

    public const int UNION = 14; //社团
	/// <summary>
	/// Constant names in this group, like those in the lottery and index groups, drop the group
	/// prefix the others use.
	/// </summary>
	public const string CREATEUNION = "RtCreateUnion";
    public const string PLAYERUNIONFUNCTION = "RtPlayerUnionFunction";
    public const string UNIONFUNCTION = "RtUnionFunction";
    public const string UNIONINFO = "RtUnionInfo";
	
	public const int INVITE = 15; //邀请
	/// <summary>
	/// Friend invite code and invite reward messages.
	/// </summary>
	public const string INVITE_FRIEND_CDK = "RtInviteFriendCDK";
	public const string INVITE_FRIEND_REWARD = "RtInviteFriendReward";

    /// <summary>
    /// Declared before group 16; constant order has no effect, only the value 17 matters.
    /// </summary>
    public const int INVITE_PVP = 17; //邀请好友PVP
    public const string INVITE_FRIEND_PVP = "RtInviteFriendPvp";
    public const string INVITE_PVP_CANCEL = "RtPvpCancel"; //退出备战或者快速匹配
    public const string INVITE_PVP_READY = "RtPvpReady"; //点击了准备
    public const string INVITE_PVP_NOTIFY = "RtPvpNotity"; //被邀请推送
    public const string INVITE_PVP_PREPARE = "RtPvpPrepare"; //推送邀请人推送是否接受

    public const int FRIENDCHAT = 16; //聊天
	/// <summary>
	/// Friend online notice, friend management and list, and friend and world chat messages;
	/// FIGHT_RT_CHAT in group 7 is a separate value.
	/// </summary>
	public const string FRIEND_ONLINE = "RtNotifyFriendLink";
	public const string FRIEND_ADD = "RtManageFriend";
	public const string FRIEND_LIST_INFO = "RtFriendList";
	public const string FRIEND_CHAT = "RtFriendChat";
	public const string WORLD_CHAT = "RtWorldChat";

    public const int PERSON_MISSION = 18; //常规任务
    public const string FRESH_PERSON_MISSION = "RtFreshPersonMission"; //新手任务完成
    public const string FRESH_PERSON_MISSION_LIST = "RtFreshPersonMissionList"; //新手任务列表
    public const string REWARD_MISSION = "RtRewardMission"; //日常任务完成
    public const string REWARD_MISSION_LIST = "RtRewardMissionList"; //日常任务列表
    /// <summary>
    /// The constructor does nothing; all members are constants read through the class name.
    /// </summary>
    public DefCmd()
    {
    }
}
