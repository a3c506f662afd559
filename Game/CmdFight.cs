/// <summary>
/// Carries the client side of real-time PvP: matchmaking, moves, skills, chat, lottery rewards, PvP
/// stats and season rankings. Each outgoing call builds a protocol object, wraps it in a Message,
/// serialises it with ToBytes and hands the bytes to the current login service. Each Rt handler
/// takes the server reply and routes it to whichever is present: the ready-fight data, the fight
/// scene's pvpController or the UI pages. The class keeps a turn that arrives before the fight
/// scene exists, the last PvP record list, and per-page caches of current and last season rankings
/// that later ranking requests read before going to the server.
/// </summary>
public class CmdFight : CmdBase {
	/// <summary>
	/// Holds a turn that arrives while no fight scene exists, so the fight can read it through
	/// GetFirstGameTurn once it loads; it is reset to null once turns reach a live fight scene.
	/// </summary>
	private ProtocolClient.SC_GameTurn firstGameTurn;
	
	/// <summary>
	/// Filled only by RTPVPInfo and returned as is by GetPvPRecordInfo, so it stays null until the
	/// first PvP info reply.
	/// </summary>
	private VALBEZA.PVPRecordInfo[] pvpRecordList;
	
	/// <summary>
	/// Ranking pages for the current season, keyed by page number; replies of type 1 fill it and
	/// RtGetRanking reads it when type is 1.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, ProtocolClient.SC_PlayerFCRanking> currentSeasonInfo = new System.Collections.Generic.Dictionary<int, ProtocolClient.SC_PlayerFCRanking>();
	
	/// <summary>
	/// Ranking pages for the previous season, filled by replies of type 2 and read by RtGetRanking
	/// for any type other than 1.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, ProtocolClient.SC_PlayerFCRanking> lastSeasonInfo = new System.Collections.Generic.Dictionary<int, ProtocolClient.SC_PlayerFCRanking>();
	
	public CmdFight() {
	}
	
	public void NetReconnect() {
		ProtocolClient.CS_PvPMatchReconnect _cs_PvPMatchReconnect = new ProtocolClient.CS_PvPMatchReconnect();
		ProtocolClient.Message _message = new ProtocolClient.Message(_cs_PvPMatchReconnect);
		byte[] _msg = _message.ToBytes();
		NetService.LoginService.CurrentService().SendCmd((_msg));
	}
	
	/// <summary>
	/// Does nothing without an account. With one, it sets the reconnection flag first. On the UI
	/// scene the PvP page decides what to do next; inside a fight scene the reconnect request is
	/// sent at once. If neither scene exists, only the flag is set.
	/// </summary>
	public void RtPVPMatchNotifyReconnect(ProtocolClient.SC_PvPMatchNotifyReconnect _buff) {
		if(Main.data.account != null) {
			UnityEngine.Debug.Log("RtPVPMatchNotifyReconnect 1");
			Main.data.account.isReconnection = true;
			if(Main.scene.ui != null) {
				UnityEngine.Debug.Log("RtPVPMatchNotifyReconnect ui");
				Main.scene.ui.pagePvp.CheckPVPReconnect();
			} else if(Main.scene.fight != null) {
				NetReconnect();
			}
		}
	}
	
	public void JoinPVP() {
		ProtocolClient.CS_PvPJoin _cs_PvPJoin = new ProtocolClient.CS_PvPJoin();
		ProtocolClient.Message _message = new ProtocolClient.Message(_cs_PvPJoin);
		byte[] _msg = _message.ToBytes();
		NetService.LoginService.CurrentService().SendCmd((_msg));
	}
	
	/// <summary>
	/// A result of 0 needs no action here; any other result is only logged with its code.
	/// </summary>
	public void RtJoinPVP(ProtocolClient.SC_PvPJoin _buff) {
		if(_buff.result == 0) {
		} else {
			string strError = "匹配失败：" + _buff.result;
			UnityEngine.Debug.Log(strError);
		}
	}
	
	public void QuitPVP() {
		ProtocolClient.CS_PvPQuit _cs_PvPQuit = new ProtocolClient.CS_PvPQuit();
		ProtocolClient.Message _message = new ProtocolClient.Message(_cs_PvPQuit);
		byte[] _msg = _message.ToBytes();
		NetService.LoginService.CurrentService().SendCmd((_msg));
	}
	
	public void RtQuitPVP(ProtocolClient.SC_PvPQuit _buff) {
		if(_buff.result == 0) {
			UnityEngine.Debug.Log("quit ok");
		} else {
			string strError = "匹配失败：" + _buff.result;
			UnityEngine.Debug.Log(strError);
		}
	}
	
