/*
 * Sends the client's chapter and stage (PVE) requests and applies the server's replies. Each
 * request method fills a protocol message, serializes it with Message.ToBytes and sends it through
 * LoginService.CurrentService().SendCmd. Each Rt method takes the matching reply type and, for
 * most replies, acts only when result is 0, passing data to Main.data, Main.scene UI pages or
 * Main.guide. Two replies, the stage list by chapter and the reward list, also call
 * Main.scene.loading.CountCmd when a loading scene exists.
 */
using UnityEngine;
using ProtocolClient;
using static NetService;
using static DefFight;
using static PVEDef;
using VALBEZA;

public class CmdChapter:CmdBase
{

	public CmdChapter ()
	{
	}

	public void GetList ()
	{
		CS_ListChapter send = new CS_ListChapter ();
		Message mess = new Message (send);
		byte[] sendBuff = mess.ToBytes ();
		LoginService.CurrentService ().SendCmd (sendBuff);
	}
	public void RtGetList(SC_ListChapter _buff)
	{
	}

	public void GetSceneList(int _chapterID)
	{
		CS_ListScene send = new CS_ListScene ();
		send.chapaterId = _chapterID;
		Message mess = new Message (send);
		byte[] sendBuff = mess.ToBytes ();
		LoginService.CurrentService ().SendCmd (sendBuff);
	}
	public void RtGetSceneList(SC_ListScene _buff)
	{
		if (_buff.result == 0)
		{
		}
	}

	public void GetBattleList(int _sceneID)
	{
		CS_ListStage send = new CS_ListStage ();
		send.sceneId = _sceneID;
		Message mess = new Message (send);
		byte[] sendBuff = mess.ToBytes ();
		LoginService.CurrentService ().SendCmd (sendBuff);
	}
	public void RtGetBattleList(SC_ListStage _buff)
	{
		if (_buff.result == 0)
		{
		}
	}

	public void GetBattleListByChapterID()
	{
		CS_ListStageByChapter send = new CS_ListStageByChapter ();
		// The chapter id is fixed at 1, so this requests chapter 1's stages whatever the caller's
		// context.
		send.chapaterId = 1;
		Message mess = new Message (send);
		byte[] sendBuff = mess.ToBytes ();
		LoginService.CurrentService ().SendCmd (sendBuff);
	}
	public void RtGetBattleListByChapterID(SC_ListStageByChapter _buff)
	{
		if (_buff.result == 0)
		{
			// If chapter data is absent the list is dropped, but the loading counter below still
			// advances so loading is not held up by this reply.
			if( Main.data.chapter != null )
				Main.data.chapter.SaveBattleData( _buff.list );
			if (Main.scene.loading != null) {
				Main.scene.loading.CountCmd();
			}
		}
		else
		{
		}
	}

	public void PlayerBattle(int _battleID)
	{
		CS_PlayStage send = new CS_PlayStage ();
		send.stageId = _battleID;
		Message mess = new Message (send);
		byte[] sendBuff = mess.ToBytes ();
		LoginService.CurrentService ().SendCmd (sendBuff);
	}
	public void RtPlayerBattle(SC_PlayStage _buff)
	{
		if (_buff.result == 0)
		{
			// When Main.data is missing, the stage data is not stored and the PVE page is instead
			// told it may enter a stage again.
			if ( Main.data != null )
			{
				Main.data.readyFight.SetBattleData( _buff );
			}
			else
			{
				Main.scene.ui.pagePve.SetEnterStage( true );
			}
		}
		else
		{
			// The alert text starts with language entry 1001 and appends a reason: entries 1002 to
			// 1004 for results -2 to -4, otherwise the raw code, so a result of -7 shows entry
			// 1001 followed by "-7".
			ConfigLanguage language = Main.config.language;
			string txt1 = language.GetInfoByIndex( 1001 );
			if( _buff.result == -2 )
				txt1 += language.GetInfoByIndex( 1002 );
			else if( _buff.result == -3 )
				txt1 += language.GetInfoByIndex( 1003 );
			else if( _buff.result == -4 )
				txt1 += language.GetInfoByIndex( 1004 );
			else 
				txt1 += _buff.result.ToString();
			Main.tips.AlertTip( txt1, null, "提示" );
			// Re-enables stage entry after the failure so the player can try again, only when the
			// UI is loaded.
			if (Main.scene.ui != null) {
				Main.scene.ui.pagePve.SetEnterStage( true );
			}
		}
	}

