/*
 * Receives server replies as overridden MessageHandler callbacks and turns most of them into queue
 * entries instead of acting on them at once. A queuing handler wraps its reply in a new ArrayList
 * and passes it, with a fixed group number and sub-command string, to MethodViewResponse. That
 * method puts the two values in front of the reply and enqueues the list on the paramQueue of the
 * instance returned by Current(). Empty handlers, and onSC_SkillAndItemOff, which only logs, never
 * put their replies on the queue. Nothing here dequeues; the queue is synchronized so callbacks
 * and a reader can use it from different threads.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using ProtocolClient;


/// <summary>
/// Every override ignores its session argument. Only the message object, plus the group number and
/// sub-command written into each body, reaches the queue.
/// </summary>
public class NetCallBack : MessageHandler
{
    /// <summary>
    /// Backing field for Current(). It stays null until the first Current() call, and that call can
    /// come indirectly through MethodViewResponse.
    /// </summary>
    private static NetCallBack call;
    /// <summary>
    /// Queue.Synchronized wraps a plain Queue so that each single Enqueue or Dequeue call runs
    /// under a lock. This lets network callbacks add entries while another thread removes them. A
    /// Count check followed by Dequeue is two separately locked calls, so a reader needing both at
    /// once must lock SyncRoot. Each entry is an ArrayList laid out as [int group, string subCmd,
    /// message]. Only the instance returned by Current() ever gets entries.
    /// </summary>
    public Queue paramQueue = Queue.Synchronized(new Queue());

    /// <summary>
    /// The constructor is public and empty, so instances can be built outside Current(). Such
    /// instances still fill the shared instance's queue, because MethodViewResponse enqueues
    /// through Current() and not through this.
    /// </summary>
    public NetCallBack()
    {
    }


    /// <summary>
    /// The first call creates the shared instance and stores it in call. Every later call returns
    /// that same object, since nothing shown resets the field.
    /// </summary>
    public static NetCallBack Current()
    {
        if (call == null)
        {
            call = new NetCallBack();
        }
        return call;
    }

    //消息统一处理入口
    private void MethodViewResponse(int _cmd, string _subCmd, ArrayList list)
    {
        // Inserting at index 0 and then at index 1 gives the fixed layout. For onSC_MailList the
        // list starts as [message], becomes [11, message], then [11, "MailList", message]. Doing
        // the two inserts in the other order would give [11, message, "MailList"] and push the
        // sub-command out of slot 1.
        list.Insert(0, _cmd);
        // Sub-commands are passed exactly as written. Their prefixes vary: Rt, RT, RT_, or none,
        // as in "MailList" and "BlackMarketList". A reader must therefore compare each string
        // exactly, including case.
        list.Insert(1, _subCmd);
        // This goes through Current() rather than this, so one shared queue collects every reply,
        // whichever instance handled it. Each handler builds a fresh list and hands it over by
        // reference, so no two entries share a list.
        Current().paramQueue.Enqueue(list);
    }


    #region 邮件
    /// <summary>
    /// All five mail handlers queue under group 11, each with its own sub-command. The group alone
    /// does not tell mail replies apart; the string does.
    /// </summary>
    public override void onSC_MailList(object session, SC_MailList message)
    {
        MethodViewResponse(11, "MailList", new ArrayList() { message });
    }

    public override void onSC_ReadMail(object session, SC_ReadMail message)
    {
        MethodViewResponse(11, "MailRead", new ArrayList() { message });
    }

    public override void onSC_DeleteMail(object session, SC_DeleteMail buffer)
    {
        MethodViewResponse(11, "MailDelete", new ArrayList() { buffer });
    }
    public override void onSC_GetMailAttachment(object session, SC_GetMailAttachment buffer)
    {
        MethodViewResponse(11, "MailGet", new ArrayList() { buffer });
    }
    public override void onSC_NewMailNotify(object session, SC_NewMailNotify buffer)
    {
        MethodViewResponse(11, "MailNewNotice", new ArrayList() { buffer });
    }
    #endregion

    #region 新手引导
    /// <summary>
    /// The guide step load and save replies share group 10 and differ only in sub-command.
    /// </summary>
    public override void onSC_GetGuideStep(object session, SC_GetGuideStep message)
    {
        MethodViewResponse(10, "RtGetStep", new ArrayList() { message });
    }
    public override void onSC_SaveGuideStep(object session, SC_SaveGuideStep message)
    {
        MethodViewResponse(10, "RtSaveStep", new ArrayList() { message });
    }
    #endregion

    #region 签到数据
    /// <summary>
    /// The weekly and monthly sign-count replies share group 9. onSC_Sign further down uses group 2
    /// instead.
    /// </summary>
    public override void onSC_WeekSignNum(object session, SC_WeekSignNum message)
    {
        MethodViewResponse(9, "RtSevenSign", new ArrayList() { message });
    }

    public override void onSC_MonthSignNum(object session, SC_MonthSignNum message)
    {
        MethodViewResponse(9, "RtMonthSign", new ArrayList() { message });
    }
    #endregion


    #region 任务
    /// <summary>
    /// All six task handlers use group 8. onSC_SpecDayTaskGetPrize is a separate reply type but is
    /// queued alongside the daily and story task replies.
    /// </summary>
    public override void onSC_DayTaskGetPrize(object session, SC_DayTaskGetPrize message)
    {
        MethodViewResponse(8, "RtGetDailyPrize", new ArrayList() { message });
    }

    public override void onSC_NormalTaskGetPrize(object session, SC_NormalTaskGetPrize message)
    {
        MethodViewResponse(8, "RtGetStroyPrize", new ArrayList() { message });
    }

    public override void onSC_DayTaskList(object session, SC_DayTaskList message)
    {
        MethodViewResponse(8, "RtGetDailyData", new ArrayList() { message });
    }

    public override void onSC_NormalTaskList(object session, SC_NormalTaskList message)
    {
        MethodViewResponse(8, "RtGetStoryData", new ArrayList() { message });
    }

    public override void onSC_DayTaskRand(object session, SC_DayTaskRand message)
    {
        MethodViewResponse(8, "RtExtractTask", new ArrayList() { message });
    }


    public override void onSC_SpecDayTaskGetPrize(object session, SC_SpecDayTaskGetPrize message)
    {
        MethodViewResponse(8, "RtGetDailyScorePrize", new ArrayList() { message });
    }

    #endregion


    #region 装备
    /// <summary>
    /// The equipment sell, strengthen and bag replies use group 6. No other region uses that group.
    /// </summary>
    public override void onSC_SellEquips(object session, SC_SellEquips message)
    {
        MethodViewResponse(6, "RtSellEquip", new ArrayList() { message });
    }

    /// <summary>
    /// Empty override: an SC_EquipDetail reply is accepted and dropped, with no queue entry. Every
    /// other empty handler in this class does the same for its reply type.
    /// </summary>
    public override void onSC_EquipDetail(object session, SC_EquipDetail message)
    {
    }

    public override void onSC_StrengthenEquip(object session, SC_StrengthenEquip message)
    {
        MethodViewResponse(6, "RtStrengthen", new ArrayList() { message });
    }

    public override void onSC_EquipBag(object session, SC_EquipBag message)
    {
        MethodViewResponse(6, "RtGetEquipBag", new ArrayList() { message });
    }
    #endregion

    #region 物品
    /// <summary>
    /// Item synthesis is queued under group 4, the same group the bag, get, sell and use handlers
    /// in the item region use.
    /// </summary>
    public override void onSC_SynthesisItem(object session, SC_SynthesisItem message)
    {
        MethodViewResponse(4, "RtComposeItem", new ArrayList() { message });
    }
    #endregion

    #region 副本cell操作
    /// <summary>
    /// Stage, chapter and scene replies use group 3. So do the chapter award, restart and reward
    /// list handlers further down.
    /// </summary>
    public override void onSC_FinishStage(object session, SC_FinishStage message)
    {
        MethodViewResponse(3, "RtFinishBattle", new ArrayList() { message });
    }

    public override void onSC_QuickFinishStage(object session, SC_QuickFinishStage message)
    {
        MethodViewResponse(3, "RtSweepBattle", new ArrayList() { message });
    }


    public override void onSC_ListChapter(object session, SC_ListChapter message)
    {
        MethodViewResponse(3, "RtGetList", new ArrayList() { message });
    }

    public override void onSC_ListScene(object session, SC_ListScene message)
    {
        MethodViewResponse(3, "RtGetSceneList", new ArrayList() { message });
    }

    public override void onSC_ListStage(object session, SC_ListStage message)
    {
        MethodViewResponse(3, "RtGetBattleList", new ArrayList() { message });
    }
    /// <summary>
    /// This is a separate reply type from onSC_ListStage with its own sub-command. A reader can
    /// therefore tell the full stage list from the per-chapter list.
    /// </summary>
    public override void onSC_ListStageByChapter(object session, SC_ListStageByChapter message)
    {
        MethodViewResponse(3, "RtGetBattleListByChapterID", new ArrayList() { message });
    }

    public override void onSC_StageInfo(object session, SC_StageInfo message)
    {
        MethodViewResponse(3, "RtGetBattleInfo", new ArrayList() { message });
    }

    public override void onSC_PlayStage(object session, SC_PlayStage message)
    {
        MethodViewResponse(3, "RtPlayerBattle", new ArrayList() { message });
    }

    #endregion

    #region player cell
    /// <summary>
    /// Player replies use group 2. The skill handlers and many of the later handlers share it, so
    /// group 2 covers the most sub-commands.
    /// </summary>
    public override void onSC_AvatarItemOff(object session, SC_AvatarItemOff message)
    {
        MethodViewResponse(2, "RtOffEquip", new ArrayList() { message });
    }

    public override void onSC_AvatarItemOn(object session, SC_AvatarItemOn message)
    {
        MethodViewResponse(2, "RtOnEquip", new ArrayList() { message });
    }

    public override void onSC_OnCurrencyChange(object session, SC_OnCurrencyChange buffer)
    {
        MethodViewResponse(2, "RtMoneyChange", new ArrayList() { buffer });
    }

    /// <summary>
    /// The four notify-get handlers for buff, equip, exp and power are all empty. Of the notify
    /// handlers in this region, only onSC_NotifyLevelUp queues anything.
    /// </summary>
    public override void onSC_NotifyGetBuff(object session, SC_NotifyGetBuff message)
    {
    }

    public override void onSC_NotifyGetEquip(object session, SC_NotifyGetEquip message)
    {
    }

    public override void onSC_NotifyGetExp(object session, SC_NotifyGetExp message)
    {
    }

    public override void onSC_NotifyGetPower(object session, SC_NotifyGetPower message)
    {
    }

    public override void onSC_NotifyLevelUp(object session, SC_NotifyLevelUp message)
    {
        MethodViewResponse(2, "RtLevelUp", new ArrayList() { message });
    }

    public override void onSC_RoleDetail(object session, SC_RoleDetail message)
    {
        MethodViewResponse(2, "RtGetCharacterData", new ArrayList() { message });
    }
    public override void onSC_RoleList(object session, SC_RoleList message)
    {
        MethodViewResponse(2, "RtGetCharacterList", new ArrayList() { message });
    }

    /// <summary>
    /// SC_SkillDetail is dropped, even though the skill list, owned skills, slot and on/off replies
    /// further down are all queued.
    /// </summary>
    public override void onSC_SkillDetail(object session, SC_SkillDetail message)
    {
    }
    public override void onSC_CreateRole(object session, SC_CreateRole message)
    {
        MethodViewResponse(2, "RtCreateCharacter", new ArrayList() { message });
    }

    public override void onSC_ChangeAvatarSkillSet(object session, SC_ChangeAvatarSkillSet message)
    {
        MethodViewResponse(2, "RtAvatarSetChange", new ArrayList() { message });
    }

    public override void onSC_PowerExchange(object session, SC_PowerExchange message)
    {
        MethodViewResponse(2, "RtBuyPower", new ArrayList() { message });
    }

    /// <summary>
    /// The exchange list replies and onSC_SliverExchange are dropped. Only onSC_PowerExchange, just
    /// above, reaches the queue.
    /// </summary>
    public override void onSC_PowerExchangeList(object session, SC_PowerExchangeList message)
    {
    }
    public override void onSC_SliverExchange(object session, SC_SliverExchange message)
    {
    }

    public override void onSC_SliverExchangeList(object session, SC_SliverExchangeList message)
    {
    }

    #endregion

    #region forge
    /// <summary>
    /// Forge and one-key forge use group 5, and onSC_ForgeHistory further down also uses 5.
    /// </summary>
    public override void onSC_Forge(object session, SC_Forge message)
    {
        MethodViewResponse(5, "RtForge", new ArrayList() { message });
    }

    public override void onSC_OneKeyForge(object session, SC_OneKeyForge message)
    {
        MethodViewResponse(5, "RtOneForge", new ArrayList() { message });
    }

    /// <summary>
    /// The forge list and forge detail replies are dropped, so only forge results and history reach
    /// a reader.
    /// </summary>
    public override void onSC_ForgeList(object session, SC_ForgeList message)
    {
    }

    public override void onSC_ShowForgeDetail(object session, SC_ShowForgeDetail message)
    {
    }
    #endregion

    #region item
    /// <summary>
    /// The bag list, item get, sell and use replies all use group 4.
    /// </summary>
    public override void onSC_Bag(object session, SC_Bag message)
    {
        MethodViewResponse(4, "RtGetBagList", new ArrayList() { message });
    }

    public override void onSC_GetItems(object session, SC_GetItems message)
    {
        MethodViewResponse(4, "RtGetBagItem", new ArrayList() { message });
    }

    public override void onSC_SellItems(object session, SC_SellItems message)
    {
        MethodViewResponse(4, "RtSellItem", new ArrayList() { message });
    }

    public override void onSC_UseBagItem(object session, SC_UseBagItem message)
    {
        MethodViewResponse(4, "RtUseItem", new ArrayList() { message });
    }



    #endregion

    #region skill
    /// <summary>
    /// Skill replies go under group 2, the player group, rather than a group of their own.
    /// </summary>
    public override void onSC_ListSkills(object session, SC_ListSkills message)
    {
        MethodViewResponse(2, "RtGetCharacterSkillList", new ArrayList() { message });
    }

    public override void onSC_MySkills(object session, SC_MySkills message)
    {
        MethodViewResponse(2, "RtGetMyHaveSkillList", new ArrayList() { message });
    }

    public override void onSC_MySkillSlotList(object session, SC_MySkillSlotList message)
    {
        MethodViewResponse(2, "RtGetMySkilSlotlList", new ArrayList() { message });
    }

    public override void onSC_SkillOff(object session, SC_SkillOff message)
    {
        MethodViewResponse(2, "RtOffSkill", new ArrayList() { message });

    }

    public override void onSC_SkillOn(object session, SC_SkillOn message)
    {
        MethodViewResponse(2, "RtOnSkill", new ArrayList() { message });
    }
    #endregion

    #region pvp & game

    /// <summary>
    /// SC_GameCellClear is dropped. The other game and PvP replies in this region use group 7.
    /// </summary>
    public override void onSC_GameCellClear(object session, SC_GameCellClear message)
    {
    }

    public override void onSC_GameOver(object session, SC_GameOver message)
    {
        MethodViewResponse(7, "RtPVPGameOver", new ArrayList() { message });
    }

    public override void onSC_GameTurn(object session, SC_GameTurn message)
    {
        MethodViewResponse(7, "RtGameTurn", new ArrayList() { message });
    }

    public override void onSC_GameStart(object session, SC_GameStart message)
    {
        MethodViewResponse(7, "RtGameStart", new ArrayList() { message });
    }

    public override void onSC_GameUseSkill(object session, SC_GameUseSkill message)
    {
        MethodViewResponse(7, "RtUseSkill", new ArrayList() { message });
    }

    public override void onSC_PvPJoin(object session, SC_PvPJoin message)
    {
        MethodViewResponse(7, "RtJoinPVP", new ArrayList() { message });
    }

    public override void onSC_PvPMatch(object session, SC_PvPMatch message)
    {
        MethodViewResponse(7, "RtPVPMatch", new ArrayList() { message });
    }


    public override void onSC_GameQuit(object session, SC_GameQuit message)
    {
        MethodViewResponse(7, "RtPVPGameQuit", new ArrayList() { message });
    }
    /// <summary>
    /// SC_GameDamage is dropped, while the turn, move, time-out and reset replies around it are
    /// queued.
    /// </summary>
    public override void onSC_GameDamage(object session, SC_GameDamage message)
    {

    }
    public override void onSC_GameMove(object session, SC_GameMove message)
    {
        MethodViewResponse(7, "RtMove", new ArrayList() { message });
    }
    public override void onSC_GameTurnTimeOut(object session, SC_GameTurnTimeOut message)
    {
        MethodViewResponse(7, "RtTimeOut", new ArrayList() { message });

    }
    public override void onSC_GameBoardReset(object session, SC_GameBoardReset message)
    {
        MethodViewResponse(7, "RtReset", new ArrayList() { message });
    }
    public override void onSC_PvPMatchStart(object session, SC_PvPMatchStart message)
    {
        MethodViewResponse(7, "RtPVPMatchStart", new ArrayList() { message });
    }
    /// <summary>
    /// The reconnect notice is queued like the other group 7 entries. Because the queue is
    /// first-in, first-out, a reader sees it in arrival order relative to RtPVPMatchStart and
    /// RtMatchOver.
    /// </summary>
    public override void onSC_PvPMatchNotifyReconnect(object session, SC_PvPMatchNotifyReconnect message)
    {
        MethodViewResponse(7, "RtPVPMatchNotifyReconnect", new ArrayList() { message });
    }

    /// <summary>
    /// This reply goes under group 1 with the session and login replies, although it sits in the
    /// pvp region.
    /// </summary>
    public override void onSC_EnterGame(object session, SC_EnterGame message)
    {
        MethodViewResponse(1, "RtEnterGame", new ArrayList() { message });
    }
    #endregion

    #region session
    /// <summary>
    /// Login replies use group 1. The other login handlers further down also use group 1, each with
    /// its own sub-command.
    /// </summary>
    public override void onSC_Login(object session, SC_Login buffer)
    {
        MethodViewResponse(1, "RtLogin", new ArrayList() { buffer });
    }
    public override void onSC_QuickLogin(object session, SC_QuickLogin message)
    {
        MethodViewResponse(1, "RtQuickLogin", new ArrayList() { message });
    }

    public override void onSC_QuickNewAccount(object session, SC_QuickNewAccount buffer)
    {
        MethodViewResponse(1, "RtQuickNewAccount", new ArrayList() { buffer });
    }

    /// <summary>
    /// Session open and close become ordinary queue entries. Connection success and failure
    /// therefore reach a reader in the same order as every other reply.
    /// </summary>
    public override void onSC_SESSION_OPEN(object session, SC_SESSION_OPEN buffer)
    {
        MethodViewResponse(1, "RtConnectComplete", new ArrayList() { buffer });
    }

    public override void onSC_SESSION_CLOSE(object session, SC_SESSION_CLOSE buffer)
    {
        MethodViewResponse(1, "RtConnectFail", new ArrayList() { buffer });
    }
    #endregion

    #region other



    /// <summary>
    /// The gold purchase, gold list, password change, forgotten password and new account replies
    /// are all dropped.
    /// </summary>
    public override void onSC_BuyGold(object session, SC_BuyGold message)
    {
    }

    public override void onSC_BuyGoldList(object session, SC_BuyGoldList message)
    {
    }

    public override void onSC_ChangePassword(object session, SC_ChangePassword buffer)
    {
    }

    /// <summary>
    /// The protocol check is the one reply in this stretch that is queued, under group 1.
    /// </summary>
    public override void onSC_CheckProtocol(object session, SC_CheckProtocol buffer)
    {
        MethodViewResponse(1, "RtCheckVersion", new ArrayList() { buffer });
    }

    public override void onSC_ForgotPassword(object session, SC_ForgotPassword buffer)
    {
    }

    public override void onSC_NewAccount(object session, SC_NewAccount buffer)
    {
    }

    /// <summary>
    /// The generic SC_NOTIFY reply goes under group 2, not the session group.
    /// </summary>
    public override void onSC_NOTIFY(object session, SC_NOTIFY buffer)
    {
        MethodViewResponse(2, "RtNotifyMessage", new ArrayList() { buffer });
    }

    /// <summary>
    /// onSessionHB is empty, while onSC_SESSION_HB further down queues "RtHB" under group 1. The
    /// two heartbeat overrides therefore behave differently.
    /// </summary>
    public override void onSessionHB(object session, SESSION_HB buffer)
    {
    }



    public override void onSC_GenNickname(object session, SC_GenNickname message)
    {
        MethodViewResponse(2, "RtGetNickname", new ArrayList() { message });
    }


    public override void onSC_ForgeHistory(object session, SC_ForgeHistory message)
    {
        MethodViewResponse(5, "RtGetForgeHistory", new ArrayList() { message });
    }

    public override void onSC_ChapterRewardList(object session, SC_ChapterRewardList message)
    {
        MethodViewResponse(3, "RtGetChapterAwardList", new ArrayList() { message });
    }

    public override void onSC_GetChapterReward(object session, SC_GetChapterReward message)
    {
        MethodViewResponse(3, "RtGetChapterAward", new ArrayList() { message });
    }

    /// <summary>
    /// The ranking and player detail replies go under group 7 with the PvP replies, not under the
    /// player group.
    /// </summary>
    public override void onSC_PlayerFCRanking(object session, SC_PlayerFCRanking message)
    {
        MethodViewResponse(7, "RtGetRankList", new ArrayList() { message });
    }

    public override void onSC_PlayerDetail(object session, SC_PlayerDetail message)
    {
        MethodViewResponse(7, "RtGetPlayerBack", new ArrayList() { message });
    }

    /// <summary>
    /// This sub-command starts with upper-case RT, while the neighbouring "RtQuitPVP" uses Rt. A
    /// reader must match each one as written.
    /// </summary>
    public override void onSC_PVPInfo(object session, SC_PVPInfo message)
    {
        MethodViewResponse(7, "RTPVPInfo", new ArrayList() { message });
    }

    public override void onSC_PvPQuit(object session, SC_PvPQuit message)
    {
        MethodViewResponse(7, "RtQuitPVP", new ArrayList() { message });
    }


    /**
    * 幸运抽奖功能
    * @功能 抽奖信息
    */
    public override void onSC_RollLotteryInfo(object session, SC_RollLotteryInfo message)
    {
        // Lottery info and roll use group 12. onSC_RollSoulBox, the charge reward replies and the
        // black market replies further down share that group.
        MethodViewResponse(12, "RT_LotteryInfo", new ArrayList() { message });
    }

    /**
    * 抽奖功能
    * @功能 抽奖
    */
    public override void onSC_RollLottery(object session, SC_RollLottery message)
    {
        MethodViewResponse(12, "RT_LotteryBack", new ArrayList() { message });
    }

    /**
    * 提醒消息
    * @功能 提醒消息
    */
    public override void onSC_NotifyList(object session, SC_NotifyList message)
    {
        // This is the only handler that uses group 13.
        MethodViewResponse(13, "RtRemind", new ArrayList() { message });
    }

    public override void onSC_PvPMatchEnd(object session, SC_PvPMatchEnd message)
    {
        MethodViewResponse(7, "RtMatchOver", new ArrayList() { message });
    }


    public override void onSC_PvPLottery(object session, SC_PvPLottery message)
    {
        MethodViewResponse(7, "RtPvpLottery", new ArrayList() { message });
    }

    /// <summary>
    /// The payment-done and VIP replies go under group 2.
    /// </summary>
    public override void onSC_NotifyPaymentDone(object session, SC_NotifyPaymentDone message)
    {
        MethodViewResponse(2, "RtChargeSuccess", new ArrayList() { message });
    }


    public override void onSC_VipFunction(object session, SC_VipFunction message)
    {
        MethodViewResponse(2, "RtUpdateVipInfo", new ArrayList() { message });
    }

    public override void onSC_VipInfo(object session, SC_VipInfo message)
    {
        MethodViewResponse(2, "RtGetVipInfo", new ArrayList() { message });
    }


    /// <summary>
    /// Union replies use group 14, which no handler outside these four uses.
    /// </summary>
    public override void onSC_CreateUnion(object session, SC_CreateUnion message)
    {
        MethodViewResponse(14, "RtCreateUnion", new ArrayList() { message });
    }

    public override void onSC_PlayerUnionFunction(object session, SC_PlayerUnionFunction message)
    {
        MethodViewResponse(14, "RtPlayerUnionFunction", new ArrayList() { message });
    }

    public override void onSC_UnionFunction(object session, SC_UnionFunction message)
    {
        MethodViewResponse(14, "RtUnionFunction", new ArrayList() { message });
    }

    public override void onSC_UnionInfo(object session, SC_UnionInfo message)
    {
        MethodViewResponse(14, "RtUnionInfo", new ArrayList() { message });
    }

    public override void onSC_ModifyName(object session, SC_ModifyName message)
    {
        MethodViewResponse(2, "RtRenameNickname", new ArrayList() { message });
    }

    public override void onSC_PlayerDetailInfo(object session, SC_PlayerDetailInfo message)
    {
        MethodViewResponse(2, "RtPlayerDetailInfo", new ArrayList() { message });
    }

    /// <summary>
    /// Game chat uses group 7, whereas the friend chat and world chat handlers further down use
    /// group 16.
    /// </summary>
    public override void onSC_GameChat(object session, SC_GameChat message)
    {
        MethodViewResponse(7, "RtChat", new ArrayList() { message });
    }

    public override void onSC_PlayerPowerInfo(object session, SC_PlayerPowerInfo message)
    {
        MethodViewResponse(2, "RtPlayerPowerInfo", new ArrayList() { message });
    }


    /// <summary>
    /// SC_GetStarReward is dropped, and no other handler queues a star reward.
    /// </summary>
    public override void onSC_GetStarReward(object session, SC_GetStarReward message)
    {

    }

    public override void onSC_PlayStageRestart(object session, SC_PlayStageRestart message)
    {
        MethodViewResponse(3, "RtRestartBattle", new ArrayList() { message });
    }

    public override void onSC_RewardList(object session, SC_RewardList message)
    {
        MethodViewResponse(3, "RtRewardList", new ArrayList() { message });
    }

    /// <summary>
    /// Heartbeat replies are queued like any other entry, so a reader sees them interleaved with
    /// game replies.
    /// </summary>
    public override void onSC_SESSION_HB(object session, SC_SESSION_HB message)
    {
        MethodViewResponse(1, "RtHB", new ArrayList() { message });
    }

    public override void onSC_ModifyIconId(object session, SC_ModifyIconId message)
    {
        MethodViewResponse(2, "RtModifyHeadIcon", new ArrayList() { message });
    }

    public override void onSC_ApplyKey(object session, SC_ApplyKey message)
    {
        MethodViewResponse(2, "RtApplyKey", new ArrayList() { message });
    }


    public override void onSC_XiaoMiLogin(object session, SC_XiaoMiLogin message)
    {
        MethodViewResponse(1, "RtXiaomiLogin", new ArrayList() { message });
    }

    /// <summary>
    /// SC_HomePause is queued under group 1 alongside the login and connection replies.
    /// </summary>
    public override void onSC_HomePause(object session, SC_HomePause message)
    {
        MethodViewResponse(1, "RtInOut", new ArrayList() { message });
    }

    public override void onSC_UCLogin(object session, SC_UCLogin message)
    {
        MethodViewResponse(1, "RtUCLogin", new ArrayList() { message });
    }

    public override void onSC_LanguageType(object session, SC_LanguageType message)
    {
        MethodViewResponse(2, "RtLanguageType", new ArrayList() { message });
    }


    public override void onSC_RollSoulBox(object session, SC_RollSoulBox message)
    {
        MethodViewResponse(12, "RT_SpecialLottery", new ArrayList() { message });
    }

    public override void onSC_LinkDevice(object session, SC_LinkDevice message)
    {
        MethodViewResponse(2, "RtLinkSuccess", new ArrayList() { message });
    }

    public override void onSC_WXLogin(object session, SC_WXLogin message)
    {
        MethodViewResponse(1, "RtWXLogin", new ArrayList() { message });
    }
    public override void onSC_FBLogin(object session, SC_FBLogin message)
    {
        MethodViewResponse(1, "RtFBLogin", new ArrayList() { message });
    }

    /// <summary>
    /// The invite-friend reward and code replies use group 15, which only these two handlers use.
    /// </summary>
    public override void onSC_GetInviteFriendReward(object session, SC_GetInviteFriendReward message)
    {
        MethodViewResponse(15, "RtInviteFriendReward", new ArrayList() { message });
    }
    public override void onSC_InviteFriendCDK(object session, SC_InviteFriendCDK message)
    {
        MethodViewResponse(15, "RtInviteFriendCDK", new ArrayList() { message });
    }

    public override void onSC_NotifyIconChanged(object session, SC_NotifyIconChanged message)
    {
        MethodViewResponse(2, "RTiconChanged", new ArrayList() { message });
    }


    /// <summary>
    /// Friend replies use group 16. The world chat and friend link notify handlers below share it.
    /// </summary>
    public override void onSC_FriendLink(object session, SC_FriendLink message)
    {
        MethodViewResponse(16, "RtManageFriend", new ArrayList() { message });
    }

    public override void onSC_FriendLinkChat(object session, SC_FriendLinkChat message)
    {
        MethodViewResponse(16, "RtFriendChat", new ArrayList() { message });
    }

    public override void onSC_FriendLinkList(object session, SC_FriendLinkList message)
    {
        MethodViewResponse(16, "RtFriendList", new ArrayList() { message });
    }





    /// <summary>
    /// The five PvP invite replies use group 17, kept apart from the group 7 match and game
    /// replies.
    /// </summary>
    public override void onSC_PvPInvite(object session, SC_PvPInvite message)
    {
        MethodViewResponse(17, "RtInviteFriendPvp", new ArrayList() { message });
    }

    public override void onSC_PvPInviteCancel(object session, SC_PvPInviteCancel message)
    {
        MethodViewResponse(17, "RtPvpCancel", new ArrayList() { message });
    }

    public override void onSC_PvPInviteNotify(object session, SC_PvPInviteNotify message)
    {
        MethodViewResponse(17, "RtPvpNotity", new ArrayList() { message });
    }

    public override void onSC_PvPInvitePrepare(object session, SC_PvPInvitePrepare message)
    {
        MethodViewResponse(17, "RtPvpPrepare", new ArrayList() { message });
    }

    public override void onSC_PvPInviteReady(object session, SC_PvPInviteReady message)
    {
        MethodViewResponse(17, "RtPvpReady", new ArrayList() { message });
    }

    public override void onSC_WeChatLink(object session, SC_WeChatLink message)
    {
        MethodViewResponse(16, "RtWorldChat", new ArrayList() { message });
    }


    public override void onSC_NotifyFriendLink(object session, SC_NotifyFriendLink message)
    {
        MethodViewResponse(16, "RtNotifyFriendLink", new ArrayList() { message });
    }

    /// <summary>
    /// The billboard reply is queued under group 2 with sub-command "RTNotice".
    /// </summary>
    public override void onSC_BillBoard(object session, SC_BillBoard message)
    {
        MethodViewResponse(2, "RTNotice", new ArrayList() { message });
    }


    /// <summary>
    /// The two charge reward replies use group 12 with the RT_ prefix, like the lottery replies.
    /// </summary>
    public override void onSC_ChargeReward(object session, SC_ChargeReward message)
    {
        MethodViewResponse(12, "RT_ChargeReward", new ArrayList() { message });
    }

    public override void onSC_ChargeRewardTimeLimit(object session, SC_ChargeRewardTimeLimit message)
    {
        MethodViewResponse(12, "RT_ChargeRewardLimit", new ArrayList() { message });
    }

    public override void onSC_SDKLogin(object session, SC_SDKLogin message)
    {
        MethodViewResponse(1, "RtSDKLogin", new ArrayList() { message });
    }

    public override void onSC_Sign(object session, SC_Sign message)
    {
        MethodViewResponse(2, "RtSignInfo", new ArrayList() { message });
    }

    public override void onSC_VIPGold(object session, SC_VIPGold message)
    {
        MethodViewResponse(2, "RtVipGold", new ArrayList() { message });
    }

    /// <summary>
    /// Queues nothing: this reply only writes message.result to the Unity console through
    /// Debug.Log, so a queue reader never sees it.
    /// </summary>
    public override void onSC_SkillAndItemOff(object session, SC_SkillAndItemOff message)
    {
        Debug.Log(message.result);
    }

    public override void onSC_GetBuyGoldRewardList(object session, SC_GetBuyGoldRewardList message)
    {
        MethodViewResponse(2, "RtCardGroup", new ArrayList() { message });
    }

    public override void onSC_StrengthenLevel(object session, SC_StrengthenLevel message)
    {
        MethodViewResponse(2, "RtStrengthenLevel", new ArrayList() { message });
    }

    /// <summary>
    /// Both black market replies use group 12, but their sub-commands differ in form:
    /// "RT_BlackMarketManage" here and "BlackMarketList" with no prefix below.
    /// </summary>
    public override void onSC_BlackMarket(object session, SC_BlackMarket message)
    {
        MethodViewResponse(12, "RT_BlackMarketManage", new ArrayList() { message });
    }

    public override void onSC_BlackMarketlist(object session, SC_BlackMarketlist message)
    {
        MethodViewResponse(12, "BlackMarketList", new ArrayList() { message });
    }

    #region //新手任务
    /// <summary>
    /// The fresh-person and reward mission replies use group 18, which no handler outside this
    /// region uses.
    /// </summary>
    public override void onSC_FreshPersonMission(object session, SC_FreshPersonMission message)
    {
        MethodViewResponse(18, "RtFreshPersonMission", new ArrayList() { message });
    }

    public override void onSC_FreshPersonMissionList(object session, SC_FreshPersonMissionList message)
    {
        MethodViewResponse(18, "RtFreshPersonMissionList", new ArrayList() { message });
    }

    public override void onSC_RewardMission(object session, SC_RewardMission message)
    {
        MethodViewResponse(18, "RtRewardMission", new ArrayList() { message });
    }

    public override void onSC_RewardMissionList(object session, SC_RewardMissionList message)
    {
        MethodViewResponse(18, "RtRewardMissionList", new ArrayList() { message });
    }

    #endregion

    #endregion
}
