/*
 * Turns each incoming message in a VALBEZA.OutStream into a typed object and routes it to a
 * handler. parseMessage reads a two-short header, size first and ID second, then switches on the
 * ID. For each recognised ID it builds the matching message type from the same buffer and passes
 * it, with the unchanged session object, to one abstract on… method. Another set of IDs is matched
 * by empty cases, and any ID not listed falls out of the switch; in both situations nothing more
 * is read here and no handler runs. A concrete subclass supplies the behaviour by implementing
 * every abstract handler.
 */
namespace ProtocolClient
{
	/// <summary>
	/// Abstract base with no fields: all state lives in subclasses or in the session and message
	/// objects they receive. Every on… method is abstract, so a subclass must override all of them
	/// before it can be instantiated, even for messages it ignores; an empty override is enough
	/// there. Adding a new abstract handler therefore forces a change in each concrete subclass.
	/// </summary>
	public abstract class MessageHandler
	{
		/// <summary>
		/// Dispatches one message per call. It only reads from the buffer and forwards the session
		/// without inspecting it, so the session reaches the handler exactly as the caller passed
		/// it. The method is not virtual, so the ID-to-handler table cannot be overridden;
		/// subclasses change behaviour only through the handlers. parseMessage reads and writes no
		/// fields, so two calls share nothing through this base class. No exception is caught here:
		/// a failure while reading the header, building a message or running a handler reaches the
		/// caller, and in the first two cases no handler is called.
		/// </summary>
		public void parseMessage(object session, VALBEZA.OutStream buffer)
		{
			// The header is two signed 16-bit values read in a fixed order: this first one is
			// stored as packet_size, the second as the message ID. Swapping the two reads would
			// make the switch run on the size field instead. packet_size takes no further part in
			// choosing a handler; the choice below depends on MsgID alone.
			short packet_size = buffer.ReadShort();
			// MsgID is a short, so it ranges from -32768 to 32767, and every case label below
			// fits, the largest being 3086. Every label is positive, so a negative MsgID matches
			// no case and the method returns without doing anything.
			short MsgID = buffer.ReadShort();

			// Each handled case follows one pattern: construct the message type named after the
			// handler from the same buffer, then call the handler with it. The constructor runs
			// first because it is an argument to the call, so a message is fully built before its
			// handler sees it. Worked example: header shorts 12 then 276 give MsgID 276, which
			// builds SC_BuyGold and calls onSC_BuyGold(session, message); 12 then 275 hits an
			// empty case and returns; 12 then 600 matches nothing and, with no default branch,
			// also returns without effect.
			switch(MsgID)
			{
			// The first four labels, 235, 231, 226 and 229, are not in numeric order; C# picks a
			// case by value alone, so the order of labels has no effect on which handler runs.
			case 235:
				// ID 235 builds SESSION_HB and calls onSessionHB, while ID 231 below builds
				// SC_SESSION_HB and calls onSC_SESSION_HB; these are two separate message types
				// with two separate handlers.
				onSessionHB(session, new SESSION_HB(buffer));
				break;
			case 231:
				onSC_SESSION_HB(session, new SC_SESSION_HB(buffer));
				break;
			case 226:
				onSC_SESSION_OPEN(session, new SC_SESSION_OPEN(buffer));
				break;
			case 229:
				onSC_SESSION_CLOSE(session, new SC_SESSION_CLOSE(buffer));
				break;
			// IDs 3074 to 3086 form a block well above the rest, which otherwise run from 226 to
			// 515. The handled IDs in it are all even (3074, 3076, 3078, 3080, 3082, 3084, and
			// 3086 further down), while the odd values 3075 to 3085 appear near the end as empty
			// cases.
			case 3074:
				onSC_CheckProtocol(session, new SC_CheckProtocol(buffer));
				break;
			case 3076:
				onSC_Login(session, new SC_Login(buffer));
				break;
			case 3080:
				onSC_XiaoMiLogin(session, new SC_XiaoMiLogin(buffer));
				break;
			case 3082:
				onSC_UCLogin(session, new SC_UCLogin(buffer));
				break;
			case 3084:
				onSC_WXLogin(session, new SC_WXLogin(buffer));
				break;
			case 3078:
				onSC_QuickLogin(session, new SC_QuickLogin(buffer));
				break;
			// In this stretch the handled IDs are 257, 259, 261, 264, 265, 267, 269 and 271, and
			// the gaps between them, 258, 260, 262, 263, 266, 268 and 270, are filled by empty
			// cases near the end.
			case 257:
				onSC_NewAccount(session, new SC_NewAccount(buffer));
				break;
			case 259:
				onSC_QuickNewAccount(session, new SC_QuickNewAccount(buffer));
				break;
			case 261:
				onSC_RoleList(session, new SC_RoleList(buffer));
				break;
			case 264:
				onSC_LanguageType(session, new SC_LanguageType(buffer));
				break;
			case 265:
				onSC_CreateRole(session, new SC_CreateRole(buffer));
				break;
			case 267:
				onSC_EnterGame(session, new SC_EnterGame(buffer));
				break;
			case 269:
				onSC_ForgotPassword(session, new SC_ForgotPassword(buffer));
				break;
			case 271:
				onSC_ChangePassword(session, new SC_ChangePassword(buffer));
				break;
			// 227 sits between 271 and 274 instead of next to the other low IDs. Moving it would
			// change nothing, but C# rejects a second case with the same value, so a new case must
			// use an ID that is not already listed among either the handled or the empty cases.
			case 227:
				onSC_NOTIFY(session, new SC_NOTIFY(buffer));
				break;
			case 274:
				onSC_BuyGoldList(session, new SC_BuyGoldList(buffer));
				break;
			case 276:
				onSC_BuyGold(session, new SC_BuyGold(buffer));
				break;
			case 277:
				onSC_NewMailNotify(session, new SC_NewMailNotify(buffer));
				break;
			case 279:
				onSC_MailList(session, new SC_MailList(buffer));
				break;
			case 281:
				onSC_ReadMail(session, new SC_ReadMail(buffer));
				break;
			case 283:
				onSC_GetMailAttachment(session, new SC_GetMailAttachment(buffer));
				break;
			case 285:
				onSC_DeleteMail(session, new SC_DeleteMail(buffer));
				break;
			case 286:
				onSC_OnCurrencyChange(session, new SC_OnCurrencyChange(buffer));
				break;
			case 288:
				onSC_RoleDetail(session, new SC_RoleDetail(buffer));
				break;
			case 290:
				onSC_SkillDetail(session, new SC_SkillDetail(buffer));
				break;
			case 292:
				onSC_ListSkills(session, new SC_ListSkills(buffer));
				break;
			case 294:
				onSC_AvatarItemOn(session, new SC_AvatarItemOn(buffer));
				break;
			case 296:
				onSC_AvatarItemOff(session, new SC_AvatarItemOff(buffer));
				break;
			// IDs 297 to 307 are handled one after another except for 300 and 303, which appear
			// among the empty cases.
			case 297:
				onSC_PvPMatchStart(session, new SC_PvPMatchStart(buffer));
				break;
			case 298:
				onSC_GameStart(session, new SC_GameStart(buffer));
				break;
			case 299:
				onSC_GameTurn(session, new SC_GameTurn(buffer));
				break;
			case 301:
				onSC_GameUseSkill(session, new SC_GameUseSkill(buffer));
				break;
			case 302:
				onSC_GameTurnTimeOut(session, new SC_GameTurnTimeOut(buffer));
				break;
			case 304:
				onSC_GameMove(session, new SC_GameMove(buffer));
				break;
			case 305:
				onSC_GameDamage(session, new SC_GameDamage(buffer));
				break;
			case 306:
				onSC_GameCellClear(session, new SC_GameCellClear(buffer));
				break;
			case 307:
				onSC_GameOver(session, new SC_GameOver(buffer));
				break;
			case 309:
				onSC_PvPJoin(session, new SC_PvPJoin(buffer));
				break;
			case 310:
				onSC_PvPMatch(session, new SC_PvPMatch(buffer));
				break;
			case 312:
				onSC_ListChapter(session, new SC_ListChapter(buffer));
				break;
			case 314:
				onSC_ListScene(session, new SC_ListScene(buffer));
				break;
			case 316:
				onSC_ListStage(session, new SC_ListStage(buffer));
				break;
			case 318:
				onSC_ListStageByChapter(session, new SC_ListStageByChapter(buffer));
				break;
			case 320:
				onSC_PlayStage(session, new SC_PlayStage(buffer));
				break;
			case 322:
				onSC_PlayStageRestart(session, new SC_PlayStageRestart(buffer));
				break;
			case 324:
				onSC_Bag(session, new SC_Bag(buffer));
				break;
			case 326:
				onSC_UseBagItem(session, new SC_UseBagItem(buffer));
				break;
			case 328:
				onSC_SellItems(session, new SC_SellItems(buffer));
				break;
			case 329:
				onSC_GetItems(session, new SC_GetItems(buffer));
				break;
			case 331:
				onSC_ShowForgeDetail(session, new SC_ShowForgeDetail(buffer));
				break;
			case 333:
				onSC_Forge(session, new SC_Forge(buffer));
				break;
			case 335:
				onSC_HomePause(session, new SC_HomePause(buffer));
				break;
			case 337:
				onSC_ForgeList(session, new SC_ForgeList(buffer));
				break;
			case 339:
				onSC_SliverExchangeList(session, new SC_SliverExchangeList(buffer));
				break;
			case 341:
				onSC_SliverExchange(session, new SC_SliverExchange(buffer));
				break;
			case 343:
				onSC_PowerExchangeList(session, new SC_PowerExchangeList(buffer));
				break;
			case 345:
				onSC_PowerExchange(session, new SC_PowerExchange(buffer));
				break;
			// 346, 347, 348 and 349 are four consecutive handled IDs; 350 after them is an empty
			// case.
			case 346:
				onSC_NotifyGetExp(session, new SC_NotifyGetExp(buffer));
				break;
			case 347:
				onSC_NotifyGetPower(session, new SC_NotifyGetPower(buffer));
				break;
			case 348:
				onSC_NotifyGetBuff(session, new SC_NotifyGetBuff(buffer));
				break;
			case 349:
				onSC_NotifyGetEquip(session, new SC_NotifyGetEquip(buffer));
				break;
			case 351:
				onSC_EquipBag(session, new SC_EquipBag(buffer));
				break;
			case 353:
				onSC_EquipDetail(session, new SC_EquipDetail(buffer));
				break;
			case 355:
				onSC_SynthesisItem(session, new SC_SynthesisItem(buffer));
				break;
			case 357:
				onSC_StrengthenEquip(session, new SC_StrengthenEquip(buffer));
				break;
			case 359:
				onSC_FinishStage(session, new SC_FinishStage(buffer));
				break;
			case 361:
				onSC_SkillOn(session, new SC_SkillOn(buffer));
				break;
			case 363:
				onSC_SkillOff(session, new SC_SkillOff(buffer));
				break;
			case 365:
				onSC_MySkillSlotList(session, new SC_MySkillSlotList(buffer));
				break;
			case 367:
				onSC_MySkills(session, new SC_MySkills(buffer));
				break;
			case 368:
				onSC_NotifyLevelUp(session, new SC_NotifyLevelUp(buffer));
				break;
			case 370:
				onSC_QuickFinishStage(session, new SC_QuickFinishStage(buffer));
				break;
			case 372:
				onSC_SellEquips(session, new SC_SellEquips(buffer));
				break;
			case 374:
				onSC_OneKeyForge(session, new SC_OneKeyForge(buffer));
				break;
			case 376:
				onSC_WeekSignNum(session, new SC_WeekSignNum(buffer));
				break;
			case 378:
				onSC_MonthSignNum(session, new SC_MonthSignNum(buffer));
				break;
			case 379:
				onSC_GameBoardReset(session, new SC_GameBoardReset(buffer));
				break;
			case 381:
				onSC_NormalTaskList(session, new SC_NormalTaskList(buffer));
				break;
			case 383:
				onSC_NormalTaskGetPrize(session, new SC_NormalTaskGetPrize(buffer));
				break;
			case 385:
				onSC_DayTaskRand(session, new SC_DayTaskRand(buffer));
				break;
			case 387:
				onSC_DayTaskList(session, new SC_DayTaskList(buffer));
				break;
			case 389:
				onSC_DayTaskGetPrize(session, new SC_DayTaskGetPrize(buffer));
				break;
			case 391:
				onSC_SpecDayTaskGetPrize(session, new SC_SpecDayTaskGetPrize(buffer));
				break;
			case 393:
				onSC_GetGuideStep(session, new SC_GetGuideStep(buffer));
				break;
			case 395:
				onSC_SaveGuideStep(session, new SC_SaveGuideStep(buffer));
				break;
			case 397:
				onSC_GenNickname(session, new SC_GenNickname(buffer));
				break;
			case 399:
				onSC_ForgeHistory(session, new SC_ForgeHistory(buffer));
				break;
			case 401:
				onSC_ChapterRewardList(session, new SC_ChapterRewardList(buffer));
				break;
			case 403:
				onSC_RewardList(session, new SC_RewardList(buffer));
				break;
			case 405:
				onSC_GetChapterReward(session, new SC_GetChapterReward(buffer));
				break;
			case 407:
				onSC_StageInfo(session, new SC_StageInfo(buffer));
				break;
			case 409:
				onSC_PlayerPowerInfo(session, new SC_PlayerPowerInfo(buffer));
				break;
			case 411:
				onSC_PlayerFCRanking(session, new SC_PlayerFCRanking(buffer));
				break;
			case 413:
				onSC_PlayerDetailInfo(session, new SC_PlayerDetailInfo(buffer));
				break;
			case 415:
				onSC_GameQuit(session, new SC_GameQuit(buffer));
				break;
			case 417:
				onSC_PvPQuit(session, new SC_PvPQuit(buffer));
				break;
			case 419:
				onSC_RollLotteryInfo(session, new SC_RollLotteryInfo(buffer));
				break;
			case 421:
				onSC_RollLottery(session, new SC_RollLottery(buffer));
				break;
			case 423:
				onSC_VipFunction(session, new SC_VipFunction(buffer));
				break;
			case 425:
				onSC_VipInfo(session, new SC_VipInfo(buffer));
				break;
			case 427:
				onSC_CreateUnion(session, new SC_CreateUnion(buffer));
				break;
			case 429:
				onSC_PlayerUnionFunction(session, new SC_PlayerUnionFunction(buffer));
				break;
			case 431:
				onSC_UnionInfo(session, new SC_UnionInfo(buffer));
				break;
			case 433:
				onSC_UnionFunction(session, new SC_UnionFunction(buffer));
				break;
			case 435:
				onSC_PlayerDetail(session, new SC_PlayerDetail(buffer));
				break;
			// From here the handled IDs follow no single parity: 436, 439, 441, 442, 444, 445, 447
			// and 450 are handled, while 437, 438, 440, 443, 446, 448 and 449 are empty cases.
			case 436:
				onSC_PvPMatchNotifyReconnect(session, new SC_PvPMatchNotifyReconnect(buffer));
				break;
			case 439:
				onSC_PVPInfo(session, new SC_PVPInfo(buffer));
				break;
			case 441:
				onSC_NotifyList(session, new SC_NotifyList(buffer));
				break;
			case 442:
				onSC_PvPMatchEnd(session, new SC_PvPMatchEnd(buffer));
				break;
			case 444:
				onSC_PvPLottery(session, new SC_PvPLottery(buffer));
				break;
			case 445:
				onSC_NotifyPaymentDone(session, new SC_NotifyPaymentDone(buffer));
				break;
			case 447:
				onSC_ChangeAvatarSkillSet(session, new SC_ChangeAvatarSkillSet(buffer));
				break;
			case 450:
				onSC_ModifyName(session, new SC_ModifyName(buffer));
				break;
			case 452:
				onSC_ModifyIconId(session, new SC_ModifyIconId(buffer));
				break;
			case 454:
				onSC_GameChat(session, new SC_GameChat(buffer));
				break;
			case 456:
				onSC_GetStarReward(session, new SC_GetStarReward(buffer));
				break;
			case 458:
				onSC_ApplyKey(session, new SC_ApplyKey(buffer));
				break;
			case 460:
				onSC_RollSoulBox(session, new SC_RollSoulBox(buffer));
				break;
			case 462:
				onSC_LinkDevice(session, new SC_LinkDevice(buffer));
				break;
			case 464:
				onSC_InviteFriendCDK(session, new SC_InviteFriendCDK(buffer));
				break;
			case 466:
				onSC_GetInviteFriendReward(session, new SC_GetInviteFriendReward(buffer));
				break;
			// 3086 is handled here, between 466 and 467, although the rest of its block, 3074 to
			// 3084, is near the top. The switch matches on value, so this placement changes
			// nothing, and onSC_FBLogin is declared at the matching position below.
			case 3086:
				onSC_FBLogin(session, new SC_FBLogin(buffer));
				break;
			case 467:
				onSC_NotifyIconChanged(session, new SC_NotifyIconChanged(buffer));
				break;
			case 469:
				onSC_PvPInvite(session, new SC_PvPInvite(buffer));
				break;
			case 471:
				onSC_PvPInviteCancel(session, new SC_PvPInviteCancel(buffer));
				break;
			case 472:
				onSC_PvPInviteNotify(session, new SC_PvPInviteNotify(buffer));
				break;
			case 474:
				onSC_PvPInvitePrepare(session, new SC_PvPInvitePrepare(buffer));
				break;
			case 477:
				onSC_FriendLink(session, new SC_FriendLink(buffer));
				break;
			case 478:
				onSC_NotifyFriendLink(session, new SC_NotifyFriendLink(buffer));
				break;
			case 480:
				onSC_FriendLinkList(session, new SC_FriendLinkList(buffer));
				break;
			case 482:
				onSC_FriendLinkChat(session, new SC_FriendLinkChat(buffer));
				break;
			case 484:
				onSC_WeChatLink(session, new SC_WeChatLink(buffer));
				break;
			case 485:
				onSC_PvPInviteReady(session, new SC_PvPInviteReady(buffer));
				break;
			case 487:
				onSC_BillBoard(session, new SC_BillBoard(buffer));
				break;
			case 489:
				onSC_ChargeReward(session, new SC_ChargeReward(buffer));
				break;
			case 491:
				onSC_ChargeRewardTimeLimit(session, new SC_ChargeRewardTimeLimit(buffer));
				break;
			case 493:
				onSC_SDKLogin(session, new SC_SDKLogin(buffer));
				break;
			case 495:
				onSC_VIPGold(session, new SC_VIPGold(buffer));
				break;
			case 497:
				onSC_Sign(session, new SC_Sign(buffer));
				break;
			case 499:
				onSC_SkillAndItemOff(session, new SC_SkillAndItemOff(buffer));
				break;
			case 501:
				onSC_GetBuyGoldRewardList(session, new SC_GetBuyGoldRewardList(buffer));
				break;
			case 503:
				onSC_StrengthenLevel(session, new SC_StrengthenLevel(buffer));
				break;
			case 505:
				onSC_BlackMarketlist(session, new SC_BlackMarketlist(buffer));
				break;
			case 507:
				onSC_BlackMarket(session, new SC_BlackMarket(buffer));
				break;
			case 509:
				onSC_RewardMission(session, new SC_RewardMission(buffer));
				break;
			case 511:
				onSC_RewardMissionList(session, new SC_RewardMissionList(buffer));
				break;
			case 513:
				onSC_FreshPersonMission(session, new SC_FreshPersonMission(buffer));
				break;
			// 515 is the highest handled ID below the 3000 block; no handled case follows this
			// one.
			case 515:
				onSC_FreshPersonMissionList(session, new SC_FreshPersonMissionList(buffer));
				break;
			// The cases from here to the end match an ID but do nothing: no message object is
			// built, parseMessage reads nothing beyond the two header shorts, and no handler is
			// called. The effect is the same as for an ID not listed at all, since the switch has
			// no default branch. To start handling one of these IDs, remove its empty case when
			// adding the new one, because two labels with the same value do not compile.
			case 228: break;
			case 230: break;
			case 236: break;
			case 237: break;
			case 238: break;
			case 239: break;
			case 240: break;
			case 241: break;
			case 242: break;
			case 243: break;
			case 244: break;
			case 245: break;
			case 246: break;
			case 247: break;
			case 248: break;
			case 249: break;
			case 250: break;
			case 251: break;
			case 252: break;
			case 253: break;
			case 254: break;
			case 255: break;
			case 256: break;
			case 258: break;
			case 260: break;
			case 262: break;
			case 263: break;
			case 266: break;
			case 268: break;
			case 270: break;
			case 272: break;
			case 273: break;
			case 275: break;
			case 278: break;
			case 280: break;
			case 282: break;
			case 284: break;
			case 287: break;
			case 289: break;
			case 291: break;
			case 293: break;
			case 295: break;
			// 300 and 303 are the only gaps among the handled IDs 297 to 307.
			case 300: break;
			case 303: break;
			case 308: break;
			case 311: break;
			case 313: break;
			case 315: break;
			case 317: break;
			case 319: break;
			case 321: break;
			case 323: break;
			case 325: break;
			case 327: break;
			case 330: break;
			case 332: break;
			case 334: break;
			case 336: break;
			case 338: break;
			case 340: break;
			case 342: break;
			case 344: break;
			case 350: break;
			case 352: break;
			case 354: break;
			case 356: break;
			case 358: break;
			case 360: break;
			case 362: break;
			case 364: break;
			case 366: break;
			case 369: break;
			case 371: break;
			case 373: break;
			case 375: break;
			case 377: break;
			case 380: break;
			case 382: break;
			case 384: break;
			case 386: break;
			case 388: break;
			case 390: break;
			case 392: break;
			case 394: break;
			case 396: break;
			case 398: break;
			case 400: break;
			case 402: break;
			case 404: break;
			case 406: break;
			case 408: break;
			case 410: break;
			case 412: break;
			case 414: break;
			case 416: break;
			case 418: break;
			case 420: break;
			case 422: break;
			case 424: break;
			case 426: break;
			case 428: break;
			case 430: break;
			case 432: break;
			case 434: break;
			// 437 and 438 are empty cases between the handled 436 and 439.
			case 437: break;
			case 438: break;
			case 440: break;
			case 443: break;
			case 446: break;
			case 448: break;
			case 449: break;
			case 451: break;
			case 453: break;
			case 455: break;
			case 457: break;
			case 459: break;
			case 461: break;
			case 463: break;
			case 465: break;
			case 468: break;
			case 470: break;
			case 473: break;
			case 475: break;
			case 476: break;
			case 479: break;
			case 481: break;
			case 483: break;
			case 486: break;
			case 488: break;
			case 490: break;
			case 492: break;
			case 494: break;
			case 496: break;
			case 498: break;
			case 500: break;
			case 502: break;
			case 504: break;
			case 506: break;
			case 508: break;
			case 510: break;
			case 512: break;
			case 514: break;
			// The odd IDs 3075 through 3085 are matched and ignored in the same way as the smaller
			// empty cases; 3086 is not among them because it is handled above.
			case 3075: break;
			case 3077: break;
			case 3079: break;
			case 3081: break;
			case 3083: break;
			// After the last label the switch ends and parseMessage returns void, so callers learn
			// the outcome only through whatever the chosen handler does with the session or the
			// message.
			case 3085: break;
			}
		}
		