	/// <summary>
	/// Reports a finished fight from FightPlayerData: match counts for both sides, the player's
	/// skill ids and per-side skill use. The elapsed time is Time.time minus the start time,
	/// truncated, so a start of 10.0 and a current time of 75.8 send 65.
	/// </summary>
	public void FinishBattle(long _instanceId, FightPlayerData _playerData, FightPlayerData _npcData, float _gameStartTime, int _round, bool _isWin)
	{
		FightSummary player = new FightSummary ();
		player.action = _playerData.activeCount;
		player.three = _playerData.delThreeCount;
		player.five = _playerData.delFiveCount;
		player.four = _playerData.delFourCount;

		FightSummary npc = new FightSummary ();
		npc.action = _npcData.activeCount;
		npc.three = _npcData.delThreeCount;
		npc.five = _npcData.delFiveCount;
		npc.four = _npcData.delFourCount;

		FightDetail detail = new FightDetail ();
		detail.skills = new int[_playerData.skillIDList.Count];
		for (int i = 0; i < _playerData.skillIDList.Count; i ++)
			detail.skills[i] = _playerData.skillIDList[i];

		detail.player = player;
		detail.npc = npc;
		detail.time = (int)(Time.time - _gameStartTime);
		detail.turn = _round;

		// detail.player is the same object as player, so this fills player's use array; arrays are
		// sized to the lists, so empty lists send empty arrays.
		detail.player.use = new SkillUse[_playerData.useSkillCountList.Count];
		for (int i = 0; i < _playerData.useSkillCountList.Count; i ++)
		{
			detail.player.use[i] = _playerData.useSkillCountList[i];
		}

		detail.npc.use = new SkillUse[_npcData.useSkillCountList.Count];
		for (int i = 0; i < _npcData.useSkillCountList.Count; i ++)
		{
			detail.npc.use[i] = _npcData.useSkillCountList[i];
		}

		CS_FinishStage send = new CS_FinishStage ();
		send.instanceId = _instanceId;
		// The server's result code is 0 for a win and 1 for a loss.
		if( _isWin )
			send.result = 0;		// 完成副本
		else 
			send.result = 1;		// 副本失败
		send.detail = detail;
		Message mess = new Message (send);
		byte[] sendBuff = mess.ToBytes ();
		LoginService.CurrentService ().SendCmd (sendBuff);
	}

	/// <summary>
	/// PVE variant of FinishBattle that also sends hp, lost reason, reset, revive and restart
	/// counts. Unlike FinishBattle, _gameStartTime is sent as the time value directly, truncated,
	/// so 65.8 sends 65.
	/// </summary>
	public void FinishBattlePVE(long _instanceId, PVEDef.PlayerData _myData, PVEDef.PlayerData _npcData, float _gameStartTime, int _round, bool _isWin, sbyte _lostRes=0 )
	{
		FightSummary player = new FightSummary ();
		player.action = _myData.activeCount;
		player.three = _myData.delThreeCount;
		player.five = _myData.delFiveCount;
		player.four = _myData.delFourCount;
		player.hp = _myData.hp;
		// modelZF is optional; when it is null, activateCount and allActivate keep their defaults.
		if( Main.scene.fightPVE.playModel.modelZF != null )
		{
			player.activateCount = Main.scene.fightPVE.playModel.modelZF.GetGemDeleteCount();
			player.allActivate = Main.scene.fightPVE.playModel.modelZF.IsAllOver();
		}
		player.lostReason = _lostRes;
		// These reads dereference Main.scene.fightPVE without a check, so the PVE fight scene must
		// exist when this is called.
		player.restartCount = Main.scene.fightPVE.gem.reset.GetResetCount ();
		player.recoveryTimes = Main.scene.fightPVE.player.revive.GetReviveCount ();
		player.connectCount = Main.scene.fightPVE.data.GetPlayerRestartCount ();
			
		FightSummary npc = new FightSummary ();
		npc.action = _npcData.activeCount;
		npc.three = _npcData.delThreeCount;
		npc.five = _npcData.delFiveCount;
		npc.four = _npcData.delFourCount;
		npc.hp = _npcData.hp;

		FightDetail detail = new FightDetail ();
		detail.skills = new int[_myData.skillDataList.Count];
		for (int i = 0; i < _myData.skillDataList.Count; i ++)
			detail.skills[i] = _myData.skillDataList[i].ID;

		detail.player = player;
		detail.npc = npc;
		detail.time = (int)_gameStartTime;
		detail.turn = _round;

		// Skill use is rebuilt per skill from skillDataList, pairing each skill's ID with its
		// useCount, instead of copying a prepared list.
		detail.player.use = new SkillUse[_myData.skillDataList.Count];
		for (int i = 0; i < _myData.skillDataList.Count; i ++)
		{
			SkillUse useData = new SkillUse();
			useData.skillId = _myData.skillDataList[i].ID;
			useData.count = _myData.skillDataList[i].useCount;
			detail.player.use[i] = useData;
		}

		detail.npc.use = new SkillUse[_npcData.skillDataList.Count];
		for (int i = 0; i < _npcData.skillDataList.Count; i ++)
		{
			SkillUse useData = new SkillUse();
			useData.skillId = _npcData.skillDataList[i].ID;
			useData.count = _npcData.skillDataList[i].useCount;
			detail.npc.use[i] = useData;
		}

		CS_FinishStage send = new CS_FinishStage ();
		send.instanceId = _instanceId;
		// Player hp is sent both at message level and inside the summary.
		send.playerHp = _myData.hp;
		if( _isWin )
			send.result = 0;		// 完成副本
		else 
			send.result = 1;		// 副本失败
		send.detail = detail;
		Message mess = new Message (send);
		byte[] sendBuff = mess.ToBytes ();
		LoginService.CurrentService ().SendCmd (sendBuff);
	}

