/*
 * Runs the client side of a turn-based PVP gem-board fight by replaying server messages one at a
 * time. Messages arrive through the Add* methods and are queued in cmdDataList. StartCMD begins
 * handling only once the opening board has been built and nothing else is running. Each handler
 * starts animations through Main.scene.fight and then waits for a finish callback
 * (CreateGemListFinish, MoveFinish, SwapFinish, SwapBackFinish, CheckDelAndCreateFinish) or for a
 * timed wait that Run checks every frame. A chain of steps ends in RunCMD, which takes the next
 * queued message or marks the controller idle. The shared state (fightState, controller,
 * turnResult, checkDelIndex) must only be changed in this order.
 */
using UnityEngine;
using System.Collections.Generic;
using VALBEZA;

public class FightController_PVP_List
{
	// round
	private int				round						= 1;
	private int				currentRound			= 0;
	// fight controller
	DefFight.Controller		controller				= DefFight.Controller.NULL;
	DefFight.Controller		nextController		= DefFight.Controller.NULL;
	// fight state
	private DefFight.FightState	fightState				= DefFight.FightState.NULL;
	// is fight start
	private bool				isStartFight			= false;
	// swap
	public bool				isSendSwapCMD		= false;
	private bool				isSwapBack			= false;
	// turn result
	TurnResult				turnResult				= null;
	// turn type : 0 : swap, 1 : normal attack, 2 : tactics, 3 : rage, 4 : redact
	public sbyte				turnType				= 0;
	// check delete row
	private int				checkDelIndex			= 0;
	// game start time
	private float				gameStartTime			= 0;
	private float				gameTime					= 0;

	// reset
	private bool				isRestart				= false;
	private Cell[]			restertGemArray		= null;
	// skill
	private bool				isSkill					= false;

	// time out
	private bool				isTimeOut				= false;

	// count down time
	private int				countDownTime			= 0;
	/// <summary>
	/// Time of the last countdown decrement. 0 means no baseline yet, so the first frame of Run
	/// only records the time and does not decrement.
	/// </summary>
	private float				currentTime				= 0;

	// serial delete count
	private int				serialDelCount			= 0;

	/// <summary>
	/// True while a queued message is being handled. It blocks StartCMD from starting a second one,
	/// and only RunCMD clears it, when the queue is empty.
	/// </summary>
	private bool				isRunCMD					= false;

	/// <summary>
	/// Holds the active timed wait. Run calls WaitFunctionFinish once waitTime seconds have passed
	/// since startWaitTime.
	/// </summary>
	private WaitFunctionInfo	waitFunctionInfo	= new WaitFunctionInfo();
	private SkillCastingInfo	skillCastingInfo	= new SkillCastingInfo();

	/// <summary>
	/// Server data kept across waits: the skill message for SkillCasting, and the opponent move for
	/// ShowSwapEffectFinish.
	/// </summary>
	private ProtocolClient.SC_GameUseSkill	useSkillBuff;
	private ProtocolClient.SC_GameMove		moveData;

	private List<DefGem.SimpleGemData>	delList;
	private List<DefGem.SimpleGemData>	addList;

	/// <summary>
	/// Queued server messages, handled in arrival order. The front entry is removed before it is
	/// dispatched.
	/// </summary>
	private List<CMDData>					cmdDataList	= new List<CMDData>();

	/*---------------------------------------------------------

	init

	----------------------------------------------------------*/
	public void Init()
	{
		// set time
		gameStartTime			= Time.time;
		// Starting value of the turn countdown, before any server turn gives a remaining time.
		countDownTime			= Main.data.readyFight.pvpCountDownTime;
	}

	/*---------------------------------------------------------

	destroy

	----------------------------------------------------------*/
	public void Destroy()
	{

	}

	/*---------------------------------------------------------
	
	update
	
	----------------------------------------------------------*/
	public void Run(float _time)
	{
		// Board steps only run while a fight scene exists. The countdown below runs whether or not
		// it does.
		if(Main.scene.fight != null)
		{
			// swap
			Main.scene.fight.swap.CheckMouseEnter();
			// move
			if(fightState == DefFight.FightState.MOVE)
			{
				Main.scene.fight.move.Run(_time);
			}
			// swap
			else if(fightState == DefFight.FightState.SWAP ||
				fightState == DefFight.FightState.SWAP_BACK)
			{
				Main.scene.fight.swap.Run(_time);
			}
			// wait function
			else if(fightState == DefFight.FightState.WAIT_FUNCTION)
			{
				// Example: a wait started at 5.0 with waitTime 0.2 fires on the first frame where
				// _time is at least 5.2. startWaitTime comes from Time.time, so _time must be on
				// the same clock.
				if(_time - waitFunctionInfo.startWaitTime >= waitFunctionInfo.waitTime)
				{
					WaitFunctionFinish();
				}
			}
		}
		// count down time
		if(countDownTime > 0)
		{
			// The count drops by one per elapsed second, measured from the last drop. With frames
			// at 0.5 s steps it drops every second frame, and it stops once it reaches 0.
			if(currentTime == 0)
			{
				currentTime = _time;
			}
			else
			{
				if(_time - currentTime >= 1)
				{
					currentTime = _time;
					countDownTime --;
				}
			}
			// update time
			Main.scene.fight.ui.head.UpdateCountDown(countDownTime);
		}
		// get game time
		gameTime = _time - gameStartTime;
	}

	/*---------------------------------------------------------

	connect start

	----------------------------------------------------------*/
	public void ConnectStart()
	{
		// Marks the controller busy so that no Add* call starts a message while the opening board
		// is built. The first RunCMD at the end of the opening chain drains the queue.
		isRunCMD = true;
		// create gem
		Main.scene.fight.gem.ClearAll();
		ChangeState(DefFight.FightState.CREATE);
	}

	/*---------------------------------------------------------
	
	start
		
	----------------------------------------------------------*/
	public void Start(bool _isReset = false)
	{
		// Clears the scene board and the swap selection before the opening board is created.
		if(Main.scene.fight != null)
		{
			Main.scene.fight.swap.ClearSwapGem();
			// clear gem
			Main.scene.fight.gem.ClearAll();
			// update ui
			Main.scene.fight.ui.Update();
		}
		// set is start fight
		isStartFight	= false;
		// set skill casting data
		skillCastingInfo				= new SkillCastingInfo();
		skillCastingInfo.skillID	= 0;
		// set fightInfo
		if(!_isReset)
		{
			// Round counters are reset only on a fresh start, not when _isReset is true.
			round			= 1;
			currentRound	= 0;
			// The full start info is shown only the first time; the flag is set to true at the end
			// of this method, so later starts show the restart info.
			if(Main.data.chapter.isShowPVPStartInfo)
			{
				Main.scene.fight.uiObj.fightInfo.StartInfo();
			}
			else
			{
				Main.scene.fight.uiObj.fightInfo.ReStartInfo();
			}
		}
		// check ready fight first first active
		ProtocolClient.SC_GameTurn buff = Main.cmd.fight.GetFirstGameTurn();
		// A pending first turn is only queued here. isStartFight was just set to false, so
		// StartCMD returns at once, and the turn is handled when the opening chain reaches RunCMD.
		if(buff != null && buff.playerId != 0)
		{
			AddGameTurnData(buff);
		}
		// set is show pvp start info
		Main.data.chapter.isShowPVPStartInfo = true;
	}