		/// <summary>
		/// Each abstract handler receives the session object exactly as passed to parseMessage and
		/// the message built from the buffer for its ID. The session parameter is typed object, so
		/// an implementation that needs a particular session type has to cast it. These
		/// declarations follow the same order as the cases in parseMessage, so a handler can be
		/// lined up with its ID by position.
		/// </summary>
		public abstract void onSessionHB(object session, SESSION_HB message);
		public abstract void onSC_SESSION_HB(object session, SC_SESSION_HB message);
		public abstract void onSC_SESSION_OPEN(object session, SC_SESSION_OPEN message);
		public abstract void onSC_SESSION_CLOSE(object session, SC_SESSION_CLOSE message);
		/// <summary>
		/// The six handlers from onSC_CheckProtocol to onSC_QuickLogin serve IDs 3074, 3076, 3080,
		/// 3082, 3084 and 3078, in that order, matching the order of their cases.
		/// </summary>
		public abstract void onSC_CheckProtocol(object session, SC_CheckProtocol message);
		public abstract void onSC_Login(object session, SC_Login message);
		public abstract void onSC_XiaoMiLogin(object session, SC_XiaoMiLogin message);
		public abstract void onSC_UCLogin(object session, SC_UCLogin message);
		public abstract void onSC_WXLogin(object session, SC_WXLogin message);
		public abstract void onSC_QuickLogin(object session, SC_QuickLogin message);
		public abstract void onSC_NewAccount(object session, SC_NewAccount message);
		public abstract void onSC_QuickNewAccount(object session, SC_QuickNewAccount message);
		public abstract void onSC_RoleList(object session, SC_RoleList message);
		public abstract void onSC_LanguageType(object session, SC_LanguageType message);
		public abstract void onSC_CreateRole(object session, SC_CreateRole message);
		public abstract void onSC_EnterGame(object session, SC_EnterGame message);
		public abstract void onSC_ForgotPassword(object session, SC_ForgotPassword message);
		public abstract void onSC_ChangePassword(object session, SC_ChangePassword message);
		/// <summary>
		/// onSC_NOTIFY serves ID 227, the one low ID listed after 271 in the switch, so its
		/// declaration sits between onSC_ChangePassword and onSC_BuyGoldList.
		/// </summary>
		public abstract void onSC_NOTIFY(object session, SC_NOTIFY message);
		public abstract void onSC_BuyGoldList(object session, SC_BuyGoldList message);
		public abstract void onSC_BuyGold(object session, SC_BuyGold message);
		public abstract void onSC_NewMailNotify(object session, SC_NewMailNotify message);
		public abstract void onSC_MailList(object session, SC_MailList message);
		public abstract void onSC_ReadMail(object session, SC_ReadMail message);
		public abstract void onSC_GetMailAttachment(object session, SC_GetMailAttachment message);
		public abstract void onSC_DeleteMail(object session, SC_DeleteMail message);
		public abstract void onSC_OnCurrencyChange(object session, SC_OnCurrencyChange message);
		public abstract void onSC_RoleDetail(object session, SC_RoleDetail message);
		public abstract void onSC_SkillDetail(object session, SC_SkillDetail message);
		public abstract void onSC_ListSkills(object session, SC_ListSkills message);
		public abstract void onSC_AvatarItemOn(object session, SC_AvatarItemOn message);
		public abstract void onSC_AvatarItemOff(object session, SC_AvatarItemOff message);
		/// <summary>
		/// onSC_PvPMatchStart through onSC_GameOver serve IDs 297 to 307 except 300 and 303. A
		/// handler for either of those two IDs would need a case replacing the empty one, an
		/// abstract declaration here, and an implementation in every concrete subclass.
		/// </summary>
		public abstract void onSC_PvPMatchStart(object session, SC_PvPMatchStart message);
		public abstract void onSC_GameStart(object session, SC_GameStart message);
		public abstract void onSC_GameTurn(object session, SC_GameTurn message);
		public abstract void onSC_GameUseSkill(object session, SC_GameUseSkill message);
		public abstract void onSC_GameTurnTimeOut(object session, SC_GameTurnTimeOut message);
		public abstract void onSC_GameMove(object session, SC_GameMove message);
		public abstract void onSC_GameDamage(object session, SC_GameDamage message);
		public abstract void onSC_GameCellClear(object session, SC_GameCellClear message);
		public abstract void onSC_GameOver(object session, SC_GameOver message);
		public abstract void onSC_PvPJoin(object session, SC_PvPJoin message);
		public abstract void onSC_PvPMatch(object session, SC_PvPMatch message);
		public abstract void onSC_ListChapter(object session, SC_ListChapter message);
		public abstract void onSC_ListScene(object session, SC_ListScene message);
		public abstract void onSC_ListStage(object session, SC_ListStage message);
		public abstract void onSC_ListStageByChapter(object session, SC_ListStageByChapter message);
		public abstract void onSC_PlayStage(object session, SC_PlayStage message);
		public abstract void onSC_PlayStageRestart(object session, SC_PlayStageRestart message);
		public abstract void onSC_Bag(object session, SC_Bag message);
		public abstract void onSC_UseBagItem(object session, SC_UseBagItem message);
		public abstract void onSC_SellItems(object session, SC_SellItems message);
		public abstract void onSC_GetItems(object session, SC_GetItems message);
		public abstract void onSC_ShowForgeDetail(object session, SC_ShowForgeDetail message);
		public abstract void onSC_Forge(object session, SC_Forge message);
		public abstract void onSC_HomePause(object session, SC_HomePause message);
		public abstract void onSC_ForgeList(object session, SC_ForgeList message);
		public abstract void onSC_SliverExchangeList(object session, SC_SliverExchangeList message);
		public abstract void onSC_SliverExchange(object session, SC_SliverExchange message);
		public abstract void onSC_PowerExchangeList(object session, SC_PowerExchangeList message);
		public abstract void onSC_PowerExchange(object session, SC_PowerExchange message);
		/// <summary>
		/// onSC_NotifyGetExp through onSC_NotifyGetEquip serve the consecutive IDs 346 to 349.
		/// </summary>
		public abstract void onSC_NotifyGetExp(object session, SC_NotifyGetExp message);
		public abstract void onSC_NotifyGetPower(object session, SC_NotifyGetPower message);
		public abstract void onSC_NotifyGetBuff(object session, SC_NotifyGetBuff message);
		public abstract void onSC_NotifyGetEquip(object session, SC_NotifyGetEquip message);
		public abstract void onSC_EquipBag(object session, SC_EquipBag message);
		public abstract void onSC_EquipDetail(object session, SC_EquipDetail message);
		public abstract void onSC_SynthesisItem(object session, SC_SynthesisItem message);
		public abstract void onSC_StrengthenEquip(object session, SC_StrengthenEquip message);
		public abstract void onSC_FinishStage(object session, SC_FinishStage message);
		public abstract void onSC_SkillOn(object session, SC_SkillOn message);
		public abstract void onSC_SkillOff(object session, SC_SkillOff message);
		public abstract void onSC_MySkillSlotList(object session, SC_MySkillSlotList message);
		public abstract void onSC_MySkills(object session, SC_MySkills message);
		public abstract void onSC_NotifyLevelUp(object session, SC_NotifyLevelUp message);
		public abstract void onSC_QuickFinishStage(object session, SC_QuickFinishStage message);
		public abstract void onSC_SellEquips(object session, SC_SellEquips message);
		public abstract void onSC_OneKeyForge(object session, SC_OneKeyForge message);
		public abstract void onSC_WeekSignNum(object session, SC_WeekSignNum message);
		public abstract void onSC_MonthSignNum(object session, SC_MonthSignNum message);
		/// <summary>
		/// onSC_GameBoardReset serves ID 379, which lies between the handled 378 and 381; 380 is an
		/// empty case.
		/// </summary>
		public abstract void onSC_GameBoardReset(object session, SC_GameBoardReset message);
		public abstract void onSC_NormalTaskList(object session, SC_NormalTaskList message);
		public abstract void onSC_NormalTaskGetPrize(object session, SC_NormalTaskGetPrize message);
		public abstract void onSC_DayTaskRand(object session, SC_DayTaskRand message);
		public abstract void onSC_DayTaskList(object session, SC_DayTaskList message);
		public abstract void onSC_DayTaskGetPrize(object session, SC_DayTaskGetPrize message);
		public abstract void onSC_SpecDayTaskGetPrize(object session, SC_SpecDayTaskGetPrize message);
		public abstract void onSC_GetGuideStep(object session, SC_GetGuideStep message);
		public abstract void onSC_SaveGuideStep(object session, SC_SaveGuideStep message);
		public abstract void onSC_GenNickname(object session, SC_GenNickname message);
		public abstract void onSC_ForgeHistory(object session, SC_ForgeHistory message);
		public abstract void onSC_ChapterRewardList(object session, SC_ChapterRewardList message);
		public abstract void onSC_RewardList(object session, SC_RewardList message);
		public abstract void onSC_GetChapterReward(object session, SC_GetChapterReward message);
		public abstract void onSC_StageInfo(object session, SC_StageInfo message);
		public abstract void onSC_PlayerPowerInfo(object session, SC_PlayerPowerInfo message);
		public abstract void onSC_PlayerFCRanking(object session, SC_PlayerFCRanking message);
		public abstract void onSC_PlayerDetailInfo(object session, SC_PlayerDetailInfo message);
		public abstract void onSC_GameQuit(object session, SC_GameQuit message);
		public abstract void onSC_PvPQuit(object session, SC_PvPQuit message);
		public abstract void onSC_RollLotteryInfo(object session, SC_RollLotteryInfo message);
		public abstract void onSC_RollLottery(object session, SC_RollLottery message);
		public abstract void onSC_VipFunction(object session, SC_VipFunction message);
		public abstract void onSC_VipInfo(object session, SC_VipInfo message);
		public abstract void onSC_CreateUnion(object session, SC_CreateUnion message);
		public abstract void onSC_PlayerUnionFunction(object session, SC_PlayerUnionFunction message);
		public abstract void onSC_UnionInfo(object session, SC_UnionInfo message);
		public abstract void onSC_UnionFunction(object session, SC_UnionFunction message);
		public abstract void onSC_PlayerDetail(object session, SC_PlayerDetail message);
		/// <summary>
		/// onSC_PvPMatchNotifyReconnect serves ID 436, the first of the stretch where handled and
		/// empty IDs no longer alternate by parity.
		/// </summary>
		public abstract void onSC_PvPMatchNotifyReconnect(object session, SC_PvPMatchNotifyReconnect message);
		public abstract void onSC_PVPInfo(object session, SC_PVPInfo message);
		public abstract void onSC_NotifyList(object session, SC_NotifyList message);
		public abstract void onSC_PvPMatchEnd(object session, SC_PvPMatchEnd message);
		public abstract void onSC_PvPLottery(object session, SC_PvPLottery message);
		public abstract void onSC_NotifyPaymentDone(object session, SC_NotifyPaymentDone message);
		public abstract void onSC_ChangeAvatarSkillSet(object session, SC_ChangeAvatarSkillSet message);
		public abstract void onSC_ModifyName(object session, SC_ModifyName message);
		public abstract void onSC_ModifyIconId(object session, SC_ModifyIconId message);
		public abstract void onSC_GameChat(object session, SC_GameChat message);
		public abstract void onSC_GetStarReward(object session, SC_GetStarReward message);
		public abstract void onSC_ApplyKey(object session, SC_ApplyKey message);
		public abstract void onSC_RollSoulBox(object session, SC_RollSoulBox message);
		public abstract void onSC_LinkDevice(object session, SC_LinkDevice message);
		public abstract void onSC_InviteFriendCDK(object session, SC_InviteFriendCDK message);
		public abstract void onSC_GetInviteFriendReward(object session, SC_GetInviteFriendReward message);
		/// <summary>
		/// onSC_FBLogin serves ID 3086 and is declared here, between the handlers for 466 and 467,
		/// because its case sits at that point in the switch.
		/// </summary>
		public abstract void onSC_FBLogin(object session, SC_FBLogin message);
		public abstract void onSC_NotifyIconChanged(object session, SC_NotifyIconChanged message);
		public abstract void onSC_PvPInvite(object session, SC_PvPInvite message);
		public abstract void onSC_PvPInviteCancel(object session, SC_PvPInviteCancel message);
		public abstract void onSC_PvPInviteNotify(object session, SC_PvPInviteNotify message);
		public abstract void onSC_PvPInvitePrepare(object session, SC_PvPInvitePrepare message);
		public abstract void onSC_FriendLink(object session, SC_FriendLink message);
		public abstract void onSC_NotifyFriendLink(object session, SC_NotifyFriendLink message);
		public abstract void onSC_FriendLinkList(object session, SC_FriendLinkList message);
		public abstract void onSC_FriendLinkChat(object session, SC_FriendLinkChat message);
		public abstract void onSC_WeChatLink(object session, SC_WeChatLink message);
		public abstract void onSC_PvPInviteReady(object session, SC_PvPInviteReady message);
		public abstract void onSC_BillBoard(object session, SC_BillBoard message);
		public abstract void onSC_ChargeReward(object session, SC_ChargeReward message);
		public abstract void onSC_ChargeRewardTimeLimit(object session, SC_ChargeRewardTimeLimit message);
		public abstract void onSC_SDKLogin(object session, SC_SDKLogin message);
		public abstract void onSC_VIPGold(object session, SC_VIPGold message);
		public abstract void onSC_Sign(object session, SC_Sign message);
		public abstract void onSC_SkillAndItemOff(object session, SC_SkillAndItemOff message);
		public abstract void onSC_GetBuyGoldRewardList(object session, SC_GetBuyGoldRewardList message);
		public abstract void onSC_StrengthenLevel(object session, SC_StrengthenLevel message);
		public abstract void onSC_BlackMarketlist(object session, SC_BlackMarketlist message);
		public abstract void onSC_BlackMarket(object session, SC_BlackMarket message);
		public abstract void onSC_RewardMission(object session, SC_RewardMission message);
		public abstract void onSC_RewardMissionList(object session, SC_RewardMissionList message);
		public abstract void onSC_FreshPersonMission(object session, SC_FreshPersonMission message);
		/// <summary>
		/// onSC_FreshPersonMissionList serves ID 515, the last handled case. A handler declared
		/// after it without a matching case in parseMessage would compile but never be called from
		/// this class.
		/// </summary>
		public abstract void onSC_FreshPersonMissionList(object session, SC_FreshPersonMissionList message);
	}
}