	public void RtFinishBattle(SC_FinishStage _buff)
	{
		if (_buff.result == 0)
		{
			// With a PVE fight scene open, the whole reply goes to it; otherwise the returned
			// stage id is just recorded in chapter data.
			if( Main.scene.fightPVE != null )
			{
				Main.scene.fightPVE.FinishBattle( _buff );
			}
			else
			{
				Main.data.chapter.SavecurrentStageId( _buff.stageId, true );
			}
		}
		else
		{
			// On failure only a log line with language entry 1005 is produced.
			string txt = Main.config.language.GetInfoByIndex( 1005 );
			if( Main.scene.currentScene != null )
			{
			}
			Debug.Log( txt );
		}
	}

	public void RestartBattle(int _battleID)
	{
		CS_PlayStageRestart send = new CS_PlayStageRestart ();
		send.stageId = _battleID;
		Message mess = new Message (send);
		byte[] sendBuff = mess.ToBytes ();
		LoginService.CurrentService ().SendCmd (sendBuff);
	}
	public void RtRestartBattle(SC_PlayStageRestart _buff)
	{
		if (_buff.result == 0)
		{
			// Both outcomes go to the fight controller; if the fight scene has already gone, the
			// reply is ignored.
			if( Main.scene.fightPVE != null )
			{
				Main.scene.fightPVE.controller.RestartComplete();
			}
		}
		else
		{
			if( Main.scene.fightPVE != null )
			{
				Main.scene.fightPVE.controller.RestartFail();
			}
		}
	}

	public void SweepBattle(int _battleID, int _count)
	{
		CS_QuickFinishStage send = new CS_QuickFinishStage ();
		send.stageId = _battleID;
		// The count is narrowed to sbyte, so values above 127 wrap, for example 200 becomes -56.
		send.finishTimes = (sbyte)_count;
		Message mess = new Message (send);
		byte[] sendBuff = mess.ToBytes ();
		LoginService.CurrentService ().SendCmd (sendBuff);
	}
	public void RtSweepBattle(SC_QuickFinishStage _buff)
	{
		if (_buff.result == 0)
		{
			if( Main.scene.currentScene != null )
			{
				// After a successful sweep, character data is fetched again, only while a scene is
				// current.
				Main.cmd.character.GetCharacterData();
			}
		}
		else
		{
		}
	}

	public void GetStarAwardList()
	{
		CS_ChapterRewardList send  = new CS_ChapterRewardList();
		Message mess = new Message (send);
		byte[] sendBuff = mess.ToBytes ();
		LoginService.CurrentService ().SendCmd (sendBuff);
	}
	public void RtGetChapterAwardList(SC_ChapterRewardList _data)
	{
	}

	public void GetChapterAward(int chapterId, short rewardId)
	{
		CS_GetChapterReward send = new CS_GetChapterReward ();
		send.chapterId = chapterId;;
		// rewardId is sent as the reward's index within the chapter.
		send.index = rewardId;
		Message mess = new Message (send);
		byte[] sendBuff = mess.ToBytes ();
		LoginService.CurrentService ().SendCmd (sendBuff);
	}
	public void RtGetChapterAward(SC_GetChapterReward buff)
	{
		if (buff.result == 0) 
		{
			// Chapter data is updated before the top bar's star reward view, both with the index
			// echoed by the server.
			Main.data.chapter.GetRewardSuccess(buff.index);
			Main.scene.ui.topBar.starReward.GetRewardSuccess(buff.index);
		}
	}

	public void GetBattleInfo(int _battleID)
	{
		CS_StageInfo send = new CS_StageInfo ();
		send.stageId = _battleID;
		Message mess = new Message (send);
		byte[] sendBuff = mess.ToBytes ();
		LoginService.CurrentService ().SendCmd (sendBuff);
	}
	public void RtGetBattleInfo(SC_StageInfo _buff)
	{
		// The reply goes to the guide without checking its result.
		Main.guide.GetBattleInfoComplete (_buff);
	}

	public void GetRewardList(int chapterId = 1)
	{
		CS_RewardList send = new CS_RewardList ();
		send.chapterID = chapterId;
		Message mess = new Message (send);
		byte[] sendBuff = mess.ToBytes ();
		LoginService.CurrentService ().SendCmd (sendBuff);
	}
	/// <summary>
	/// No result check here: the loading counter advances first, then the star rewards are saved,
	/// and the top bar star info is refreshed only if the UI exists.
	/// </summary>
	public void RtRewardList(SC_RewardList buff)
	{
		DataChapter dataChapter = Main.data.chapter;
		if( Main.scene.loading != null ){
			Main.scene.loading.CountCmd();
		}
		dataChapter.SaveStarReward( buff.list );
		if (Main.scene.ui != null) 
		{
			Main.scene.ui.topBar.SetStarInfo( true );
		}
	}

}