	public void RtPVPMatch(ProtocolClient.SC_PvPMatch _buff) {
		if(Main.data != null) {
			Main.data.readyFight.MatchComplete(_buff);
		}
	}
	
	public void RtPVPMatchStart(ProtocolClient.SC_PvPMatchStart _buff) {
		if(_buff.result == 0) {
			if(Main.data != null) {
				Main.data.readyFight.MatchStart(_buff);
			}
		} else {
			string strError = "比赛开始失败：" + _buff.result;
			UnityEngine.Debug.Log(strError);
		}
	}
	
	public void RtGameStart(ProtocolClient.SC_GameStart _buff) {
		if(Main.data != null) {
			Main.data.readyFight.PvpStart(_buff);
		}
	}
	
	/// <summary>
	/// While a fight scene exists, turns go straight to the pvpController. Before that, the turn is
	/// kept and its remaining seconds seed the ready-fight countdown.
	/// </summary>
	public void RtGameTurn(ProtocolClient.SC_GameTurn _buff) {
		if(Main.scene.fight != null) {
			firstGameTurn = null;
			Main.scene.fight.pvpController.AddGameTurnData(_buff);
		} else {
			firstGameTurn = _buff;
			Main.data.readyFight.pvpCountDownTime = _buff.remainSecs;
		}
	}
	
	/// <summary>
	/// Columns map to x and rows to y. The sbyte casts wrap values outside -128..127, so a column
	/// of 200 would be sent as -56.
	/// </summary>
	public void Move(int _fromCol, int _fromRow, int _toCol, int _toRow) {
		ProtocolClient.CS_GameMove _cs_GameMove = new ProtocolClient.CS_GameMove();
		_cs_GameMove.from = new VALBEZA.CellPoint();
		_cs_GameMove.from.x = (sbyte)_fromCol;
		_cs_GameMove.from.y = (sbyte)_fromRow;
		_cs_GameMove.to = new VALBEZA.CellPoint();
		_cs_GameMove.to.x = (sbyte)_toCol;
		_cs_GameMove.to.y = (sbyte)_toRow;
		ProtocolClient.Message _message = new ProtocolClient.Message(_cs_GameMove);
		byte[] _msg = _message.ToBytes();
		NetService.LoginService.CurrentService().SendCmd((_msg));
	}
	
	/// <summary>
	/// On success MoveComplate runs before AddMoveData. On failure the controller swaps the pieces
	/// back. Replies that arrive with no fight scene are dropped.
	/// </summary>
	public void RtMove(ProtocolClient.SC_GameMove _buff) {
		if(Main.scene.fight != null) {
			if(_buff.ret == 0) {
				Main.scene.fight.pvpController.MoveComplate();
				Main.scene.fight.pvpController.AddMoveData(_buff);
			} else {
				string strError = "移动失败!";
				Main.scene.fight.pvpController.StartSwapBack();
				UnityEngine.Debug.Log(strError);
			}
		}
	}
	
	public void RtPVPGameOver(ProtocolClient.SC_GameOver _buff) {
	}
	
	/// <summary>
	/// pvpTotal is raised locally only while a fight scene exists. The next RTPVPInfo overwrites it
	/// with the server's count.
	/// </summary>
	public void RtMatchOver(ProtocolClient.SC_PvPMatchEnd _buff) {
		if(Main.scene.fight != null) {
			Main.scene.fight.pvpController.AddGameOver(_buff);
			Main.data.character.pvpTotal++;
		}
	}
	
	public void GetPvpLottery(string ticket) {
		ProtocolClient.CS_PvPLottery _cs_PvPLottery = new ProtocolClient.CS_PvPLottery();
		_cs_PvPLottery.lotteryTicket = ticket;
		ProtocolClient.Message _message = new ProtocolClient.Message(_cs_PvPLottery);
		byte[] _msg = _message.ToBytes();
		NetService.LoginService.CurrentService().SendCmd((_msg));
	}
	