	/*---------------------------------------------------------

	end start vs

	----------------------------------------------------------*/
	public void EndStartVS()
	{
		// Entering CREATE builds the opening board; CreateGemListFinish then moves on to MOVE.
		ChangeState(DefFight.FightState.CREATE);
	}

	/*---------------------------------------------------------
	
	change fight state
		
	----------------------------------------------------------*/
	void ChangeState(DefFight.FightState _fightState, object _value = null)
	{
		// set fight state
		fightState	= _fightState;
		// story
		if(fightState == DefFight.FightState.STORY)
		{

		}
		// wait function
		else if(fightState == DefFight.FightState.WAIT_FUNCTION)
		{
			// Stores the wait data passed by CreateWaitFunction; Run then polls it.
			WaitFunction(_value);
		}
		// create gem list
		else if(fightState == DefFight.FightState.CREATE)
		{
			CreateGemList();
		}
		// check delete and create
		else if(fightState == DefFight.FightState.CHECK_DELETE ||
			fightState == DefFight.FightState.DELETE_AND_CREATE)
		{

		}
		// swap
		else if(fightState == DefFight.FightState.SWAP)
		{
			StartSwap();
		}
		else if(fightState == DefFight.FightState.SWAP_BACK)
		{
			StartSwapBack();
		}
		else if(fightState == DefFight.FightState.ROUND_OVER)
		{

		}
		// null
		else if(fightState == DefFight.FightState.NULL)
		{
			// Returning to NULL marks the idle state that IsCanSwap requires, and refreshes the
			// UI.
			if(Main.scene.fight != null)
			{
				Main.scene.fight.ui.Update();
			}
		}
	}

	/*---------------------------------------------------------

	create gem list

	----------------------------------------------------------*/
	private void CreateGemList()
	{
		// create gem
		if(Main.scene.fight != null)
		{
			Cell[] gemArray;
			// check is restart
			if(!isRestart)
			{
				// A reset board, if Reset stored one, is used once and then the flag is cleared.
				// Otherwise the prepared opening array is used.
				gemArray = Main.data.readyFight.GetPVPGemStartArray();
			}
			else
			{
				isRestart							= false;
				gemArray								= restertGemArray;
			}
			if(gemArray != null)
			{
				List<DefGem.GemStartData> gemList	= new List<DefGem.GemStartData>();
				// Builds gem data in row-major order: row 0 from column 0 to 7, then row 1, and so
				// on. For each position every cell is scanned, so a position with no cell adds
				// nothing and a position given twice adds two entries. The list can therefore hold
				// more or fewer than 64 entries. Ids are set to -1.
				for(int row = 0; row < 8; row++)
				{
					for(int col = 0; col < 8; col++)
					{
						for(int i = 0; i < gemArray.Length; i ++)
						{
							if(gemArray[i].point.x == col && gemArray[i].point.y == row)
							{
								DefGem.GemStartData temp = new DefGem.GemStartData();
								temp.type				= gemArray[i].type;
								temp.state				= gemArray[i].state;
								temp.id					= -1;
								gemList.Add(temp);
							}
						}
					}
				}
				// The create subsystem receives gems in board order, with no coordinates attached.
				Main.scene.fight.create.CreateNewList(gemList);
			}
		}
	}
	/*---------------------------------------------------------

	create gem list

	----------------------------------------------------------*/
	private void CreateGemList(Cell[] _array)
	{
		// create gem
		if(Main.scene.fight != null && _array != null)
		{
			// Same row-major sort as the parameterless overload, but for a caller-supplied array.
			// A null array or a missing fight scene does nothing.
			List<DefGem.GemStartData> gemList	= new List<DefGem.GemStartData>();
			// resort gems
			for(int row = 0; row < 8; row++)
			{
				for(int col = 0; col < 8; col++)
				{
					for(int i = 0; i < _array.Length; i ++)
					{
						if(_array[i].point.x == col && _array[i].point.y == row)
						{
							DefGem.GemStartData temp = new DefGem.GemStartData();
							temp.type				= _array[i].type;
							temp.state				= _array[i].state;
							temp.id					= -1;
							gemList.Add(temp);
						}
					}
				}
			}
			Main.scene.fight.create.CreateNewList(gemList);
		}
	}
	/*---------------------------------------------------------

	create gem list finish

	----------------------------------------------------------*/
	public void CreateGemListFinish()
	{
		// After the board is created, MOVE lets Run drive the move subsystem until MoveFinish is
		// called.
		ChangeState(DefFight.FightState.MOVE);
	}

	/*---------------------------------------------------------

	move finish

	----------------------------------------------------------*/
	public void MoveFinish()
	{
		// Idle first, so that a chain which ends here with no more work leaves the state at NULL.
		ChangeState(DefFight.FightState.NULL);
		// is start fight
		if(!isStartFight)
		{
			// The first MoveFinish ends the opening: it sets isStartFight, which lets StartCMD run
			// from now on. It also picks the active side by comparing the first-active id with the
			// local character id.
			isStartFight	= true;
			// set active
			if(Main.data.readyFight.GetFirstActive() == Main.data.character.ID)
			{
				controller	= DefFight.Controller.PLAYER;
			}
			else
			{
				controller	= DefFight.Controller.NPC;
			}
			// check del and create
			checkDelIndex	= 0;
			CheckDelAndCreate();
			// set player state & npc state
			Main.scene.fight.ui.ChangeActive(controller);
		}
		else
		{
			// check del and create
			CheckDelAndCreate();
		}
	}

	/*---------------------------------------------------------

	rt move

	----------------------------------------------------------*/
	private void RtMove(ProtocolClient.SC_GameMove _buff)
	{
		Main.scene.fight.create.DelGemSelectEffect();
		Main.scene.fight.pvpController.isSendSwapCMD	= false;
		// Both gems of the move come from the server coordinates, so the swap animation uses the
		// server positions.
		Main.scene.fight.swap.selectGem = Main.scene.fight.gem.GetGem(_buff.from.x, _buff.from.y);
		Main.scene.fight.swap.swapGem = Main.scene.fight.gem.GetGem(_buff.to.x, _buff.to.y);

		isSkill		= false;
		turnResult	= _buff.result;
		// check is player move
		if(Main.data.character.ID == _buff.playerId)
		{
			// The local player has usually animated this swap already, so the result is applied
			// straight away.
			RtMoving(_buff);
		}
		// npc
		else
		{
			// For the opponent, the source gem is highlighted and the result is applied after a
			// 1-second wait through SHOW_SWAP_EFFECT.
			moveData = _buff;
			// npc effect
			Main.scene.fight.create.AddGemSelectEffect(Main.scene.fight.swap.selectGem.col, Main.scene.fight.swap.selectGem.row, controller);
			CreateWaitFunction(1, WaitFunctionType.SHOW_SWAP_EFFECT);
		}
	}

