/*
 * Runs one match-three battle as a state machine. Run is polled every frame and, depending on
 * fightState, drives the move, swap or AI helpers on Main.scene.fight, while ChangeState is the
 * one place that starts the work for a new state. The helpers report back through the public
 * *Finish methods, which choose the next state. A turn loops CREATE, MOVE, CHECK_DELETE,
 * DELETE_AND_CREATE and back to MOVE until nothing matches, then goes to ROUND_OVER, CHECK_AI and
 * finally NULL, where the side holding controller acts. When the AI finds no usable swap, ReStart
 * shuffles the current gems into a saved layout and rebuilds the board from it.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightController
{
    /// <summary>
    /// Seconds the NPC waits in the NULL state after getting the turn before Run lets it cast a
    /// skill or swap.
    /// </summary>
    private const float NPC_TIEM = 0.1f;
    /// <summary>
    /// Seconds after the player gets the turn before Run starts showing the swap hint, if the gem
    /// helper allows a hint.
    /// </summary>
    private const float PLAYER_TIME = 0.2f;
    /// <summary>
    /// Delay before falling resumes within one chain. It applies only from the second delete onward
    /// (deleteCount &gt; 1) and is measured from startMoveTime.
    /// </summary>
    private const float MOVE_TIME = 0.15f;

    /// <summary>
    /// Starts at 1 and goes up by one every second controller change in ChangeController.
    /// MinusRound can lower it. It is reported to FinishBattle when the battle ends.
    /// </summary>
    private int round = 1;                                                          // 回合数
    /// <summary>
    /// Counts controller changes inside the current round. ChangeController resets it to 0 when it
    /// reaches 2.
    /// </summary>
    private int currentRound;                                                       // 当前回合
    private DefFight.FightState fightState;                                         // 战斗状态
    /// <summary>
    /// Stays NULL until CheckControllerSpeed asks the fight data which side moves first.
    /// </summary>
    private DefFight.Controller controller = DefFight.Controller.NULL;              // 操作

    /// <summary>
    /// False while the opening board is being settled. The first successful AI check sets it. From
    /// then on, cascades are counted and the percent lists passed to CreateGemType and
    /// CreateGemCastingData are used.
    /// </summary>
    private bool isStartFight;                                                      // 开始战斗
    /// <summary>
    /// Set by ReStart so that CreateGemList rebuilds from the shuffled layout stored in the fight
    /// data. CheckAiFinish and Start clear it.
    /// </summary>
    private bool isReset;                                                           // 重置

    /// <summary>
    /// Time.time when the NPC's wait began. Run compares it with NPC_TIEM. NpcSwap sets it to 0.
    /// </summary>
    private float startNpcTime;
    /// <summary>
    /// Time.time when the player's turn or extra action began. Run compares it with PLAYER_TIME
    /// before showing a hint.
    /// </summary>
    private float startPlayerTime;

    /// <summary>
    /// Only counts while isStartFight is true. CheckAiFinish resets it, so the first fall of each
    /// new chain runs without the MOVE_TIME delay.
    /// </summary>
    private int deleteCount;                                                        // 消除次数
    private float startMoveTime;                                                    // 消除后落珠时间

    /// <summary>
    /// Set when a swap that matched nothing is reverted. The next ChangeController call clears it
    /// and returns without switching sides, so the side that made the failed swap keeps the turn.
    /// </summary>
    private bool isSwapBack;

    private float gameStartTime;                                                    // 游戏开始时间

    /// <summary>
    /// Latches once the largest delete reaches four during a turn, so the condition is noted only
    /// once. It is cleared in Start, ReStart and CheckAiFinish.
    /// </summary>
    private bool isTipAtkAgain;

    /// <summary>
    /// Run allows an NPC skill only while currentAiSkillRound &lt; aiSkillRound,
    /// currentAiSkillCastingCount &lt; aiSkillCastingCount and aiSkillCastingType equals 3.
    /// ChangeController resets both current counters.
    /// </summary>
    private int aiSkillCastingCount;
    private int currentAiSkillCastingCount;
    private int aiSkillRound;
    private int currentAiSkillRound;
    private int aiSkillCastingType;

    /// <summary>
    /// True when the last action deleted a group of four or more, meaning the same side acts again
    /// instead of handing over the turn.
    /// </summary>
    private bool isGoonAction;

    private bool _isWin;

    /// <summary>
    /// Set for good by the first ReStart. After that, CreateGemList never reuses the configured
    /// start layout.
    /// </summary>
    private bool isTestReset;
    /// <summary>
    /// Cleared on an extra action and set when the turn passes normally. CheckRoundOver only
    /// spreads gems when it is set and the round is halfway through (currentRound == 1).
    /// </summary>
    private bool isSwapPlayer;
    private bool isResetMapGameOver;

    /// <summary>
    /// Records the start time that CheckRoundOver later passes to FinishBattle, and prepares the
    /// grid view. Start is what enters the first state.
    /// </summary>
    public void Init()
    {
        gameStartTime = Time.time;

        DefChapter.BattleData battleData = Main.data.readyFight.GetBattleData();

        Main.scene.fight.ui.uiObj.SetMapGrid();                        // 初始化珠子格子
    }

    public void Destroy()
    {
    }

    /// <summary>
    /// Called each frame with the current time. It first advances whichever helper owns the current
    /// state, then handles the waiting side's timer. It does nothing while Main.scene.fight is
    /// null.
    /// </summary>
    public void Run(float _time)
    {
        if (Main.scene.fight != null)
        {
            if (fightState == DefFight.FightState.MOVE)
            {
                // Example: on the first delete of a chain, deleteCount becomes 1 and the gems fall
                // at once. On the second, deleteCount is 2, so move.Run is held back until 0.15 s
                // after DeleteAndCreateFinish stamped startMoveTime.
                if (isStartFight && deleteCount > 1)
                {
                    if (_time - startMoveTime >= MOVE_TIME)
                    {
                        Main.scene.fight.move.Run(_time);
                    }
                }
                else
                {
                    Main.scene.fight.move.Run(_time);
                }
            }
            else if (fightState == DefFight.FightState.SWAP || fightState == DefFight.FightState.SWAP_BACK || fightState == DefFight.FightState.NPC_SWAP)
            {
                // The same swap helper runs the player's swap, the revert of an unproductive swap,
                // and the NPC's automatic swap.
                Main.scene.fight.swap.Run(_time);
            }
            else if (fightState == DefFight.FightState.CHECK_AI)
            {
                // CHECK_AI is polled every frame. The AI helper reports its result through
                // CheckAiFinish.
                Main.scene.fight.ai.CheckAi();
            }

            // The NPC acts only after NPC_TIEM has passed and only in the NULL state. Once NpcSwap
            // moves the state away from NULL, this branch stops firing.
            if (controller == DefFight.Controller.NPC && startNpcTime != -1)
            {
                if (_time - startNpcTime >= NPC_TIEM && fightState == DefFight.FightState.NULL)
                {
                    int skillID = Main.scene.fight.ai.GetSkillID();

                    if (skillID != 0 && currentAiSkillRound < aiSkillRound && currentAiSkillCastingCount < aiSkillCastingCount && aiSkillCastingType == 3)
                    {
                        // The attempt is counted before IsRun is checked, so a cast that does not
                        // start still uses up one of the allowed casts for this turn.
                        currentAiSkillCastingCount++;

                        if (Main.scene.fight.IsRun())
                        {
                            Debug.Log("npc casting skill : " + skillID);

                            Main.scene.fight.skill.ReadyCasting(skillID, 1);
                        }
                    }
                    else
                    {
                        // When no skill is allowed or available, the NPC's action is an automatic
                        // swap.
                        NpcSwap();
                    }
                }
            }
            else if (controller == DefFight.Controller.PLAYER && startPlayerTime != -1)
            {
                // Checked every frame while the player idles in NULL. The hint appears once
                // PLAYER_TIME has passed and the gem helper says a hint can be shown.
                if (Main.scene.fight.gem.IsCanTipSwap() && _time - startPlayerTime >= PLAYER_TIME && fightState == DefFight.FightState.NULL)
                {
                    SwapTip();
                }
            }
        }
    }

    /// <summary>
    /// Clears the board and the per-turn flags, then enters STORY or CREATE. With _isReset true,
    /// the round, the cascade count and the AI skill counters carry over. With _isReset false they
    /// return to their starting values.
    /// </summary>
    public void Start(bool _isReset = false)
    {
        if (Main.scene.fight != null)
        {
            Main.scene.fight.swap.ClearSwapGem();
            Main.scene.fight.gem.ClearAll();
            Main.scene.fight.ui.Update();
        }

        isReset = false;
        isTipAtkAgain = false;
        isStartFight = false;
        isGoonAction = false;
        // Returning the dialog step to 0 means the next ChangeStateDelegate call leads to CREATE
        // again.
        currentDialogState = 0;

        if (!_isReset)
        {
            deleteCount = 0;
            round = 1;
            currentRound = 0;
            currentAiSkillCastingCount = 0;
            currentAiSkillRound = 0;
        }

        // STORY is chosen while the fight data reports the battle as unfinished. ShowDialog has no
        // body, so entering STORY only records the state.
        if (!Main.scene.fight.data.IsBattleFinish())
        {
            ChangeState(DefFight.FightState.STORY);
        }
        else
        {
            ChangeState(DefFight.FightState.CREATE);
        }
    }

    public bool IsStartFight()
    {
        return isStartFight;
    }

    /// <summary>
    /// Sets fightState before running the handler. Some handlers end up calling a *Finish method
    /// that calls ChangeState again, and the later state must be the one that remains. MOVE,
    /// SWAP_BACK's animation, NPC_SWAP and CHECK_AI have no work here beyond what is listed,
    /// because Run polls them. _isCheckAi only matters for ROUND_OVER.
    /// </summary>
    private void ChangeState(DefFight.FightState _fightState, bool _isCheckAi = true)
    {
        fightState = _fightState;

        if (fightState == DefFight.FightState.STORY)
        {
            ShowDialog();
        }
        else if (fightState == DefFight.FightState.CREATE)
        {
            CreateGemList();
        }
        else if (fightState == DefFight.FightState.CHECK_DELETE)
        {
            CheckDelete();
        }
        else if (fightState == DefFight.FightState.DELETE_AND_CREATE)
        {
            DeleteAndCreate();
        }
        else if (fightState == DefFight.FightState.SWAP)
        {
            StartSwap();
        }
        else if (fightState == DefFight.FightState.SWAP_BACK)
        {
            StartSwapBack();
        }
        else if (fightState == DefFight.FightState.ROUND_OVER)
        {
            CheckRoundOver(_isCheckAi);
        }
        else if (fightState == DefFight.FightState.NULL)
        {
            if (Main.scene.fight != null)
            {
                // Refreshes the UI each time control returns to the waiting state.
                Main.scene.fight.ui.Update();
            }
        }
    }

    private void ShowDialog()
    {
    }

    private int currentDialogState;
    /// <summary>
    /// The first call moves to CREATE. The second only advances the step, and later calls do
    /// nothing until Start resets currentDialogState.
    /// </summary>
    private void ChangeStateDelegate()
    {
        if (currentDialogState == 0)
        {
            currentDialogState++;
            ChangeState(DefFight.FightState.CREATE, true);
        }
        else if (currentDialogState == 1)
        {
            currentDialogState++;
        }
    }

    /// <summary>
    /// Chooses the board source in priority order. First comes the configured start layout, but
    /// only when the battle has gemStart set and no ReStart has happened. Next comes the saved
    /// reset layout, used when isReset is set and one exists. Otherwise it builds a random 8x8
    /// board. The chosen list goes to create.CreateNewList.
    /// </summary>
    private void CreateGemList()
    {
        List<DefGem.SimpleGemData> simpleGemDataList;
        List<DefGem.GemCastingData> gemDataList;
        if (Main.scene.fight != null)
        {
            List<DefGem.GemStartData> gemStartList = Main.data.readyFight.GetGemStartData();

            if (Main.data.readyFight.GetBattleData().gemStart != 0 && gemStartList != null && !isTestReset)
            {
                Main.scene.fight.create.CreateNewList(gemStartList);
            }
            else if (isReset && Main.scene.fight.data.GetResetGemData() != null)
            {
                Main.scene.fight.create.CreateNewList(Main.scene.fight.data.GetResetGemData());
            }
            else
            {
                int gemResCount = Main.scene.fight.create.GetGemResCount();

                if (gemResCount > 0)
                {
                    simpleGemDataList = new List<DefGem.SimpleGemData>();
                    gemDataList = new List<DefGem.GemCastingData>();
                    // Fills the board row by row: i is the row and chessI the column, so cells are
                    // produced in reading order.
                    for (int i = 0; i < 8; i++)
                    {
                        for (int chessI = 0; chessI < 8; chessI++)
                        {
                            // UnityEngine.Random.Range with ints excludes the upper bound, so this
                            // roll is 0 to 999.
                            int rdmGemRes = UnityEngine.Random.Range(0, 1000);

                            DefGem.GemCastingData castingData = Main.scene.fight.data.GetCreateGemCastingData(rdmGemRes);
                            DefGem.SimpleGemData data = new DefGem.SimpleGemData();
                            data.col = chessI;
                            data.row = i;
                            data.type = castingData.type;
                            // Compares the new gem only with the gem to its left and the gem above
                            // it, the two neighbours already generated. A same-type neighbour
                            // marks the draw as rejected. Example: at row 2, column 3, a match
                            // with (row 2, col 2) or (row 1, col 3) forces a redraw. No two
                            // neighbours share a type, so the first board has no lines of three.
                            for (int index = 0; index < simpleGemDataList.Count; index++)
                            {
                                if (simpleGemDataList[index].row == data.row)
                                {
                                    if (simpleGemDataList[index].col == data.col - 1)
                                    {
                                        if (simpleGemDataList[index].type == data.type)
                                        {
                                            data.type = -1;
                                            break;
                                        }
                                    }
                                }
                                if (simpleGemDataList[index].row == data.row - 1)
                                {
                                    if (simpleGemDataList[index].col == data.col)
                                    {
                                        if (simpleGemDataList[index].type == data.type)
                                        {
                                            data.type = -1;
                                            break;
                                        }
                                    }
                                }
                            }
                            if (data.type != -1)
                            {
                                simpleGemDataList.Add(data);
                                gemDataList.Add(castingData);
                            }
                            else
                            {
                                // Undoes the column step so the same cell is rolled again. The
                                // cell keeps being retried until a type differs from both
                                // neighbours.
                                chessI--;
                                continue;
                            }
                        }
                    }
                    Main.scene.fight.create.CreateNewList(gemDataList);
                }
            }
        }
    }
    /// <summary>
    /// Draws from 0 to 1000 inclusive and repeats until the fight data maps the roll to a type
    /// other than -1. It returns -1 only when there are no gem resources.
    /// </summary>
    public int CreateGemType()
    {
        int gemResCount = Main.scene.fight.create.GetGemResCount();
        if (gemResCount > 0)
        {
            while (true)
            {
                int rdmGemRes = UnityEngine.Random.Range(0, 1001);
                int type = 0;
                type = Main.scene.fight.data.GetCreateGemType(rdmGemRes);
                if (type != -1)
                {
                    return type;
                }
            }
        }
        return -1;
    }
    /// <summary>
    /// Same redraw loop as CreateGemType, but it returns the full casting data. When there are no
    /// gem resources, the fresh object with type -1 comes back.
    /// </summary>
    public DefGem.GemCastingData CreateGemCastingData()
    {
        DefGem.GemCastingData gemCastingData = new DefGem.GemCastingData();
        gemCastingData.type = -1;

        int gemResCount = Main.scene.fight.create.GetGemResCount();
        if (gemResCount > 0)
        {
            while (true)
            {
                int rdmGemRes = UnityEngine.Random.Range(0, 1001);
                gemCastingData = Main.scene.fight.data.GetCreateGemCastingData(rdmGemRes);

                if (gemCastingData.type != -1)
                {
                    return gemCastingData;
                }
            }
        }
        return gemCastingData;
    }

    /// <summary>
    /// Uses the supplied percent list only once the fight has started. During the opening setup it
    /// uses the default weights.
    /// </summary>
    public int CreateGemType(List<float> _percentList)
    {
        int gemResCount = Main.scene.fight.create.GetGemResCount();
        if (gemResCount > 0)
        {
            while (true)
            {
                int rdmGemRes = UnityEngine.Random.Range(0, 1001);
                int type = 0;

                if (isStartFight)
                {
                    type = Main.scene.fight.data.GetCreateGemType(rdmGemRes, _percentList);
                }
                else
                {
                    type = Main.scene.fight.data.GetCreateGemType(rdmGemRes);
                }

                if (type != -1)
                {
                    return type;
                }
            }
        }
        return -1;
    }
    /// <summary>
    /// Like CreateGemType(List&lt;float&gt;), the percent weighting applies only after
    /// isStartFight. Before that, the unweighted lookup is used.
    /// </summary>
    public DefGem.GemCastingData CreateGemCastingData(List<float> _percentList)
    {
        DefGem.GemCastingData gemCastingData = new DefGem.GemCastingData();
        gemCastingData.type = -1;

        int gemResCount = Main.scene.fight.create.GetGemResCount();
        if (gemResCount > 0)
        {
            while (true)
            {
                int rdmGemRes = UnityEngine.Random.Range(0, 1001);

                if (isStartFight)
                {
                    gemCastingData = Main.scene.fight.data.GetCreateGemCastingData(rdmGemRes, _percentList);
                }
                else
                {
                    gemCastingData = Main.scene.fight.data.GetCreateGemCastingData(rdmGemRes);
                }

                if (gemCastingData.type != -1)
                {
                    return gemCastingData;
                }
            }
        }
        return gemCastingData;
    }

    /// <summary>
    /// Opens round data for the new board, then hands off to MOVE so Run lets the gems fall.
    /// </summary>
    public void CreateGemListFinish()
    {
        Main.scene.fight.data.StartRoundData();
        ChangeState(DefFight.FightState.MOVE);
    }

    /// <summary>
    /// Every fall ends with a match check, which is what turns a delete into a cascade.
    /// </summary>
    public void MoveFinish()
    {
        ChangeState(DefFight.FightState.CHECK_DELETE);
    }

    /// <summary>
    /// The delete helper answers through CheckDeleteFinish.
    /// </summary>
    private void CheckDelete()
    {
        if (Main.scene.fight != null)
        {
            Main.scene.fight.deleteNew.CheckIsCanDelete();
        }
    }
    /// <summary>
    /// With a match, it deletes and continues the cascade. Without one, it updates the skill bar
    /// and closes and reopens round data. It then either reverts a swap that matched nothing or
    /// moves on to ROUND_OVER.
    /// </summary>
    public void CheckDeleteFinish(bool _isHaveDel)
    {
        if (Main.scene.fight != null)
        {
            // Only noted once the fight has started and the UI has an attackAgainTip object.
            // isTipAtkAgain keeps it to once per turn.
            if (Main.scene.fight.deleteNew.GetDelMax() >= 4 && isStartFight && !isTipAtkAgain && Main.scene.fight.ui.attackAgainTip != null)
            {
                isTipAtkAgain = true;
            }

            if (_isHaveDel)
            {
                // Forgetting the swap pair here is what stops a productive swap from being
                // reverted when the cascade ends.
                Main.scene.fight.swap.ClearSwapGem();
                ChangeState(DefFight.FightState.DELETE_AND_CREATE);
            }
            else
            {
                Main.scene.fight.ui.playerMy.skillBar.UpdateInfo(DefFight.Controller.PLAYER, Main.scene.fight.data.GetPlayerData(DefFight.Controller.PLAYER));

                Main.scene.fight.data.EndRoundData();
                Main.scene.fight.data.StartRoundData();

                // A swap pair still remembered at this point means the swap never produced a
                // match, so it is animated back.
                if (Main.scene.fight.swap.IsHaveSwapGem())
                {
                    ChangeState(DefFight.FightState.SWAP_BACK);
                }
                else
                {
                    ChangeState(DefFight.FightState.ROUND_OVER);
                }
            }
        }
    }

    /// <summary>
    /// The gem helper reports completion through DeleteAndCreateFinish.
    /// </summary>
    private void DeleteAndCreate()
    {
        if (Main.scene.fight != null)
        {
            Main.scene.fight.gem.DeleteAndCreate();
        }
    }

    public void DeleteAndCreateFinish()
    {
        // Cascades are only counted, and the MOVE_TIME delay only armed, once the fight has
        // started. This lets the opening board settle without pauses.
        if (isStartFight)
        {
            deleteCount++;
            startMoveTime = Time.time;
        }
        Main.scene.fight.data.EndRoundData();
        Main.scene.fight.data.StartRoundData();

        FightGem fightGem = Main.scene.fight.gem;
        fightGem.CheckGemState();

        Main.scene.fight.ui.playerMy.skillBar.UpdateInfo(DefFight.Controller.PLAYER, Main.scene.fight.data.GetPlayerData(DefFight.Controller.PLAYER));

        // Back to MOVE, so the new gems fall and CHECK_DELETE runs again. This loop ends when
        // CheckDeleteFinish finds nothing.
        ChangeState(DefFight.FightState.MOVE);
    }

    /// <summary>
    /// Checks for a winner first. Without one, it normally starts an AI search for a usable swap.
    /// With _isCheckAi false, which comes from SwapBackFinish, it skips the search and calls
    /// CheckAiFinish with whatever targetGem and swapGem the AI last left.
    /// </summary>
    public void CheckRoundOver(bool _isCheckAi = true)
    {
        if (Main.scene.fight != null)
        {
            DefFight.Controller winPlayer = IsGameOver();

            if (winPlayer != DefFight.Controller.NULL)
            {
                // Any winner other than the NPC counts as a player win.
                _isWin = true;

                if (winPlayer == DefFight.Controller.NPC)
                {
                    _isWin = false;
                }

                Main.scene.fight.EndFight();

                if (Main.cmd != null)
                {
                    // Only reported when Main.cmd exists. The report carries the start time
                    // recorded by Init and the round number reached.
                    Main.cmd.chapter.FinishBattle
                    (
                        Main.data.readyFight.GetInstanceId(),
                        Main.scene.fight.data.GetPlayerData(DefFight.Controller.PLAYER),
                        Main.scene.fight.data.GetPlayerData(DefFight.Controller.NPC),
                        gameStartTime,
                        round,
                        _isWin
                     );
                }

                // STORY is entered only after a player win while the battle data is still
                // unfinished. Otherwise the state stays ROUND_OVER, and Run drives nothing
                // further.
                if (!Main.scene.fight.data.IsBattleFinish() && _isWin)
                {
                    ChangeState(DefFight.FightState.STORY, _isWin);
                }
                else
                {
                    // 战斗结束
                }
            }
            else if (_isCheckAi)
            {
                // Spreads the gems only halfway through a round (currentRound == 1) and only when
                // the last turn passed normally.
                if (currentRound == 1 && isSwapPlayer)
                {
                    Main.scene.fight.gem.SpreadGem();
                }
                Main.scene.fight.ai.StartCheckAi(30);
                // CHECK_AI makes Run poll ai.CheckAi each frame until the AI calls CheckAiFinish.
                ChangeState(DefFight.FightState.CHECK_AI, true);
            }
            else
            {
                CheckAiFinish();
            }
        }
    }

    /// <summary>
    /// A usable move exists when the AI found both gems (type not -1) and isHaveSwap is set. The
    /// first time, this starts the fight: it picks the first side and reads the buff lists. A
    /// pending buff cast only clears its flag. Otherwise it decides between an extra action and
    /// passing the turn. Every path with a move ends in the NULL state. With no move, the board is
    /// reshuffled through ReStart.
    /// </summary>
    public void CheckAiFinish()
    {
        if (Main.scene.fight.ai.targetGem.type != -1 && Main.scene.fight.ai.swapGem.type != -1 && Main.scene.fight.ai.isHaveSwap)
        {
            if (!isStartFight)
            {
                isStartFight = true;

                CheckControllerSpeed();

                CheckSuit();
                CheckEquip();
            }
            else if (Main.scene.fight.buff.isBuffCasting)
            {
                Main.scene.fight.buff.isBuffCasting = false;
            }
            else
            {
                // Example: if the largest delete this turn was four gems, both timers restart, the
                // same controller gets another active count, and the turn is not passed.
                if (Main.scene.fight.deleteNew.GetDelMax() >= 4)
                {
                    isGoonAction = true;
                    startNpcTime = Time.time;
                    startPlayerTime = Time.time;

                    Main.scene.fight.data.AddActiveCount(controller);

                    isSwapPlayer = false;
                }
                else
                {
                    isGoonAction = false;
                    // When a skill is readied, the turn passes only if the skill allows a
                    // controller change and this is not a reset board. With no skill readied, the
                    // turn always passes.
                    if (Main.scene.fight.skill.IsReadySkill() && Main.scene.fight.skill.IsChangeController() && !isReset && !isGoonAction)
                    {
                        ChangeController();
                    }
                    else if (!Main.scene.fight.skill.IsReadySkill() && !isGoonAction)
                    {
                        ChangeController();
                    }
                    isSwapPlayer = true;
                }

                // Resetting here means the next chain's first fall has no MOVE_TIME delay.
                deleteCount = 0;
            }

            // These resets run for every outcome above, so the next action starts with no delete
            // maximum, readied skill or creation IDs left over.
            Main.scene.fight.data.StartRoundData();
            Main.scene.fight.deleteNew.ClearDelMax();
            Main.scene.fight.skill.ClearSkill();
            Main.scene.fight.gem.ResetStateWhenDelNear();
            Main.scene.fight.create.ClearCreateID();
            isTipAtkAgain = false;
            isReset = false;

            // NULL is the only state in which IsCanSwap, IsCanCastingSkill and the timers in Run
            // allow a new action.
            ChangeState(DefFight.FightState.NULL, true);
        }
        else
        {
            // Before the fight starts, no per-turn state needs clearing, so only the shuffle runs.
            if (isStartFight)
            {
                deleteCount = 0;
                Main.scene.fight.data.StartRoundData();
                Main.scene.fight.skill.ClearSkill();
                Main.scene.fight.gem.ResetStateWhenDelNear();
                Main.scene.fight.create.ClearCreateID();
                isTipAtkAgain = false;
                isReset = false;
            }
            ReStart();
        }
    }

    /// <summary>
    /// Copies the gem list before ClearAll so the shuffle works on the old pieces, then stores a
    /// new layout and re-enters CREATE. isReset makes CreateGemList take that layout, and
    /// isTestReset keeps the configured start layout from being used again.
    /// </summary>
    public void ReStart()
    {
        if (Main.scene.fight != null)
        {
            isTestReset = true;
            isReset = true;

            if (Main.scene.fight != null)
            {
                List<FightGemObj> gemBackList = new List<FightGemObj>(Main.scene.fight.gem.GetGemList());
                Main.scene.fight.swap.ClearSwapGem();
                Main.scene.fight.gem.ClearAll();
                Main.scene.fight.ui.Update();
                _resetMap(gemBackList);
            }
            isTipAtkAgain = false;
            ChangeState(DefFight.FightState.CREATE, true);
        }
    }

    /// <summary>
    /// Counts shuffles over the whole life of this controller. Start does not reset it. Past 100,
    /// _resetMap returns without storing a layout, so CreateGemList reuses whatever reset layout
    /// the data already holds, or a random board if it holds none.
    /// </summary>
    int currentMapMaxCount;                         // 当前点数
    private const int resetMapMaxCount = 100;       // 总点数
    /// <summary>
    /// Gems with reset == 1 keep their cells, and those cells are reserved. The rest are placed one
    /// at a time into cells 0 to 63 in reading order, each picked at random. A pick that would
    /// complete a line of three is instead traded with an already placed gem, if some trade leaves
    /// the placed map free of lines. After a direct placement, up to three more gems are laid to
    /// its right using a same/different type pattern. The pinned gems are then added back, and the
    /// result is sorted and saved.
    /// </summary>
    private void _resetMap(List<FightGemObj> gemBackList)
    {
        currentMapMaxCount++;
        if (currentMapMaxCount > resetMapMaxCount)
        {
            Debug.Log("玩家输");
            return;
        }

        List<Vector2> neiborList = new List<Vector2>();
        List<FightGemObj> notResetGemBackList = _getNotResetObj(gemBackList);
        for (int i = 0; i < notResetGemBackList.Count; i++)
        {
            neiborList.Add(new Vector2(notResetGemBackList[i].col, notResetGemBackList[i].row));
        }

        int twoCol = 0;
        int gemBackCount = gemBackList.Count;
        List<FightGemObj> newGemBackList = new List<FightGemObj>();

        int pointIndex = 0;
        // Runs until every movable gem has been moved from gemBackList into newGemBackList.
        while (gemBackList.Count > 0)
        {
            int randomGemIndex = Random.Range(0, gemBackList.Count);

            // Example: pointIndex 19 gives column 3, row 2.
            Vector2 pointPos = _convertPointToPos(pointIndex);
            FightGemObj gemBackObj = gemBackList[randomGemIndex];
            int tempCol = gemBackList[randomGemIndex].col;
            int tempRow = gemBackList[randomGemIndex].row;
            // 落点是否规划过
            if (neiborList.Contains(new Vector2(pointPos.x, pointPos.y)))
            {
                // A reserved cell is skipped by advancing the cell index without consuming a gem.
                pointIndex++;
                continue;
            }
            else
            {
                // Tentatively puts the picked gem on the current cell so _isClearUp can test it
                // against the gems already placed.
                gemBackList[randomGemIndex].col = (int)pointPos.x;
                gemBackList[randomGemIndex].row = (int)pointPos.y;

                // 检查随机出的位置是否不三消
                if (!_isClearUp(newGemBackList, gemBackList[randomGemIndex]))
                {
                    // 不三消
                    pointIndex++;
                    newGemBackList.Add(gemBackList[randomGemIndex]);
                    gemBackList.RemoveAt(randomGemIndex);
                }
                else
                {
                    // 三消
                    // 交换位置
                    int swapIndex = 0;
                    // Tries each placed gem in turn. The picked gem takes that gem's cell, and the
                    // placed gem moves to the current cell. The first trade after which
                    // _isMapClear finds no line anywhere is kept. Otherwise the trade is undone.
                    for (swapIndex = 0; swapIndex < newGemBackList.Count; swapIndex++)
                    {
                        int tempCol1, tempRow1;

                        FightGemObj swapGemData = newGemBackList[swapIndex];
                        tempCol1 = swapGemData.col;
                        tempRow1 = swapGemData.row;

                        tempRow = gemBackList[randomGemIndex].row;
                        tempCol = gemBackList[randomGemIndex].col;

                        swapGemData.col = tempCol;
                        swapGemData.row = tempRow;

                        gemBackList[randomGemIndex].col = tempCol1;
                        gemBackList[randomGemIndex].row = tempRow1;

                        newGemBackList[swapIndex] = gemBackList[randomGemIndex];
                        newGemBackList.Add(swapGemData);

                        // On success, the picked gem is now in newGemBackList at swapIndex and the
                        // displaced gem is appended, so the current cell is filled and pointIndex
                        // moves on.
                        if (!_isMapClear(newGemBackList))
                        {
                            pointIndex++;
                            gemBackList.RemoveAt(randomGemIndex);
                            break;
                        }
                        else
                        {
                            swapGemData.row = tempRow1;
                            swapGemData.col = tempCol1;

                            gemBackList[randomGemIndex].row = tempRow;
                            gemBackList[randomGemIndex].col = tempCol;

                            newGemBackList[swapIndex] = swapGemData;
                            newGemBackList.RemoveAt(newGemBackList.Count - 1);
                        }
                    }
                    // When no trade worked, the gem stays in the pool, and the next pass picks a
                    // random gem again for the same cell. A successful trade also continues, so it
                    // skips the pattern step below.
                    if (swapIndex.Equals(newGemBackList.Count))
                    {
                        gemBackList[randomGemIndex].col = tempCol;
                        gemBackList[randomGemIndex].row = tempRow;
                    }
                    continue;
                }

                bool currentTimeChessType = false;
                // Chooses one of five same/different patterns, 0 to 4, for the gems laid to the
                // right of the one just placed.
                int randomType = Random.Range(0, 5);
                // Once fewer than 32 gems remain and no pattern 0 or 1 has completed yet, pattern
                // 0 is forced.
                if (gemBackList.Count < 32 && twoCol.Equals(0))
                {
                    randomType = 0;
                }
                int temp = 0;
                // Stops early at the right edge, at a reserved cell, when no suitable gem is left,
                // or when the next gem would make a line of three. Each stop leaves temp below 3.
                for (temp = 0; temp < 3; temp++)
                {
                    int ramdomColIndex = _getGemObj(gemBackList, gemBackObj, temp, randomType, ref currentTimeChessType);
                    // Example: with the first gem at column 6, temp 0 targets column 7, and temp 1
                    // would target column 8, which ends the run.
                    if (ramdomColIndex == -1 || (int)(pointPos.x + temp + 1) >= 8)
                    {
                        temp--;
                        break;
                    }
                    if (neiborList.Contains(new Vector2(pointPos.x + 1 + temp, pointPos.y)))
                    {
                        pointIndex++;
                        temp--;
                        break;
                    }
                    else
                    {
                        int colIndex = gemBackList[ramdomColIndex].col;
                        int rowIndex = gemBackList[ramdomColIndex].row;

                        gemBackList[ramdomColIndex].col = (int)(pointPos.x + temp + 1);
                        gemBackList[ramdomColIndex].row = (int)pointPos.y;

                        // The added gem is checked against the gems already placed. If it would
                        // complete a line, it gets its old coordinates back and the run ends.
                        if (!_isClearUp(newGemBackList, gemBackList[ramdomColIndex]))
                        {
                            pointIndex++;
                            newGemBackList.Add(gemBackList[ramdomColIndex]);
                            gemBackList.RemoveAt(ramdomColIndex);
                        }
                        else
                        {
                            gemBackList[ramdomColIndex].col = colIndex;
                            gemBackList[ramdomColIndex].row = rowIndex;
                            temp--;
                            break;
                        }
                    }
                }
                // A run of fewer than three added gems starts the next pass straight away and does
                // not count towards twoCol.
                if (temp != 3)
                {
                    continue;
                }
                // Only completed runs of pattern 0 or 1 count, which later stops the forcing rule
                // for pattern 0.
                if (randomType < 2)
                {
                    twoCol++;
                }
            }
        }
        // Puts the pinned gems back with the rest before sorting, so the saved layout covers the
        // whole board.
        newGemBackList.AddRange(notResetGemBackList);
        newGemBackList = _orderGemList(newGemBackList);
        Main.scene.fight.data.SetResetGemData(newGemBackList);
    }
    /// <summary>
    /// For step temp, decides whether to look for a gem of the same type as the first gem or of a
    /// different type, then returns its index. currentTimeChessType starts false for each run.
    /// Traced over temp 0, 1, 2: pattern 0 gives same, different, same. Pattern 1 gives different,
    /// same, same. Pattern 2 gives different, different, same. Pattern 3 gives same, same, same.
    /// Pattern 4 gives different, same, different.
    /// </summary>
    private int _getGemObj(List<FightGemObj> gemBackList, FightGemObj firstGemObj, int temp, int randomType, ref bool currentTimeChessType)
    {
        int ramdomColIndex = -1;
        if (randomType.Equals(0))
        {
            ramdomColIndex = _getGemObj(gemBackList, firstGemObj, temp % 2 == 0);
        }
        else if (randomType.Equals(1))
        {
            ramdomColIndex = _getGemObj(gemBackList, firstGemObj, currentTimeChessType);
            currentTimeChessType = true;
        }
        else if (randomType.Equals(2))
        {
            ramdomColIndex = _getGemObj(gemBackList, firstGemObj, currentTimeChessType);
            if (temp.Equals(1))
            {
                currentTimeChessType = true;
            }
        }
        else if (randomType.Equals(3))
        {
            if (temp.Equals(0))
            {
                currentTimeChessType = true;
            }
            ramdomColIndex = _getGemObj(gemBackList, firstGemObj, currentTimeChessType);
        }
        else if (randomType.Equals(4))
        {
            ramdomColIndex = _getGemObj(gemBackList, firstGemObj, (temp % 2 == 0) ? false : true);
        }

        return ramdomColIndex;
    }
    /// <summary>
    /// Rebuilds the list in reading order (row i, column j). Found gems are removed from the
    /// argument list, and gems at coordinates outside 0 to 7 are left out of the result.
    /// </summary>
    private List<FightGemObj> _orderGemList(List<FightGemObj> gemBackObjList)
    {
        List<FightGemObj> result = new List<FightGemObj>();
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                FightGemObj gemObj = _getGemByPos(gemBackObjList, new Vector2(j, i));
                if (gemObj != null)
                {
                    result.Add(gemObj);
                    gemBackObjList.Remove(gemObj);
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Moves gems with reset == 1 out of the caller's list into the result. The i-- keeps the loop
    /// from skipping the element that slides into the removed slot.
    /// </summary>
    private List<FightGemObj> _getNotResetObj(List<FightGemObj> gemBackList)
    {
        List<FightGemObj> result = new List<FightGemObj>();
        int conditionResetValue = 1;
        for (int i = 0; i < gemBackList.Count; i++)
        {
            if (gemBackList[i].reset.Equals(conditionResetValue))
            {
                result.Add(gemBackList[i]);
                gemBackList.Remove(gemBackList[i]);
                i--;
            }
        }
        return result;
    }
    /// <summary>
    /// Searches a copy in the same order, so the returned index is valid for gemBackList. With
    /// isSame true, it returns the first gem in state 0 with the same type. Otherwise it returns
    /// the first gem with a different type or a non-zero state. It returns -1 if none is found.
    /// </summary>
    private int _getGemObj(List<FightGemObj> gemBackList, FightGemObj gemObj, bool isSame)
    {
        List<FightGemObj> copyGemBackObjList = new List<FightGemObj>(gemBackList);
        int copyGemBackObjListCount = copyGemBackObjList.Count;
        FightGemObj curGemObj;
        if (isSame)
        {
            for (int i = 0; i < copyGemBackObjListCount; i++)
            {
                curGemObj = copyGemBackObjList[i];
                if (curGemObj.state.Equals(0) && curGemObj.type.Equals(gemObj.type))
                {
                    return i;
                }
            }
        }
        else
        {
            for (int i = 0; i < copyGemBackObjListCount; i++)
            {
                curGemObj = copyGemBackObjList[i];
                if (!curGemObj.type.Equals(gemObj.type) || !curGemObj.state.Equals(0))
                {
                    return i;
                }
            }

        }
        return -1;
    }
    /// <summary>
    /// Turns a reading-order cell index into (column, row). Example: 19 gives (3, 2). Anything
    /// outside 0 to 63 gives (-1, -1).
    /// </summary>
    private Vector2 _convertPointToPos(int pointIndex)
    {
        if (pointIndex >= 0 && pointIndex < (8 * 8))
        {
            int row = (int)(pointIndex * 1f / 8);
            int col = pointIndex % 8;
            return new Vector2(col, row);
        }
        else
        {
            return Vector2.one * -1;
        }
    }
    /// <summary>
    /// Counts how many same-type gems in state 0 would sit in a straight line through gemObj. It
    /// looks at up to two cells each way, first across and then down the column. It returns true at
    /// three or more. Example: gemObj at column 3 with matching gems at columns 1 and 2 gives a
    /// count of 3. A gem whose state is not 0 never counts as a line.
    /// </summary>
    private bool _isClearUp(List<FightGemObj> gemList, FightGemObj gemObj)
    {
        if (!gemObj.state.Equals(0))
        {
            return false;
        }
        FightGemObj nextGemObj;
        int checkCount = 1;
        for (int i = 0; i < 2; i++)
        {
            // A missing neighbour or a mismatch ends the walk in that direction, so only unbroken
            // runs are counted.
            nextGemObj = _getGemByPos(gemList, new Vector2(gemObj.col - i - 1, gemObj.row));
            if (nextGemObj != null)
            {
                if (nextGemObj.state.Equals(0) && nextGemObj.type.Equals(gemObj.type))
                {
                    checkCount++;
                }
                else
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }
        for (int i = 0; i < 2; i++)
        {
            nextGemObj = _getGemByPos(gemList, new Vector2(gemObj.col + i + 1, gemObj.row));
            if (nextGemObj != null)
            {
                if (nextGemObj.state.Equals(0) && nextGemObj.type.Equals(gemObj.type))
                {
                    checkCount++;
                }
                else
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }

        if (checkCount >= 3)
        {
            return true;
        }

        checkCount = 1;
        for (int i = 0; i < 2; i++)
        {
            nextGemObj = _getGemByPos(gemList, new Vector2(gemObj.col, gemObj.row - i - 1));
            if (nextGemObj != null)
            {
                if (nextGemObj.state.Equals(0) && nextGemObj.type.Equals(gemObj.type))
                {
                    checkCount++;
                }
                else
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }
        for (int i = 0; i < 2; i++)
        {
            nextGemObj = _getGemByPos(gemList, new Vector2(gemObj.col, gemObj.row + i + 1));
            if (nextGemObj != null)
            {
                if (nextGemObj.state.Equals(0) && nextGemObj.type.Equals(gemObj.type))
                {
                    checkCount++;
                }
                else
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }

        if (checkCount >= 3)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns true as soon as any cell holds a gem that completes a line of three with the gems in
    /// gemList.
    /// </summary>
    private bool _isMapClear(List<FightGemObj> gemList)
    {
        FightGemObj gemObj;
        for (int j = 0; j < 8; j++)
        {
            for (int k = 0; k < 8; k++)
            {
                gemObj = _getGemByPos(gemList, new Vector2(j, k));
                if (gemObj != null && _isClearUp(gemList, gemObj))
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Linear search that returns the first gem at the given cell, or null when the cell is empty.
    /// </summary>
    private FightGemObj _getGemByPos(List<FightGemObj> gemList, Vector2 pos)
    {
        int gemObjCount = gemList.Count;
        for (int i = 0; i < gemObjCount; i++)
        {
            if (gemList[i].col.Equals((int)pos.x) && gemList[i].row.Equals((int)pos.y))
            {
                return gemList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Tries the four neighbouring cells of a gem in state 0 and reports whether moving it into any
    /// of them would form a line of four. Every trial swap is undone before returning.
    /// </summary>
    private bool _getFourClearPos(List<FightGemObj> gemBackList, FightGemObj gemObj)
    {
        if (!gemObj.state.Equals(0))
        {
            return false;
        }
        Vector2 neiborPos = new Vector2(gemObj.col - 1, gemObj.row);
        if (_swapPosition(gemBackList, gemObj, neiborPos))
        {
            return true;
        }
        neiborPos = new Vector2(gemObj.col + 1, gemObj.row);
        if (_swapPosition(gemBackList, gemObj, neiborPos))
        {
            return true;
        }
        neiborPos = new Vector2(gemObj.col, gemObj.row - 1);
        if (_swapPosition(gemBackList, gemObj, neiborPos))
        {
            return true;
        }
        neiborPos = new Vector2(gemObj.col, gemObj.row + 1);
        if (_swapPosition(gemBackList, gemObj, neiborPos))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Trades coordinates with the gem at neiborPos, tests for a line of four, and then restores
    /// both gems in either case. It returns false when no gem sits there or when that gem's state
    /// is not 0.
    /// </summary>
    private bool _swapPosition(List<FightGemObj> gemBackList, FightGemObj gemObj, Vector2 neiborPos)
    {
        FightGemObj neiborObj = _getGemByPos(gemBackList, neiborPos);
        if (neiborObj != null)
        {
            if (!neiborObj.state.Equals(0))
            {
                return false;
            }
            neiborObj.col = gemObj.col;
            neiborObj.row = gemObj.row;
            gemObj.col = (int)neiborPos.x;
            gemObj.row = (int)neiborPos.y;
            if (_isNeiborFour(gemBackList, gemObj))
            {
                gemObj.col = neiborObj.col;
                gemObj.row = neiborObj.row;
                neiborObj.col = (int)neiborPos.x;
                neiborObj.row = (int)neiborPos.y;
                return true;
            }
            gemObj.col = neiborObj.col;
            gemObj.row = neiborObj.row;
            neiborObj.col = (int)neiborPos.x;
            neiborObj.row = (int)neiborPos.y;
        }
        return false;
    }
    /// <summary>
    /// Adds the gem itself to the same-type run lengths counted on each side. It checks across
    /// first, then along the column, and returns true when either reaches four.
    /// </summary>
    private bool _isNeiborFour(List<FightGemObj> gemList, FightGemObj gemObj)
    {
        int directionGemCount = 1;
        directionGemCount += _getDirectionGemCount(gemList, gemObj, 0);
        directionGemCount += _getDirectionGemCount(gemList, gemObj, 1);
        if (directionGemCount >= 4)
        {
            return true;
        }
        directionGemCount = 1;
        directionGemCount += _getDirectionGemCount(gemList, gemObj, 2);
        directionGemCount += _getDirectionGemCount(gemList, gemObj, 3);
        if (directionGemCount >= 4)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Walks one cell at a time from the gem: direction 0 goes to column - 1, 1 to column + 1, 2 to
    /// row + 1, and any other value to row - 1. It stops at the first empty cell, different type or
    /// non-zero state.
    /// </summary>
    private int _getDirectionGemCount(List<FightGemObj> gemList, FightGemObj gemObj, int direction)
    {
        int directionGemCount = 0;
        FightGemObj targetGemObj;
        Vector2 targetPos = new Vector2(gemObj.col, gemObj.row);
        while (true)
        {
            if (direction.Equals(0))
            {
                targetPos = new Vector2(targetPos.x - 1, gemObj.row);
            }
            else if (direction.Equals(1))
            {
                targetPos = new Vector2(targetPos.x + 1, gemObj.row);
            }
            else if (direction.Equals(2))
            {
                targetPos = new Vector2(gemObj.col, targetPos.y + 1);
            }
            else
            {
                targetPos = new Vector2(gemObj.col, targetPos.y - 1);
            }
            targetGemObj = _getGemByPos(gemList, targetPos);
            if (targetGemObj != null)
            {
                if (targetGemObj.state.Equals(0) && targetGemObj.type.Equals(gemObj.type))
                {
                    directionGemCount++;
                }
                else
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }
        return directionGemCount;
    }

    /// <summary>
    /// Passes the turn to the other side unless isSwapBack is pending. It starts the new side's
    /// timer and updates the UI and NPC skill cooldowns. It closes the round after two changes,
    /// then applies dizziness through CheckBuff. With _isCheckBuff false, the dizziness check and
    /// the AI skill round step are skipped.
    /// </summary>
    private void ChangeController(bool _isCheckBuff = true)
    {
        if (isSwapBack)
        {
            isSwapBack = false;
            return;
        }

        if (controller == DefFight.Controller.PLAYER)
        {
            startNpcTime = Time.time;

            // The trigger is fired with the side that is giving up the turn, before controller is
            // reassigned.
            Main.scene.fight.model.Trigger(1, controller);
            controller = DefFight.Controller.NPC;
            currentRound++;

            Main.scene.fight.data.AddActiveCount(controller);

            if (_isCheckBuff)
            {
                if (currentAiSkillRound == aiSkillRound)
                {
                    currentAiSkillRound = 0;
                }
                else
                {
                    currentAiSkillRound++;
                }
            }
        }
        else
        {
            startPlayerTime = Time.time;
            Main.scene.fight.model.Trigger(1, controller);
            controller = DefFight.Controller.PLAYER;
            currentRound++;

            Main.scene.fight.data.AddActiveCount(controller);
        }

        if (Main.scene.fight != null)
        {
            Main.scene.fight.ui.UpdataCd(controller);
            Main.scene.fight.data.UpdateNpcSkillCd();
        }

        Main.scene.fight.ui.ChangeActive(controller);

        // Example: a change from player to NPC makes currentRound 1. The change back makes it 2,
        // so round goes up, currentRound returns to 0, gems get their per-round check, and casting
        // skills are cleared.
        if (currentRound == 2)
        {
            Debug.Log("第" + round + "回合结束 ! ");
            currentRound = 0;
            round++;

            FightGem fightGem = Main.scene.fight.gem;
            fightGem.CheckStateWhenRound();
            Main.scene.fight.skill.ClearCastingSkill();    // 清空施法技能列表
        }

        // Resetting the counters here gives the side that now acts the full allowance of NPC skill
        // casts.
        currentAiSkillCastingCount = 0;
        currentAiSkillRound = 0;

        // The call made from CheckBuff passes false, so a dizzy side is skipped only once, and the
        // check cannot chain into another handover.
        if (_isCheckBuff)
        {
            CheckBuff();
        }
    }

    /// <summary>
    /// The fight data decides who moves first. Only that side's timer is started.
    /// </summary>
    private void CheckControllerSpeed()
    {
        if (Main.scene.fight != null)
        {
            controller = Main.scene.fight.data.GetFirstController();

            if (controller == DefFight.Controller.PLAYER)
            {
                startPlayerTime = Time.time;
            }
            else
            {
                startNpcTime = Time.time;
            }
            Main.scene.fight.ui.ChangeActive(controller);
        }
    }

    public DefFight.Controller GetController()
    {
        return controller;
    }

    /// <summary>
    /// Runs once, when the fight starts in CheckAiFinish, and walks the character's suit buffs by
    /// buffTarget.
    /// </summary>
    private void CheckSuit()
    {
        List<DefEquip.EquipSuitBuffData> buffList = Main.data.character.GetSuitBuffList();

        for (int i = 0; i < buffList.Count; i++)
        {
            if (buffList[i].buffTarget == 1)
            {
                // 施放在自己身上
            }
            else if (buffList[i].buffTarget == 2)
            {
                // 施放在NPC身上
            }
        }
    }

    /// <summary>
    /// Runs right after CheckSuit at fight start and walks the equipment buff list the same way.
    /// </summary>
    private void CheckEquip()
    {
        List<DefEquip.EquipSuitBuffData> buffList = Main.data.character.GetEquipBuffList();

        for (int i = 0; i < buffList.Count; i++)
        {
            if (buffList[i].buffTarget == 1)
            {
                // Buff 给自己
            }
            else if (buffList[i].buffTarget == 2)
            {
                // Buff 给NPC
            }
        }
    }

    /// <summary>
    /// Does not check IsCanSwap itself. That method reports when the player may swap.
    /// </summary>
    public void Swap()
    {
        ChangeState(DefFight.FightState.SWAP);
    }

    /// <summary>
    /// Hides any hint before the swap begins. Run then drives swap.Run while the state is SWAP.
    /// </summary>
    private void StartSwap()
    {
        if (Main.scene.fight != null)
        {
            Main.scene.fight.gem.EndSwapGemTip();
            Main.scene.fight.swap.StartSwap();                                                                              // 开始交换
        }
    }

    /// <summary>
    /// Every swap is judged by CHECK_DELETE. One that matches nothing comes back as SWAP_BACK from
    /// CheckDeleteFinish.
    /// </summary>
    public void SwapFinish()
    {
        FightGemObj fromGem = Main.scene.fight.swap.selectGem;
        FightGemObj toGem = Main.scene.fight.swap.swapGem;

        ChangeState(DefFight.FightState.CHECK_DELETE);
    }

    /// <summary>
    /// isSwapBack makes the ChangeController reached after the revert return early, so the turn
    /// stays with the side that swapped.
    /// </summary>
    private void StartSwapBack()
    {
        if (Main.scene.fight != null)
        {
            isSwapBack = true;
            Main.scene.fight.swap.StartSwapBack();
        }
    }

    /// <summary>
    /// Passes false so CheckRoundOver skips a new AI search and goes straight to CheckAiFinish.
    /// </summary>
    public void SwapBackFinish()
    {
        if (Main.scene.fight != null)
        {
            Main.scene.fight.swap.ClearSwapGem();

            ChangeState(DefFight.FightState.ROUND_OVER, false);
        }
    }

    /// <summary>
    /// Only the player, and only in the idle NULL state, may start a swap.
    /// </summary>
    public bool IsCanSwap()
    {
        if (fightState == DefFight.FightState.NULL && controller == DefFight.Controller.PLAYER)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Moving to NPC_SWAP takes the state out of NULL, so Run stops re-entering the NPC branch
    /// while the automatic swap plays.
    /// </summary>
    private void NpcSwap()
    {
        startNpcTime = 0;
        if (Main.scene.fight != null)
        {
            ChangeState(DefFight.FightState.NPC_SWAP);
            Main.scene.fight.gem.EndSwapGemTip();
            Main.scene.fight.swap.AutoSwap();                                                       // 切换自动交换状态

            Main.scene.fight.swapCheck.ClearSwapGem();
        }
    }

    private void SwapTip()
    {
        if (Main.scene.fight != null)
        {
            Main.scene.fight.gem.SwapGemTip();
        }
    }

    /// <summary>
    /// Either side may cast in the NULL state. There is no check on controller.
    /// </summary>
    public bool IsCanCastingSkill()
    {
        if (fightState == DefFight.FightState.NULL)
        {
            return true;
        }
        return false;
    }

    public int GetRound()
    {
        return round;
    }

    /// <summary>
    /// Subtracts without a lower bound, so round can drop to zero or below.
    /// </summary>
    public void MinusRound(int _count)
    {
        round -= _count;
    }

    /// <summary>
    /// Without a fight scene this returns NULL, which CheckRoundOver treats as no winner yet.
    /// </summary>
    private DefFight.Controller IsGameOver()
    {
        if (Main.scene.fight != null)
        {
            return Main.scene.fight.data.GetWinPlayer();
        }
        return DefFight.Controller.NULL;
    }

    /// <summary>
    /// If the side that just received the turn has a dizziness buff, its trigger fires and the turn
    /// is handed straight back through ChangeController(false).
    /// </summary>
    private void CheckBuff()
    {
        int dizzyBuffCount = Main.scene.fight.data.GetDizzyBuffCount(controller);

        if (dizzyBuffCount > 0)
        {
            Debug.Log(controller + "晕眩,停一回合");

            Main.scene.fight.model.Trigger(1, controller);
            ChangeController(false);
        }
    }
}