	/// <summary>
	/// On success in a fight scene, each item becomes an [itemId, count] pair and each equip an
	/// [itemId, 1] pair. Character data is then requested again. Failures and replies without a
	/// fight scene change nothing.
	/// </summary>
	public void RtPvpLottery(ProtocolClient.SC_PvPLottery _data) {
		if(_data.result == 0) {
			if(Main.scene.fight != null) {
				System.Collections.Generic.List<int[]> _rewardList = new System.Collections.Generic.List<int[]>();
				if(_data.reward != null) {
					for(int _i = 0; _i < _data.reward.items.Length; _i++) {
						VALBEZA.Item currentItem = _data.reward.items[_i];
						int[] _item = new int[2];
						_item[0] = currentItem.itemId;
						_item[1] = currentItem.count;
						_rewardList.Add(_item);
					}
					for(int _i = 0; _i < _data.reward.equips.Length; _i++) {
						VALBEZA.EquipDetail currentEquip = _data.reward.equips[_i];
						int[] _item = new int[2];
						_item[0] = currentEquip.itemId;
						_item[1] = 1;
						_rewardList.Add(_item);
					}
				}
				Main.cmd.character.GetCharacterData();
			}
		} else {
		}
	}
	
	public void RtReset(ProtocolClient.SC_GameBoardReset _buff) {
		if(Main.scene.fight != null) {
			Main.scene.fight.pvpController.AddResetData(_buff);
		}
	}
	
	public void UseSkill(int _skillID, string _par) {
		ProtocolClient.CS_GameUseSkill _cs_GameUseSkill = new ProtocolClient.CS_GameUseSkill();
		_cs_GameUseSkill.skillId = _skillID;
		_cs_GameUseSkill.skillParams = _par;
		ProtocolClient.Message _message = new ProtocolClient.Message(_cs_GameUseSkill);
		byte[] _msg = _message.ToBytes();
		NetService.LoginService.CurrentService().SendCmd((_msg));
	}
	
	/// <summary>
	/// A rejected skill clears the current skill selection. The log names the reason for codes -1
	/// to -5 and prints the raw code for any other value.
	/// </summary>
	public void RtUseSkill(ProtocolClient.SC_GameUseSkill _buff) {
		if(Main.scene.fight != null) {
			if(_buff.ret == 0) {
				Main.scene.fight.pvpController.AddSkillData(_buff);
			} else {
				Main.scene.fight.skill.ClearSkill();
				string strError = "技能释放失败:";
				if(_buff.ret == -1) {
					strError += "CD中";
				} else if(_buff.ret == -2) {
					strError += "魔法不足";
				} else if(_buff.ret == -3) {
					strError += "技能未找到";
				} else if(_buff.ret == -4) {
					strError += "玩家被沉默";
				} else if(_buff.ret == -5) {
					strError += "选择了错误的宝石";
				} else {
					strError += _buff.ret;
				}
				UnityEngine.Debug.Log(strError);
			}
		}
	}
	
	public void GameQuit() {
		ProtocolClient.CS_GameQuit _cs_GameQuit = new ProtocolClient.CS_GameQuit();
		ProtocolClient.Message _message = new ProtocolClient.Message(_cs_GameQuit);
		byte[] _msg = _message.ToBytes();
		NetService.LoginService.CurrentService().SendCmd((_msg));
	}
	
	public void RtPVPGameQuit(ProtocolClient.SC_GameQuit _buff) {
	}
	
	public void RtTimeOut(ProtocolClient.SC_GameTurnTimeOut _buff) {
		if(Main.scene.fight != null) {
			Main.scene.fight.pvpController.AddTimeOutData(_buff);
		}
	}
	
	private void _clearCurrentSeasonInfo() {
		currentSeasonInfo.Clear();
	}
	
	private void _clearSeasonInfo() {
		currentSeasonInfo.Clear();
		lastSeasonInfo.Clear();
	}
	
	/// <summary>
	/// Serves a page from the matching season cache when it is there and the rank panel exists, and
	/// returns without a request. Otherwise it asks the server, whose reply comes back through
	/// RtGetRankList. Main.scene.ui is read without a null check, so this needs the UI scene.
	/// </summary>
	public void RtGetRanking(sbyte page, sbyte type, short pageSize) {
		UiPlayerRank _rank = Main.scene.ui.pagePvp.playerRank;
		if(type == 1) {
			if((currentSeasonInfo.ContainsKey(page)) && (_rank != null)) {
				_rank.SetPlayerRankList(currentSeasonInfo[page]);
				return;
			}
		} else {
			if((lastSeasonInfo.ContainsKey(page)) && (_rank != null)) {
				_rank.SetPlayerRankList(lastSeasonInfo[page]);
				return;
			}
		}
		ProtocolClient.CS_PlayerFCRanking _cs_PlayerFCRanking = new ProtocolClient.CS_PlayerFCRanking();
		_cs_PlayerFCRanking.page = page;
		_cs_PlayerFCRanking.pageSize = pageSize;
		_cs_PlayerFCRanking.type = type;
		ProtocolClient.Message _message = new ProtocolClient.Message(_cs_PlayerFCRanking);
		byte[] _msg = _message.ToBytes();
		NetService.LoginService.CurrentService().SendCmd((_msg));
	}
	