	private void ShowSwapEffectFinish()
	{
		// Called by WaitFunctionFinish when the SHOW_SWAP_EFFECT wait ends.
		RtMoving(moveData);
	}

	/*---------------------------------------------------------
	
	delete rt use 
		
	----------------------------------------------------------*/
	private void RtMoving(ProtocolClient.SC_GameMove _buff)
	{
		Debug.Log("RtMoving TurnResult !");
		// Builds the effect and buff-tip data for this move before the stats below are changed.
		CheckTurnResult(0, _buff.playerId, _buff.result, null, _buff.activeBuffList);

		// set state
		if(_buff.self != null && _buff.target != null)
		{
			// check is player self
			if(Main.data.character.ID == _buff.playerId)
			{
				// In a move message, self is the side that moved. When that is the local player,
				// self goes to PLAYER and target goes to NPC; the else branch maps them the other
				// way.
				DefFight.FightPlayerData playerData	= Main.scene.fight.data.GetPlayerData(DefFight.Controller.PLAYER);
				playerData.hp						= _buff.self.hp;
				playerData.totalHp					= _buff.self.hpMax;
				playerData.attack					= _buff.self.atk;
				// The energy slots are read out of index order: 0 red, 1 blue, 2 yellow, 3 green,
				// 9 purple. The same mapping is used everywhere in this class.
				playerData.redEnergy				= _buff.self.magic.value[0];
				playerData.yellowEnergy				= _buff.self.magic.value[2];
				playerData.blueEnergy				= _buff.self.magic.value[1];
				playerData.greenEnergy				= _buff.self.magic.value[3];
				playerData.purpleEnergy				= _buff.self.magic.value[9];
				Main.scene.fight.data.SetPlayerData(playerData);
				Main.scene.fight.data.myBuffArray	= _buff.self.buffList;

				DefFight.FightPlayerData npcData	= Main.scene.fight.data.GetPlayerData(DefFight.Controller.NPC);
				npcData.hp							= _buff.target.hp;
				npcData.totalHp						= _buff.target.hpMax;
				npcData.attack						= _buff.target.atk;
				npcData.redEnergy					= _buff.target.magic.value[0];
				npcData.yellowEnergy				= _buff.target.magic.value[2];
				npcData.blueEnergy					= _buff.target.magic.value[1];
				npcData.greenEnergy					= _buff.target.magic.value[3];
				npcData.purpleEnergy				= _buff.target.magic.value[9];
				Main.scene.fight.data.SetPlayerData(npcData);
				Main.scene.fight.data.npcBuffArray	= _buff.target.buffList;
			}
			// check is npc self
			else
			{
				DefFight.FightPlayerData npcData	= Main.scene.fight.data.GetPlayerData(DefFight.Controller.NPC);
				npcData.hp							= _buff.self.hp;
				npcData.totalHp						= _buff.self.hpMax;
				npcData.attack						= _buff.self.atk;
				npcData.redEnergy					= _buff.self.magic.value[0];
				npcData.yellowEnergy				= _buff.self.magic.value[2];
				npcData.blueEnergy					= _buff.self.magic.value[1];
				npcData.greenEnergy					= _buff.self.magic.value[3];
				npcData.purpleEnergy				= _buff.self.magic.value[9];
				Main.scene.fight.data.SetPlayerData(npcData);
				Main.scene.fight.data.npcBuffArray	= _buff.self.buffList;

				DefFight.FightPlayerData playerData	= Main.scene.fight.data.GetPlayerData(DefFight.Controller.PLAYER);
				playerData.hp						= _buff.target.hp;
				playerData.totalHp					= _buff.target.hpMax;
				playerData.attack					= _buff.target.atk;
				playerData.redEnergy				= _buff.target.magic.value[0];
				playerData.yellowEnergy				= _buff.target.magic.value[2];
				playerData.blueEnergy				= _buff.target.magic.value[1];
				playerData.greenEnergy				= _buff.target.magic.value[3];
				playerData.purpleEnergy				= _buff.target.magic.value[9];
				Main.scene.fight.data.SetPlayerData(playerData);
				Main.scene.fight.data.myBuffArray	= _buff.target.buffList;
			}
		}

		// play skill buff effect
		Main.scene.fight.skillBuffEffect.PlaySkillBuffEffect();
		Main.scene.fight.skillBuffEffect.data.Clear();
		// check is player swap
		if(Main.scene.fight.swap.isPlayerSwap)
		{
			// If the local swap is already on screen, the swap step is skipped and the board
			// changes start. Otherwise SWAP animates the swap first, and SwapFinish then
			// continues.
			Main.scene.fight.swap.isPlayerSwap	= false;
			SwapFinished();
		}
		else
		{
			// swap
			ChangeState(DefFight.FightState.SWAP);
		}
	}

	/*---------------------------------------------------------
	
	check delete and create

	----------------------------------------------------------*/
	private void CheckDelAndCreate()
	{
		// check fight script
		if(Main.scene.fight != null)
		{
			// check turn result
			if(turnResult != null && turnResult.change.Length > 0 && checkDelIndex < turnResult.change.Length)
			{
				// check is change type gem first
				if(turnResult.change[checkDelIndex].exchange != null &&
					turnResult.change[checkDelIndex].exchange.exchangeList != null &&
					turnResult.change[checkDelIndex].exchange.exchangeList.Length > 0)
				{
					// An exchange step changes gem types in place with no animation. Its index is
					// consumed and the method recurses at once to the next step.
					Exchange[] exchanges = turnResult.change[checkDelIndex].exchange.exchangeList;
					for(int i = 0; i < exchanges.Length; i ++)
					{
						Main.scene.fight.gem.ChangeType((int)exchanges[i].exchangeTo.point.x, (int)exchanges[i].exchangeTo.point.y, (int)exchanges[i].exchangeTo.type);
					}
					checkDelIndex ++;
					CheckDelAndCreate();
				}
				// delete and create
				else
				{
					// A remove-and-add step gathers every cell from every remove group, and the
					// cells that the server adds with their type and state.
					BoardRemove[] removeList			= turnResult.change[checkDelIndex].remove;
					delList	= new List<DefGem.SimpleGemData>();
					// get delete list
					for(int i = 0; i < removeList.Length; i ++)
					{
						Cell[] cellList					= removeList[i].cellList;
						for(int j = 0; j < cellList.Length; j ++)
						{
							DefGem.SimpleGemData tempGem	= new DefGem.SimpleGemData();
							tempGem.col						= cellList[j].point.x;
							tempGem.row						= cellList[j].point.y;
							delList.Add(tempGem);
						}
					}
					// get add list
					Cell[] addArray						= turnResult.change[checkDelIndex].add;
					addList								= new List<DefGem.SimpleGemData>();
					for (int i = 0; i < addArray.Length; i ++)
					{
						DefGem.SimpleGemData temp		= new DefGem.SimpleGemData();
						temp.col						= addArray[i].point.x;
						temp.row						= addArray[i].point.y;
						temp.type						= addArray[i].type;
						temp.state						= addArray[i].state;
						addList.Add(temp);
					}
					// The index moves forward before the asynchronous delete starts. When
					// CheckDelAndCreateFinish and then MoveFinish lead back here, the next step is
					// handled.
					checkDelIndex ++;
					// The delete animation and a 0.2 s wait run only when both lists have entries.
					// Otherwise deletion and creation start at once.
					if(delList.Count != 0 && addList.Count != 0)
					{
						Main.scene.fight.gem.DeleteAnimation(delList);
						CreateWaitFunction(0.2f, WaitFunctionType.WAIT_DELETE_GEM);
					}
					else
					{
						WaitDeleteGem();
					}
				}
			}
			// run next cmd
			else
			{
				// No step is left (or there is no turnResult), so the combo resets and the next
				// queued message is handled.
				serialDelCount	= 0;
				RunCMD();
			}
		}
	}
	/*---------------------------------------------------------

	delete and create pvp

	----------------------------------------------------------*/
	private void WaitDeleteGem()
	{
		// DELETE_AND_CREATE records the state while the gem subsystem deletes and refills the
		// board. CheckDelAndCreateFinish then moves to MOVE.
		ChangeState(DefFight.FightState.DELETE_AND_CREATE);
		Main.scene.fight.gem.DeleteAndCreatePVP(delList, addList);
		// play gem destory audio
		Main.sound.PlayGemDestory(serialDelCount);
		// create serial del efffect
		Main.scene.fight.effect.CreateSerialDelEffect(serialDelCount);
		// add serial del coutn
		serialDelCount ++;
	}

	/*---------------------------------------------------------

	check del and create finish

	----------------------------------------------------------*/
	public void CheckDelAndCreateFinish()
	{
		// MOVE lets falling gems settle. MoveFinish then re-enters CheckDelAndCreate for the next
		// step.
		ChangeState(DefFight.FightState.MOVE);
	}

	
	/*---------------------------------------------------------
	
	set next player

	----------------------------------------------------------*/
	void SetNextPlayer(ProtocolClient.SC_GameTurn _data, float _time)
	{
		Debug.Log("SetNextPlayer TurnResult !");
		// Turn messages carry no skill id or damage, so only board-change and buff effect data are
		// built.
		CheckTurnResult(0, _data.playerId, _data.result, null, _data.activeBuffList);

		// set active
		turnType		= _data.type;
		// This turnResult holds board changes that come with the turn start. ChangePlayer applies
		// them from index 0.
		turnResult		= _data.result;
		if(Main.scene.fight != null)
		{
			// set next player
			if(_data.playerId == Main.data.character.ID)
			{
				// The controller is not switched here. nextController is held until ChangePlayer
				// swaps it in.
				nextController	= DefFight.Controller.PLAYER;
			}
			else
			{
				nextController	= DefFight.Controller.NPC;
			}
		}

		// get player data
		DefFight.FightPlayerData playerData	= Main.scene.fight.data.GetPlayerData(DefFight.Controller.PLAYER);
		// Unlike a move message, self here always goes to the local PLAYER and target to NPC,
		// whoever's turn it is.
		playerData.hp						= _data.self.hp;
		playerData.totalHp					= _data.self.hpMax;
		playerData.attack					= _data.self.atk;
		playerData.redEnergy				= _data.self.magic.value[0];
		playerData.yellowEnergy				= _data.self.magic.value[2];
		playerData.blueEnergy				= _data.self.magic.value[1];
		playerData.greenEnergy				= _data.self.magic.value[3];
		playerData.purpleEnergy				= _data.self.magic.value[9];
		Main.scene.fight.data.SetPlayerData(playerData);
		Main.scene.fight.data.myBuffArray	= _data.self.buffList;

		DefFight.FightPlayerData npcData	= Main.scene.fight.data.GetPlayerData(DefFight.Controller.NPC);
		npcData.hp							= _data.target.hp;
		npcData.totalHp						= _data.target.hpMax;
		npcData.attack						= _data.target.atk;
		npcData.redEnergy					= _data.target.magic.value[0];
		npcData.yellowEnergy				= _data.target.magic.value[2];
		npcData.blueEnergy					= _data.target.magic.value[1];
		npcData.greenEnergy					= _data.target.magic.value[3];
		npcData.purpleEnergy				= _data.target.magic.value[9];
		Main.scene.fight.data.SetPlayerData(npcData);
		Main.scene.fight.data.npcBuffArray	= _data.target.buffList;

		// update skill cd
		Main.scene.fight.ui.UpdataCd(DefFight.Controller.PLAYER, _data.self.cdList);
		// Player cooldowns go to the UI, and opponent cooldowns go to the fight data.
		Main.scene.fight.data.UpdateNpcSkillCd(_data.target.cdList);

		// set round
		round				= _data.turn;

		// start count down time
		currentTime			= 0;
		// Subtracts the time the message waited in the queue. Example: remainSecs 30, queued at
		// 10.0 and handled at 12.5 gives 30 - 2 = 28, since the cast truncates 2.5.
		countDownTime		= _data.remainSecs - (int)(Time.time - _time);

		// play skill buff effect
		Main.scene.fight.skillBuffEffect.PlaySkillBuffEffect();
		Main.scene.fight.skillBuffEffect.data.Clear();

		// change player
		ChangePlayer();
		// Refreshes the UI after ChangePlayer has set the new active side.
		Main.scene.fight.ui.Update();
	}

	/*---------------------------------------------------------
	
	change player
		
	----------------------------------------------------------*/
	private void ChangePlayer()
	{
		// check fight script
		if(Main.scene.fight != null)
		{
			// Does nothing unless SetNextPlayer has set a pending controller. The pending value is
			// cleared below, so a second call makes no change.
			if(nextController != DefFight.Controller.NULL)
			{
				// attack again tip
				if(turnType == 1 || turnType == 2 || turnType == 3 || turnType == 4)
				{
					Main.scene.fight.ui.attackAgainTip.Open(turnType);
				}
				controller					= nextController;
				nextController				= DefFight.Controller.NULL;
				// change active player
				Main.scene.fight.ui.ChangeActive(controller);
				// check del and create
				checkDelIndex = 0;
				// Starts the turn's board changes. With none, this goes straight to RunCMD.
				CheckDelAndCreate();
			}
		}
	}

	/*---------------------------------------------------------

	swap

	----------------------------------------------------------*/
	public void Swap()
	{
		ChangeState(DefFight.FightState.SWAP);
	}

	/*---------------------------------------------------------
	
	start swap
		
	----------------------------------------------------------*/
	private void StartSwap()
	{
		if(Main.scene.fight != null)
		{
			// Removes any opponent highlight left by RtMove before the swap animation starts.
			Main.scene.fight.create.DelGemSelectEffect();
			Main.scene.fight.swap.StartSwap();
		}
	}