	/// <summary>
	/// Types 1 and 2 cache the page only the first time it arrives. A repeat reply for page 3 keeps
	/// the older cached entry, yet the new reply is still shown below. Type 11 drops the
	/// current-season cache, and type 12 drops both caches.
	/// </summary>
	public void RtGetRankList(ProtocolClient.SC_PlayerFCRanking buff) {
		SceneUi _ui = Main.scene.ui;
		switch(buff.type) {
		case 1:
			if(!currentSeasonInfo.ContainsKey(buff.page)) {
				currentSeasonInfo.Add((int)buff.page, buff);
			}
			// Stores the current season's name in PlayerPrefs under a fixed key on every type 1
			// reply.
			UnityEngine.PlayerPrefs.SetString("CUR_SEASON_NAME", buff.seasonName);
			break;
		
		case 2:
			if(!lastSeasonInfo.ContainsKey(buff.page)) {
				lastSeasonInfo.Add((int)buff.page, buff);
			}
			break;
		
		case 11:
			_clearCurrentSeasonInfo();
			break;
		case 12:
			_clearSeasonInfo();
			if(_ui != null) {
				if(_ui.pagePvp.playerRank != null) {
					Main.scene.ui.pagePvp.FightStageInfo.SetStandImage(true);
				}
			}
			break;
		}
		// This runs for every type, including the cache-clearing ones, whenever the rank panel is
		// open.
		if(_ui != null) {
			if(_ui.pagePvp.playerRank != null) {
				_ui.pagePvp.playerRank.SetPlayerRankList(buff);
			}
		}
	}
	
	public void RtGetplayer(int id) {
		ProtocolClient.CS_PlayerDetail _cs_PlayerDetail = new ProtocolClient.CS_PlayerDetail();
		_cs_PlayerDetail.playerId = id;
		ProtocolClient.Message _message = new ProtocolClient.Message(_cs_PlayerDetail);
		byte[] _msg = _message.ToBytes();
		NetService.LoginService.CurrentService().SendCmd((_msg));
	}
	
	public void RtGetPlayerBack(ProtocolClient.SC_PlayerDetail _buff) {
	}
	
	public VALBEZA.PVPRecordInfo[] GetPvPRecordInfo() {
		return pvpRecordList;
	}
	
	/// <summary>
	/// Asks for the local player's own PvP info, using the character ID.
	/// </summary>
	public void GetPvpInfo() {
		ProtocolClient.CS_PVPInfo _cs_PVPInfo = new ProtocolClient.CS_PVPInfo();
		_cs_PVPInfo.playerId = Main.data.character.ID;
		ProtocolClient.Message _message = new ProtocolClient.Message(_cs_PVPInfo);
		byte[] _msg = _message.ToBytes();
		NetService.LoginService.CurrentService().SendCmd((_msg));
	}
	
	/// <summary>
	/// Overwrites the points and total kept in character data. When a loading scene is active, it
	/// also counts this reply toward that scene's pending commands.
	/// </summary>
	public void RTPVPInfo(ProtocolClient.SC_PVPInfo _data) {
		Main.data.character.pvpPoint = _data.info.pvpPoint;
		Main.data.character.pvpTotal = _data.info.pvpTotal;
		pvpRecordList = _data.info.pvprecordlist.pvprecordlist;
		if(Main.scene.loading != null) {
			Main.scene.loading.CountCmd();
		}
	}
	
	public ProtocolClient.SC_GameTurn GetFirstGameTurn() {
		return firstGameTurn;
	}
	
	/// <summary>
	/// Only a chat id is sent, not free text. RtChat shows the same id next to the sending player's
	/// head.
	/// </summary>
	public void Chat(int _chatID) {
		ProtocolClient.CS_GameChat _proc = new ProtocolClient.CS_GameChat();
		_proc.id = _chatID;
		ProtocolClient.Message _msg = new ProtocolClient.Message(_proc);
		byte[] _buff = _msg.ToBytes();
		NetService.LoginService.CurrentService().SendCmd(_buff);
	}
	
	public void RtChat(ProtocolClient.SC_GameChat _buff) {
		if(Main.scene.fight != null) {
			Main.scene.fight.ui.head.chat.Chat(_buff.playerId, _buff.id);
		}
	}
}