	/*---------------------------------------------------------
	
	is can swap
		
	----------------------------------------------------------*/
	public bool IsCanSwap()
	{
		// Input is allowed only when the board is idle, it is the local player's turn, no swap
		// command is awaiting a reply, and no timeout is being handled.
		if(fightState					== DefFight.FightState.NULL &&
			controller					== DefFight.Controller.PLAYER &&
			!isSendSwapCMD				&&
			!isTimeOut)
		{
			return true;
		}
		return false;
	}

	/*---------------------------------------------------------

	swap finish

	----------------------------------------------------------*/
	public void SwapFinish()
	{
		// is npc
		if(controller == DefFight.Controller.NPC)
		{
			// A null result on the opponent's turn means the swap produced nothing, so it is
			// animated back through SWAP_BACK.
			if(turnResult == null)
			{
				ChangeState(DefFight.FightState.SWAP_BACK);
			}
			else
			{
				SwapFinished();
			}
		}
		// is player
		else if(controller == DefFight.Controller.PLAYER)
		{
			// A swap started locally is only sent to the server here. The board changes wait for
			// the MOVE reply, whose RtMoving clears isPlayerSwap and calls SwapFinished.
			if(Main.scene.fight.swap.isPlayerSwap)
			{
				// send swap cmd
				Main.scene.fight.swap.SwapCMD();
			}
			else
			{
				SwapFinished();
			}
		}
	}
	/// <summary>
	/// Ends any swap step by starting the stored turnResult changes from index 0.
	/// </summary>
	private void SwapFinished()
	{
		// clear swap gem
		Main.scene.fight.swap.ClearSwapGem();
		// check del and create
		checkDelIndex	= 0;
		CheckDelAndCreate();
	}
	/*---------------------------------------------------------
	
	swap complate
		
	----------------------------------------------------------*/
	public void MoveComplate()
	{
		// is player
		if(controller == DefFight.Controller.PLAYER)
		{
			// clear swap gem
			Main.scene.fight.swap.ClearSwapGem();
		}
	}

	/*---------------------------------------------------------

	start swap back

	----------------------------------------------------------*/
	public void StartSwapBack()
	{
		if(Main.scene.fight != null)
		{
			// Allows a new swap command after a swap is rejected.
			Main.scene.fight.pvpController.isSendSwapCMD = false;
			isSwapBack		= true;
			Main.scene.fight.swap.StartSwapBack();
		}
	}

	/*---------------------------------------------------------

	swap back finish

	----------------------------------------------------------*/
	public void SwapBackFinish()
	{
		// Called when the swap-back animation ends. The swap is cleared and the board returns to
		// idle.
		if(Main.scene.fight != null)
		{
			// clear swap gem
			Main.scene.fight.swap.isPlayerSwap	= false;
			Main.scene.fight.swap.ClearSwapGem();
			// complate
			ChangeState(DefFight.FightState.NULL);
			// is time out
			if(isTimeOut)
			{
				// A pending timeout ends here, after the local swap was undone, and then moves on
				// to the queue. Otherwise the queue continues only while messages are being
				// handled.
				TimeOutSwapBackFinish();
			}
			else if(isRunCMD)
			{
				// apply next cmd
				RunCMD();
			}
		}
	}

	/*---------------------------------------------------------

	reset

	----------------------------------------------------------*/
	private void Reset(ProtocolClient.SC_GameBoardReset _data)
	{
		// The server board is stored for CreateGemList, which uses it once on entering CREATE.
		isRestart							= true;
		restertGemArray						= _data.list;
		Main.scene.fight.gem.ClearAll();
		Main.scene.fight.ui.head.resetTip.Open();
		// The reset chain runs CREATE, then CreateGemListFinish, MOVE and MoveFinish. It ends in
		// CheckDelAndCreate, which applies any remaining steps of the current turnResult.
		ChangeState(DefFight.FightState.CREATE);
	}

	/*---------------------------------------------------------
	
	use skill
		
	----------------------------------------------------------*/
	private void UseSkill(ProtocolClient.SC_GameUseSkill _buff)
	{
		Debug.Log("UseSkill TurnResult !");
		// close skill select tip
		Main.scene.fight.ui.head.skillSelectTip.Close();
		
		// Builds skill, board-change and buff effect data at once. The stat changes are applied
		// later, in SkillCasting.
		CheckTurnResult(_buff.skillId, _buff.playerId, _buff.result, _buff.damageList, _buff.activeBuffList);

		// clear skill
		Main.scene.fight.skill.ClearSkill();
		turnResult							= _buff.result;

		isSkill								= true;
		skillCastingInfo.skillID			= _buff.skillId;
		// Without skill parameters the selected gem position is set to -1, -1.
		if(_buff.skillParams != null)
		{
			Main.scene.fight.skill.SetSelectGemPos(_buff.skillParams);
		}
		else
		{
			Main.scene.fight.skill.SetSelectGemPos(-1, -1);
		}
		// Kept for SkillCasting, which runs after two timed waits.
		useSkillBuff						= _buff;

		// player skill
		DefEffect.EffectData effect			= Main.config.effect.GetEffectData(_buff.skillId, 1);
		// Effect data level 1 supplies the delay between the start effect and the cast.
		skillCastingInfo.effectDelay		= effect.skillStartTime;
		// Skill chain: wait for the tip time, then SkillEffectDelay plays the start effect and
		// waits effectDelay, then SkillCasting applies the result.
		CreateWaitFunction(Main.config.global.fightSkillTipTime, WaitFunctionType.SKILL_EFFECT);
	}

	/*---------------------------------------------------------

	skill casting

	----------------------------------------------------------*/
	private void SkillCasting()
	{
		// Stats are updated only when both sides are present; the board handling below runs in any
		// case.
		if(useSkillBuff	!= null && useSkillBuff.self != null && useSkillBuff.target != null)
		{
			// player skill
			if(Main.data.character.ID == useSkillBuff.playerId)
			{
				// For a skill, self is the caster, so the mapping follows the caster as in
				// RtMoving. Only the local caster starts a skill cooldown in the UI.
				skillCastingInfo._controller		= DefFight.Controller.PLAYER;
				DefFight.FightPlayerData playerData	= Main.scene.fight.data.GetPlayerData(DefFight.Controller.PLAYER);
				playerData.hp						= useSkillBuff.self.hp;
				playerData.totalHp					= useSkillBuff.self.hpMax;
				playerData.attack					= useSkillBuff.self.atk;
				playerData.redEnergy				= useSkillBuff.self.magic.value[0];
				playerData.yellowEnergy				= useSkillBuff.self.magic.value[2];
				playerData.blueEnergy				= useSkillBuff.self.magic.value[1];
				playerData.greenEnergy				= useSkillBuff.self.magic.value[3];
				playerData.purpleEnergy				= useSkillBuff.self.magic.value[9];
				Main.scene.fight.data.SetPlayerData(playerData);
				Main.scene.fight.data.myBuffArray	= useSkillBuff.self.buffList;

				DefFight.FightPlayerData npcData	= Main.scene.fight.data.GetPlayerData(DefFight.Controller.NPC);
				npcData.hp							= useSkillBuff.target.hp;
				npcData.totalHp						= useSkillBuff.target.hpMax;
				npcData.attack						= useSkillBuff.target.atk;
				npcData.redEnergy					= useSkillBuff.target.magic.value[0];
				npcData.yellowEnergy				= useSkillBuff.target.magic.value[2];
				npcData.blueEnergy					= useSkillBuff.target.magic.value[1];
				npcData.greenEnergy					= useSkillBuff.target.magic.value[3];
				npcData.purpleEnergy				= useSkillBuff.target.magic.value[9];
				Main.scene.fight.data.SetPlayerData(npcData);
				Main.scene.fight.data.npcBuffArray	= useSkillBuff.target.buffList;

				// update skill cd
				Main.scene.fight.ui.StartCd(DefFight.Controller.PLAYER, useSkillBuff.skillId);

				// skill effect
				DefSkill.SkillData skillData		= Main.config.skill.GetSkillData(useSkillBuff.skillId);
				// Shows the configured skill name over the caster's side.
				Main.scene.fight.ui.head.ShowPlayerSkillNameLabel(skillData.name);
			}
			// npc skill
			else
			{
				skillCastingInfo._controller		= DefFight.Controller.NPC;
				DefFight.FightPlayerData npcData	= Main.scene.fight.data.GetPlayerData(DefFight.Controller.NPC);
				npcData.hp							= useSkillBuff.self.hp;
				npcData.totalHp						= useSkillBuff.self.hpMax;
				npcData.attack						= useSkillBuff.self.atk;
				npcData.redEnergy					= useSkillBuff.self.magic.value[0];
				npcData.yellowEnergy				= useSkillBuff.self.magic.value[2];
				npcData.blueEnergy					= useSkillBuff.self.magic.value[1];
				npcData.greenEnergy					= useSkillBuff.self.magic.value[3];
				npcData.purpleEnergy				= useSkillBuff.self.magic.value[9];
				Main.scene.fight.data.SetPlayerData(npcData);
				Main.scene.fight.data.npcBuffArray	= useSkillBuff.self.buffList;

				DefFight.FightPlayerData playerData	= Main.scene.fight.data.GetPlayerData(DefFight.Controller.PLAYER);
				playerData.hp						= useSkillBuff.target.hp;
				playerData.totalHp					= useSkillBuff.target.hpMax;
				playerData.attack					= useSkillBuff.target.atk;
				playerData.redEnergy				= useSkillBuff.target.magic.value[0];
				playerData.yellowEnergy				= useSkillBuff.target.magic.value[2];
				playerData.blueEnergy				= useSkillBuff.target.magic.value[1];
				playerData.greenEnergy				= useSkillBuff.target.magic.value[3];
				playerData.purpleEnergy				= useSkillBuff.target.magic.value[9];
				Main.scene.fight.data.SetPlayerData(playerData);
				Main.scene.fight.data.myBuffArray	= useSkillBuff.target.buffList;

				// skill effect
				DefSkill.SkillData skillData		= Main.config.skill.GetSkillData(useSkillBuff.skillId);
				Main.scene.fight.ui.head.ShowNpcSkillNameLabel(skillData.name);
			}
		}

		// check turn result
		if(turnResult != null)
		{
			// play skill buff effect
			Main.scene.fight.skillBuffEffect.PlaySkillBuffEffect();
			Main.scene.fight.skillBuffEffect.data.Clear();
			// A skill that changes the board runs its steps from index 0. One without a turnResult
			// goes straight to the next message.
			checkDelIndex = 0;
			CheckDelAndCreate();
		}
		else
		{
			// apply next CMD
			RunCMD();
		}
	}

	private void SkillEffectDelay()
	{
		// Starts the skill sound and start effect, then waits for the delay read from effect data
		// in UseSkill.
		Main.scene.fight.skillBuffEffect.PlayEffectSound(skillCastingInfo.skillID, 1);
		Main.scene.fight.skillBuffEffect.PlaySkillStartEffect();
		CreateWaitFunction(skillCastingInfo.effectDelay, WaitFunctionType.SKILL_EFFECT_FINISH);
	}

	private void SkillEffectDelayFinish()
	{
		// Called when the SKILL_EFFECT_FINISH wait ends.
		SkillCasting();
	}

	/*---------------------------------------------------------
	
	time out
		
	----------------------------------------------------------*/
	private void TimeOut(ProtocolClient.SC_GameTurnTimeOut _data)
	{
		// close skill select tip
		Main.scene.fight.ui.head.skillSelectTip.Close();

		// delete gem effect
		Main.scene.fight.create.DelGemSelectEffect();

		// set is time out
		isTimeOut			= true;
		// clear skill
		Main.scene.fight.skill.ClearSkill();
		// set hp
		if(Main.data.character.ID == _data.playerId)
		{
			// A timeout message carries only HP, so only HP and max HP of the timed-out side
			// change.
			DefFight.FightPlayerData playerData	= Main.scene.fight.data.GetPlayerData(DefFight.Controller.PLAYER);
			playerData.hp						= _data.player.hp;
			playerData.totalHp					= _data.player.hpMax;
			Main.scene.fight.data.SetPlayerData(playerData);
		}
		else
		{
			DefFight.FightPlayerData npcData	= Main.scene.fight.data.GetPlayerData(DefFight.Controller.NPC);
			npcData.hp							= _data.player.hp;
			npcData.totalHp						= _data.player.hpMax;
			Main.scene.fight.data.SetPlayerData(npcData);
		}

		Main.scene.fight.ui.Update();

		// time out swap back
		TimeOutSwapBack();
	}

	/*---------------------------------------------------------

	time out swap back

	----------------------------------------------------------*/
	private void TimeOutSwapBack()
	{
		// If the local player has a swap in flight, the timeout waits: SwapBackFinish sees
		// isTimeOut and calls TimeOutSwapBackFinish. Otherwise it ends now.
		if(!Main.scene.fight.swap.isPlayerSwap)
		{
			TimeOutSwapBackFinish();
		}
	}

	/*---------------------------------------------------------

	time out swap back finish

	----------------------------------------------------------*/
	private void TimeOutSwapBackFinish()
	{
		// Clears the timeout so that IsCanSwap can allow input again, then continues with the
		// queue.
		isTimeOut		= false;
		// apply next cmd
		RunCMD();
	}

	/*---------------------------------------------------------

	game over

	----------------------------------------------------------*/
	private void GameOver(ProtocolClient.SC_PvPMatchEnd _buff)
	{
		// game over
		Main.scene.fight.ui.head.GameOverEffect(_buff);
	}


	/*---------------------------------------------------------

	get controller

	----------------------------------------------------------*/
	public DefFight.Controller GetController()
	{
		return controller;
	}


	/*---------------------------------------------------------
	
	add reset data
		
	----------------------------------------------------------*/
	public void AddResetData(ProtocolClient.SC_GameBoardReset _reset)
	{
		// Each Add* method stores the current time with the message. Only GAME_TURN uses it, to
		// take queue delay off the countdown.
		CMDData temp		= new CMDData();
		temp.time			= Time.time;
		temp.type			= CMDType.RESET;
		temp.reset			= _reset;
		cmdDataList.Add(temp);
		// Starts handling at once if the controller is idle and the fight has started. Otherwise
		// the message waits for RunCMD.
		StartCMD();
	}

	/*---------------------------------------------------------
	
	add move data
		
	----------------------------------------------------------*/
	public void AddMoveData(ProtocolClient.SC_GameMove _move)
	{
		CMDData temp		= new CMDData();
		temp.time			= Time.time;
		temp.type			= CMDType.MOVE;
		temp.move			= _move;
		cmdDataList.Add(temp);
		StartCMD();
	}

	/*---------------------------------------------------------
	
	add gameTurn data
		
	----------------------------------------------------------*/
	public void AddGameTurnData(ProtocolClient.SC_GameTurn _gameTurn)
	{
		CMDData temp		= new CMDData();
		temp.time			= Time.time;
		temp.type			= CMDType.GAME_TURN;
		temp.gameTurn		= _gameTurn;
		cmdDataList.Add(temp);
		StartCMD();
	}

	/*---------------------------------------------------------
	
	add skill data
		
	----------------------------------------------------------*/
	public void AddSkillData(ProtocolClient.SC_GameUseSkill _skill)
	{
		CMDData temp		= new CMDData();
		temp.time			= Time.time;
		temp.type			= CMDType.SKILL;
		temp.skill			= _skill;
		cmdDataList.Add(temp);
		StartCMD();
	}

	/*---------------------------------------------------------
	
	add time out data
		
	----------------------------------------------------------*/
	public void AddTimeOutData(ProtocolClient.SC_GameTurnTimeOut _timeOut)
	{
		CMDData temp		= new CMDData();
		temp.time			= Time.time;
		temp.type			= CMDType.TIME_OUT;
		temp.timeOut		= _timeOut;
		cmdDataList.Add(temp);
		StartCMD();
	}

	/*---------------------------------------------------------
	
	add game over data
		
	----------------------------------------------------------*/
	public void AddGameOver(ProtocolClient.SC_PvPMatchEnd _gameOver)
	{
		CMDData temp		= new CMDData();
		temp.time			= Time.time;
		temp.type			= CMDType.GAME_OVER;
		temp.gameOver		= _gameOver;
		cmdDataList.Add(temp);
		StartCMD();
	}

	/*---------------------------------------------------------
	
	start cmd
		
	----------------------------------------------------------*/
	private void StartCMD()
	{
		// is start fight
		if(!isStartFight)
		{
			// Messages stay queued until MoveFinish ends the opening board.
			return;
		}
		// other
		if(!isRunCMD)
		{
			// The busy flag is set before dispatch, because a handler can run its whole chain in
			// the same call and reach RunCMD, which may clear the flag.
			isRunCMD = true;
			// Only the front message is taken. Later ones are handled by RunCMD as each chain
			// ends.
			if(cmdDataList.Count > 0)
			{
				CMDData temp	= new CMDData();
				// Same dispatch as RunCMD; both branch lists must stay identical.
				temp	= cmdDataList[0];
				cmdDataList.RemoveAt(0);
				if(temp.type == CMDType.GAME_TURN)
				{
					SetNextPlayer(temp.gameTurn, temp.time);
				}
				else if(temp.type == CMDType.MOVE)
				{
					RtMove(temp.move);
				}
				else if(temp.type == CMDType.TIME_OUT)
				{
					TimeOut(temp.timeOut);
				}
				else if(temp.type == CMDType.RESET)
				{
					Reset(temp.reset);
				}
				else if(temp.type == CMDType.SKILL)
				{
					UseSkill(temp.skill);
				}
				else if(temp.type == CMDType.GAME_OVER)
				{
					GameOver(temp.gameOver);
				}
			}
		}
	}

	/*---------------------------------------------------------
	
	apply next cmd
		
	----------------------------------------------------------*/
	private void RunCMD()
	{
		// check next cmd
		if(cmdDataList.Count <= 0)
		{
			// An empty queue ends the busy period, so the next Add* call starts handling through
			// StartCMD.
			isRunCMD = false;
			// Idle state, which IsCanSwap requires before the player may swap.
			ChangeState(DefFight.FightState.NULL);
		}
		else
		{
			// Takes the next message without checking isRunCMD, since this is only reached from
			// the end of a chain or from an idle point.
			CMDData temp	= new CMDData();
			temp	= cmdDataList[0];
			cmdDataList.RemoveAt(0);
			if(temp.type == CMDType.GAME_TURN)
			{
				SetNextPlayer(temp.gameTurn, temp.time);
			}
			else if(temp.type == CMDType.MOVE)
			{
				RtMove(temp.move);
			}
			else if(temp.type == CMDType.TIME_OUT)
			{
				TimeOut(temp.timeOut);
			}
			else if(temp.type == CMDType.RESET)
			{
				Reset(temp.reset);
			}
			else if(temp.type == CMDType.SKILL)
			{
				UseSkill(temp.skill);
			}
			else if(temp.type == CMDType.GAME_OVER)
			{
				// GameOver shows the end effect and does not call RunCMD, so isRunCMD stays set
				// and later messages are not started.
				GameOver(temp.gameOver);
			}
		}
	}


	/*---------------------------------------------------------

	create wait function

	----------------------------------------------------------*/
	private void CreateWaitFunction(float _time, WaitFunctionType _type)
	{
		// Builds a new wait and stores it through ChangeState, so the state becomes WAIT_FUNCTION
		// and other board steps pause until it fires.
		WaitFunctionInfo info		= new WaitFunctionInfo();
		info.startWaitTime			= Time.time;
		info.waitTime				= _time;
		info.type					= _type;
		ChangeState(DefFight.FightState.WAIT_FUNCTION, info);
	}
	/*---------------------------------------------------------

	wait function

	----------------------------------------------------------*/
	private void WaitFunction(object _value)
	{
		// Replaces any earlier wait.
		waitFunctionInfo			= (WaitFunctionInfo)_value;
	}
	/*---------------------------------------------------------

	wait function finish

	----------------------------------------------------------*/
	private void WaitFunctionFinish()
	{
		// Sends a finished wait to its next step. A wait of type NULL does nothing and leaves the
		// state at WAIT_FUNCTION.
		if(waitFunctionInfo.type == WaitFunctionType.SKILL_EFFECT)
		{
			SkillEffectDelay();
		}
		else if(waitFunctionInfo.type == WaitFunctionType.SKILL_EFFECT_FINISH)
		{
			SkillEffectDelayFinish();
		}
		else if(waitFunctionInfo.type == WaitFunctionType.SHOW_SWAP_EFFECT)
		{
			ShowSwapEffectFinish();
		}
		else if(waitFunctionInfo.type == WaitFunctionType.WAIT_DELETE_GEM)
		{
			WaitDeleteGem();
		}
	}

	/*---------------------------------------------------------
	
	check turn result
		
	----------------------------------------------------------*/
	private void CheckTurnResult(int _skillID, int _playerID, TurnResult _turn, Damage[] _damageList, BuffList[] _buffList)
	{
		// set skill data
		if(_skillID != 0)
		{
			// A non-zero skill id adds a skill entry for the caster's side before the board
			// entries.
			Main.scene.fight.skillBuffEffect.data.CreateSkillData(_skillID, GetEffectTarget(_playerID));
			Main.scene.fight.skillBuffEffect.data.SaveData();
		}
		// damage effect
		if(_turn != null && _turn.change != null && _turn.change.Length > 0)
		{
			// change gem
			int i		= 0;
			// Only the first change may hold an exchange. If it does, one exchange entry lists its
			// target gems, and that change's remove groups are then skipped by starting the loop
			// below at 1.
			if(_turn.change[0].exchange != null)
			{
				i = 1;
				// create action
				Main.scene.fight.skillBuffEffect.data.CreateData(_turn.change[0].exchange.type, _turn.change[0].exchange.sourceId, GetEffectTarget(_playerID));
				Exchange[] exchanges		= _turn.change[0].exchange.exchangeList;
				for(int j = 0; j < exchanges.Length; j ++)
				{
					Main.scene.fight.skillBuffEffect.data.AddGem(exchanges[j].exchangeTo.point.x, exchanges[j].exchangeTo.point.y);
				}
				// save data
				Main.scene.fight.skillBuffEffect.data.SaveData();
			}
			// delete data
			for(int j = i; j < _turn.change.Length; j ++)
			{
				// Each remove group becomes one effect entry, with its cells, whole columns and
				// whole rows, credited to the acting side.
				BoardRemove[] removes				= _turn.change[j].remove;
				if(removes != null)
				{
					for(int k = 0; k < removes.Length; k ++)
					{
						// create action
						Main.scene.fight.skillBuffEffect.data.CreateData(removes[k].type, removes[k].sourceId, GetEffectTarget(_playerID));
						Cell[] cellList						= removes[k].cellList;
						for(int l = 0; l < cellList.Length; l ++)
						{
							Main.scene.fight.skillBuffEffect.data.AddGem(cellList[l].point.x, cellList[l].point.y);
						}
						sbyte[] cols						= removes[k].cols;
						if(cols != null)
						{
							for(int m = 0; m < cols.Length; m ++)
							{
								Main.scene.fight.skillBuffEffect.data.AddCol(cols[m]);
							}
						}
						sbyte[] rows						= removes[k].rows;
						if(rows != null)
						{
							for(int n = 0; n < rows.Length; n ++)
							{
								Main.scene.fight.skillBuffEffect.data.AddRow(rows[n]);
							}
						}
						// save data
						Main.scene.fight.skillBuffEffect.data.SaveData();
					}
				}
			}
		}
		// buff effect
		if(_buffList != null && _buffList.Length > 0)
		{
			// Each buff id in each list becomes its own entry, aimed at the side named by that
			// list's player id rather than by the actor.
			for(int i = 0; i < _buffList.Length; i ++)
			{
				Debug.Log("create buff data : player id : " + _buffList[i].playerid + "  ------------");
				if(_buffList[i].buffIdList != null && _buffList[i].buffIdList.Length > 0)
				{
					for(int j = 0; j < _buffList[i].buffIdList.Length; j ++)
					{
						Debug.Log("buff id : " + _buffList[i].buffIdList[j]);
						Main.scene.fight.skillBuffEffect.data.CreateBuffData(_buffList[i].buffIdList[j], GetEffectTarget(_buffList[i].playerid));
						// save data
						Main.scene.fight.skillBuffEffect.data.SaveData();
					}
				}
			}
		}
		// check buff item
		List<DefEffect.SkillBuffEffectData> buffList = Main.scene.fight.skillBuffEffect.data.GetDataList();
		// Entries of type 2 are buffs. A config entry with ID 0 or icon 0 opens no casting tip;
		// the others add a tip with the icon id as text on the buff's side.
		if(buffList != null && buffList.Count > 0)
		{
			for(int i = 0; i < buffList.Count; i ++)
			{
				// buff type
				if(buffList[i].type == 2)
				{
					DefBuff.BuffData buffData	= Main.config.buff.GetBuffData(buffList[i].ID);
					if(buffData.ID != 0)
					{
						if(buffData.icoID != 0)
						{
							// create buff 
							if(buffList[i].player == DefEffect.TARGET.PLAYER)
							{
								Main.scene.fight.uiObj.buffCastingTip.AddPlayer(buffData.icoID.ToString(), buffData.castingIDList);
							}
							else if(buffList[i].player == DefEffect.TARGET.NPC)
							{
								Main.scene.fight.uiObj.buffCastingTip.AddNpc(buffData.icoID.ToString(), buffData.castingIDList);
							}
						}
					}
				}
			}
		}
		// Only buff data is cleared here. The skill and board entries stay for
		// PlaySkillBuffEffect, which the caller runs before clearing all data.
		Main.scene.fight.skillBuffEffect.data.ClearBuffData();
	}
	/// <summary>
	/// Any id other than the local character id maps to NPC.
	/// </summary>
	private DefEffect.TARGET GetEffectTarget(int _playerID)
	{
		if(Main.data.character.ID == _playerID)
		{
			return DefEffect.TARGET.PLAYER;
		}
		return DefEffect.TARGET.NPC;
	}

	/// <summary>
	/// One queued server message. Only the field matching type is set.
	/// </summary>
	struct CMDData
	{
		public CMDType							type;
		/// <summary>
		/// Time.time when the message was queued.
		/// </summary>
		public float							time;
		public ProtocolClient.SC_GameUseSkill	skill;
		public ProtocolClient.SC_GameTurnTimeOut	timeOut;
		public ProtocolClient.SC_GameTurn		gameTurn;
		public ProtocolClient.SC_GameMove		move;
		public ProtocolClient.SC_GameBoardReset	reset;
		public ProtocolClient.SC_PvPMatchEnd	gameOver;
	}
	/// <summary>
	/// Message kinds dispatched by StartCMD and RunCMD.
	/// </summary>
	enum CMDType
	{
		SKILL,
		TIME_OUT,
		GAME_TURN,
		MOVE,
		RESET,
		GAME_OVER
	}

	/// <summary>
	/// Data for the skill being cast, carried across the timed waits of the skill chain.
	/// </summary>
	struct SkillCastingInfo
	{
		public DefFight.Controller		_controller;
		public int						skillID;
		public int						isTirggerBuff;
		public float					effectDelay;
	}

	/// <summary>
	/// A pending timed wait, polled by Run while in WAIT_FUNCTION.
	/// </summary>
	struct WaitFunctionInfo
	{
		public float					startWaitTime;
		public float					waitTime;
		public WaitFunctionType			type;
	}
	/// <summary>
	/// Selects the step that WaitFunctionFinish runs when a wait ends.
	/// </summary>
	enum WaitFunctionType
	{
		NULL,
		SKILL_EFFECT,
		SKILL_EFFECT_FINISH,
		SHOW_SWAP_EFFECT,
		WAIT_DELETE_GEM
	}
}
