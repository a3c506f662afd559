/*
 * Simulates every adjacent gem swap on the match-three board for the AI side and picks one to
 * play. StatAllSchemeInfo builds moveSchemeList from the swaps that make a line of three. For the
 * NPC it also plays each swap forward on the list from PVEAiTools.GetOrderGemList: it clears
 * lines, lets gems fall and repeats until nothing clears, then casts the cleared gems and reads
 * damage, recovery and gem-count changes. StartMoveGemAi turns those figures into a score per
 * scheme. GetSwapGem, GetFourClearGem or MoveGemKillPlayer then return the two gems to exchange,
 * so StatAllSchemeInfo must run before any of them.
 */
using UnityEngine;
using System.Collections.Generic;
using VALBEZA;

public class PVEMoveGemAi
{   
    /// <summary>
    /// NONE is 0 and the four real directions are 1 to 4. Loops that use Enum.GetValues also visit
    /// NONE, for which _getNeiborGem looks up position (-1,-1).
    /// </summary>
    public enum MoveDirection
    {
        NONE,
        UP = 1,
        RIGHT,
        DOWN,
        LEFT
    }

    /// <summary>
    /// One candidate swap. point and neiborPoint are slot indices in the order gem list. The gem
    /// counts are board totals before the simulated move minus the totals after it. The damage and
    /// recovery figures are summed from the data controller, and score is written by
    /// StartMoveGemAi.
    /// </summary>
    public struct MoveType
    {
        /// <summary>移动的棋子位置ID</summary>
        public int point;
        /// <summary>周围棋子位置ID</summary>
        public int neiborPoint;
        /// <summary>是否完成四连清除</summary>
        public bool isClearFour;       
        public int blueCount;
        public int redCount;
        public int yellowCount;
        public int greenCount;
        public int knifeCount;
        public int fire_knifeCount;
        public int goldCount;
        public int big_goldCount;
        public int expCount;
        public int allCount;      
        public int npcDamage;
        public int playerDamage;
        public int npcRecovery;
        public int playerRecovery;
        public int npcHpVariation;
        public int playerHpVariation;
        public int npcBlueCount;
        public int npcRedCount;
        public int npcGreenCount;
        public int npcPurpleCount;
        public int npcYellowCount;
        public int playerBlueCount;
        public int playerRedCount;
        public int playerGreenCount;
        public int playerPurpleCount;
        public int playerYellowCount;
        public float score;       

        /// <summary>
        /// Every field must be set before a struct constructor returns, so all counters are zeroed
        /// explicitly.
        /// </summary>
        public MoveType(int point,int neiborPoint)
        {
            this.point = point;
            this.neiborPoint = neiborPoint;
            this.isClearFour = false;
            this.blueCount = 0;
            this.redCount = 0;
            this.yellowCount = 0;
            this.greenCount = 0;
            this.knifeCount = 0;
            this.fire_knifeCount = 0;
            this.goldCount = 0;
            this.big_goldCount = 0;
            expCount = 0;
            allCount = 0;
            this.score = 0;
            this.npcDamage = 0;
            this.playerDamage = 0;
            this.npcRecovery = 0;
            this.playerRecovery = 0;
            this.npcBlueCount = 0;
            this.npcRedCount = 0;
            this.npcGreenCount = 0;
            this.npcPurpleCount = 0;
            this.npcYellowCount = 0;
            this.playerBlueCount = 0;
            this.playerRedCount = 0;
            this.playerGreenCount = 0;
            this.playerPurpleCount = 0;
            this.playerYellowCount = 0;
            this.npcHpVariation = 0;
            this.playerHpVariation = 0;
        }
    }

    private MoveDirection moveDir;
    /// <summary>所有可以交换的方案</summary>
    private List<MoveType> moveSchemeList;
    /// <summary>
    /// Stored by StartMoveGemAi so that _debugBaseInfo can print the target counts later.
    /// </summary>
    private PVETargetMagicAi.TargetMagicValue targetValue;
    
    public PVEMoveGemAi()
    {
        
    }

    /// <summary>
    /// Needs moveSchemeList from StatAllSchemeInfo. For player-side lists no simulation has run, so
    /// the counts are zero and only the loss and target parts of _setScore affect the score.
    /// </summary>
    public void StartMoveGemAi(PVETargetMagicAi.TargetMagicValue targetValue)
    {
        this.targetValue = targetValue;
        //设置积分
        for (int i = 0, max = moveSchemeList.Count; i < max; i++)
        {
            // MoveType is a struct, so the element is copied out, changed and written back;
            // setting score on the indexer result directly would not compile.
            MoveType moveScheme = moveSchemeList[i];
            moveScheme.score = _setScore(moveScheme, targetValue);
            moveSchemeList[i] = moveScheme;
        }
    }

    /// <summary>统计所有方案的数据</summary>
    public void StatAllSchemeInfo(bool isNpc)
    {        
        // The list is rebuilt on every call, so scores and stats from an earlier turn are
        // discarded.
        moveSchemeList = _getSwapGemList();        
        if(isNpc)
            _setMoveSchemeInfo();
    }

    /// <summary>杀死玩家的交换方法</summary>
    public List<PVEDef.GemSimpleData> MoveGemKillPlayer()
    {
        // Takes the first scheme, in current list order, whose simulated damage to the NPC stays
        // below the NPC's hp while damage to the player reaches the player's hp. Example: player
        // hp 30 and NPC hp 50; a scheme with playerDamage 35 and npcDamage 10 is returned. Returns
        // an empty list when no scheme qualifies.
        List<PVEDef.GemSimpleData> gemList = PVEAiTools.GetOrderGemList();
        List<PVEDef.GemSimpleData> moveSchemeGem = new List<PVEDef.GemSimpleData>();
        PVEData pveData = Main.scene.fightPVE.data;
        PVEDef.PlayerData playerData = pveData.GetPlayerData(PVEDef.Controller.PLAYER);
        PVEDef.PlayerData npcData = pveData.GetPlayerData(PVEDef.Controller.NPC);
        for (int i = 0; i < moveSchemeList.Count; i++)
        {
            if (moveSchemeList[i].npcDamage < npcData.hp)
            {
                if (moveSchemeList[i].playerDamage >= playerData.hp)
                {
                    // The gem at point comes first and its neighbour second; GetFourClearGem and
                    // GetSwapGem use the same order.
                    moveSchemeGem.Add(gemList[moveSchemeList[i].point]);
                    moveSchemeGem.Add(gemList[moveSchemeList[i].neiborPoint]);
                    return moveSchemeGem;
                }                
            }
        }
        return new List<PVEDef.GemSimpleData>();
    }

    /// <summary>四连清的交换方法,返回空列表为正常积分交换</summary>
    public List<PVEDef.GemSimpleData> GetFourClearGem()
    {
        // Returns the first scheme flagged isClearFour. The order is the build order, or the
        // descending score order once GetSwapGem has sorted the list.
        List<PVEDef.GemSimpleData> gemList = PVEAiTools.GetOrderGemList();
        List<PVEDef.GemSimpleData> moveSchemeGem = new List<PVEDef.GemSimpleData>();
        for (int i = 0; i < moveSchemeList.Count; i++)
        {
            if (moveSchemeList[i].isClearFour)
            {
                PVEDef.GemSimpleData gemData = gemList[moveSchemeList[i].point];
                moveSchemeGem.Add(gemData);
                gemData = gemList[moveSchemeList[i].neiborPoint];
                moveSchemeGem.Add(gemData);
                return moveSchemeGem;
            }
        }
        return moveSchemeGem;
    }

    /// <summary>统计所有交换方案的信息</summary>
    private void _setMoveSchemeInfo()
    {
        // Each scheme is simulated on its own; _executeScheme fetches a fresh order list and
        // clears the data controller before casting.
        for (int i = 0; i < moveSchemeList.Count; i++)
        {
            MoveType moveScheme = moveSchemeList[i];
            _executeScheme(ref moveScheme);
            moveSchemeList[i] = moveScheme;
        }
    }

    /// <summary>交换产生连携伤害</summary>
    public bool IsSwapGemDamage()
    {        
        return false;        
    }

    /// <summary>根据棋子的位置得到纵横两个方向的棋子列表</summary>
    private Dictionary<int, List<PVEDef.GemSimpleData>> _getDeleteGemByIndex(List<PVEDef.GemSimpleData> gemList,
        int gemIndex)
    {
        // Key 0 holds the vertical run through gemIndex and key 1 the horizontal run; the gem at
        // gemIndex itself is in neither list.
        Dictionary<int, List<PVEDef.GemSimpleData>> gemListDic =
                new Dictionary<int, List<PVEDef.GemSimpleData>>();
        List<PVEDef.GemSimpleData> deleteGemList = new List<PVEDef.GemSimpleData>();
        List<PVEDef.GemSimpleData> deleteGemList2 = new List<PVEDef.GemSimpleData>();
        int count = 1;
        int index = gemIndex;
        PVEMoveGemAi.MoveDirection dir = MoveDirection.UP;

        while (true)
        {
            index = _getNeiborGem(index, gemList, dir);
            if (index != -1)
            {
                PVEDef.GemSimpleData curGemData2 = gemList[index];
                if (curGemData2.state.Equals(0) && (curGemData2.type == gemList[index].type
                    || curGemData2.type == (int)PVETag.GemType.GT_ALL))
                {
                    count++;
                    deleteGemList.Add(curGemData2);
                    continue;
                }
            }

            // The UP walk has ended, so the walk restarts from gemIndex going DOWN. count keeps
            // both halves, and a combined run shorter than 3 discards the collected gems.
            if (dir.Equals(MoveDirection.DOWN))
            {
                if (count < 3)
                    deleteGemList.Clear();
                break;
            }
            else
            {
                dir = MoveDirection.DOWN;
                index = gemIndex;
            }
        }

        gemListDic.Add(0, deleteGemList);

        while (true)
        {
            dir = MoveDirection.LEFT;
            index = gemIndex;
            count = 1;

            index = _getNeiborGem(index, gemList, dir);
            if (index != -1)
            {
                PVEDef.GemSimpleData curGemData2 = gemList[index];
                if (curGemData2.state.Equals(0) && (curGemData2.type == gemList[index].type
                    || curGemData2.type == (int)PVETag.GemType.GT_ALL))
                {
                    count++;
                    deleteGemList2.Add(curGemData2);
                    continue;
                }
            }

            if (dir.Equals(MoveDirection.RIGHT))
            {
                if (count < 3)
                    deleteGemList2.Clear();
                break;
            }
            else
            {
                dir = MoveDirection.RIGHT;
                index = gemIndex;
            }
        }

        gemListDic.Add(1, deleteGemList2);

        return gemListDic;
    }

    /// <summary>得到交换的棋子Id</summary>
    public List<PVEDef.GemSimpleData> GetSwapGem()
    {
        // Indexing Count - 1 needs at least one scheme. An empty list throws here.
        float maxScore2 = moveSchemeList[moveSchemeList.Count - 1].score;
        float random;
        int selectIndex = 0;
        // Sorts by descending score. The comparer never returns 0, so schemes with equal scores
        // end up in no defined order.
        moveSchemeList.Sort((x, y) => { return x.score > y.score ? -1 : 1; });
        // ai.miss sets how often the AI skips a scheme, as a percentage tested against a 1-100
        // roll.
        AIFactorInfo ai = Main.data.readyFight.GetAI();

        for (int i = 0; i < moveSchemeList.Count; i++)
        {
            // The integer overload of Random.Range excludes its upper bound, so the roll is 1 to
            // 100. With miss 30, the best scheme is taken when the roll is 31 or more (70%);
            // otherwise the next one is tried.
            random = UnityEngine.Random.Range(1, 101);            
            if (random > ai.miss)
            {                
                selectIndex = i;
                maxScore2 = moveSchemeList[i].score;
                break;
            }
            // If every roll misses, the lowest-scored scheme is chosen, so a non-empty list always
            // yields a swap.
            if (i == moveSchemeList.Count - 1)
            {
                maxScore2 = moveSchemeList[i].score;
                selectIndex = i;
            }
        }

        List<PVEDef.GemSimpleData> gemList = PVEAiTools.GetOrderGemList();
        List<PVEDef.GemSimpleData> swapGemList = new List<PVEDef.GemSimpleData>();
        int swapPoint = moveSchemeList[selectIndex].point;
        int swapPoint1 = moveSchemeList[selectIndex].neiborPoint;
        swapGemList.Add(gemList[swapPoint]);
        swapGemList.Add(gemList[swapPoint1]);
        return swapGemList;
    }

    /// <summary>输出debug差值等信息</summary>
    private void _debugBaseInfo(int index, List<PVEDef.GemSimpleData> gemList, int swapPoint,
        int swapPoint1, float maxScore)
    {
        // Writes energies, hp, target counts, every scheme's score and four-clear flag, and the
        // chosen scheme's details to the Unity log.
        PVEData pveData = Main.scene.fightPVE.data;
        PVEDef.PlayerData npcData = pveData.GetPlayerData(PVEDef.Controller.NPC);
        PVEDef.PlayerData playerData = pveData.GetPlayerData(PVEDef.Controller.PLAYER);
        string str = string.Format("法力值:红{0}黄{1}蓝{2}绿{3}紫{4}NPC血量{5}player血量{6}",
            npcData.redEnergy, npcData.yellowEnergy, npcData.blueEnergy, npcData.greenEnergy, npcData.purpleEnergy,
                npcData.hp, playerData.hp);
        Debug.Log(str);
        str = string.Format("目标:红{0}黄{1}蓝{2}绿{3}紫{4}", targetValue.redCount, targetValue.yellowCount,
            targetValue.blueCount, targetValue.greenCount, targetValue.purpleCount);
        Debug.Log(str);
        str = "";
        for (int i = 0; i < moveSchemeList.Count; i++)
        {
            str += moveSchemeList[i].score + "," + moveSchemeList[i].isClearFour + ",";
        }
        Debug.Log("所有积分：" + str);
        // The purple slot prints expCount, which is the same count _setScore scores as purple.
        str = string.Format("获得红{0}黄{1}蓝{2}绿{3}紫{4}伤害{5}恢复{6}骷髅{7}酒桶{8}通配符{9}",
            moveSchemeList[index].redCount, moveSchemeList[index].yellowCount, moveSchemeList[index].blueCount,
            moveSchemeList[index].greenCount, moveSchemeList[index].expCount,
            moveSchemeList[index].playerDamage, moveSchemeList[index].npcRecovery, moveSchemeList[index].knifeCount,
            moveSchemeList[index].goldCount, moveSchemeList[index].allCount);
        Debug.Log(str);
        str = string.Format("积分之差:{0}，移动棋子为{1}，{2}",
            maxScore, new Vector2(gemList[swapPoint].col, gemList[swapPoint].row),
            new Vector2(gemList[swapPoint1].col, gemList[swapPoint1].row));
        Debug.Log(str);
    }
    
    /// <summary>获得被交换的棋子</summary>    
    public PVEDef.GemSimpleData GetBeatGem()
    {
        // Scans gems in list order and returns the first one that makes a line after moving into
        // an adjacent enabled cell. The gem is returned from its original cell after the swap
        // back. A default GemSimpleData is returned when no such gem exists.
        List<PVEDef.GemSimpleData> orderGemList =  PVEAiTools.GetOrderGemList();
        for(int i = 0,max = orderGemList.Count; i < max; i++)
        {
            PVEDef.GemSimpleData gemData = orderGemList[i];
            if (gemData.ID == -1)
            {                
                continue;
            }
            foreach (MoveDirection dir in System.Enum.GetValues(typeof(MoveDirection)))
            {
                int neiborIndex = _getNeiborGem(i, orderGemList, dir);
                if (neiborIndex != -1)
                {
                    PVEDef.GemSimpleData neibo = orderGemList[neiborIndex];
                    if (neibo.state.Equals(0))
                    {                        
                        // After the swap, slot neiborIndex holds gem i placed at the neighbour's
                        // cell. The check therefore asks whether gem i would form a line there.
                        _swapGem(orderGemList, i, neiborIndex);
                        // This check runs _editGemList, which rewrites gem types in place in
                        // orderGemList.
                        if (_getClearGem(orderGemList, neiborIndex))
                        {                            
                            // The list is swapped back before returning so the returned gem keeps
                            // its original cell.
                            _swapGem(orderGemList, i, neiborIndex);
                            return orderGemList[i];
                        }
                        _swapGem(orderGemList, i, neiborIndex);
                    }
                }
            }
        }
        return new PVEDef.GemSimpleData();
    }

    /// <summary>交换方案的积分-上一个积分</summary>
    private float _setScore(MoveType mt, PVETargetMagicAi.TargetMagicValue targetValue)
    {
        // mt is a copy, so the score written to it here is only a running total; the caller stores
        // the returned value.
        PVEAiScore aiScore =  new PVEAiScore(targetValue);
        // Gain part: one score per colour, with each gem count scored under its colour and
        // expCount scored under purple.
        float blueValue = aiScore.GetObtainMagicScore(PVEAiScore.GemType.blue, true, mt.blueCount);        
        float greenValue = aiScore.GetObtainMagicScore(PVEAiScore.GemType.green, true, mt.greenCount);
        float purpleValue = aiScore.GetObtainMagicScore(PVEAiScore.GemType.purple, true, mt.expCount);
        float redVaule = aiScore.GetObtainMagicScore(PVEAiScore.GemType.red, true, mt.redCount);        
        float yellowVaule = aiScore.GetObtainMagicScore(PVEAiScore.GemType.yellow, true, mt.yellowCount);        
        mt.score = blueValue + greenValue + purpleValue + redVaule+ yellowVaule;
        blueValue = greenValue = purpleValue = redVaule = yellowVaule = 0;
        // The loss score with the flag true is added only for colours this scheme collects none
        // of.
        if(mt.blueCount.Equals(0))
            blueValue = aiScore.GetLoseMagicScore(PVEAiScore.GemType.blue, true, 0);
        if(mt.greenCount.Equals(0))
            greenValue = aiScore.GetLoseMagicScore(PVEAiScore.GemType.green, true, 0);
        if(mt.expCount.Equals(0))
            purpleValue = aiScore.GetLoseMagicScore(PVEAiScore.GemType.purple, true, 0);
        if(mt.redCount.Equals(0))
            redVaule = aiScore.GetLoseMagicScore(PVEAiScore.GemType.red, true, 0);        
        if(mt.yellowCount.Equals(0))
            yellowVaule = aiScore.GetLoseMagicScore(PVEAiScore.GemType.yellow, true, 0);
        mt.score = mt.score + blueValue + greenValue + purpleValue + redVaule + yellowVaule;
        // The loss score with the flag false is subtracted for all five colours, whatever the
        // scheme collects.
        blueValue = aiScore.GetLoseMagicScore(PVEAiScore.GemType.blue, false, 0);
        greenValue = aiScore.GetLoseMagicScore(PVEAiScore.GemType.green, false, 0);
        purpleValue = aiScore.GetLoseMagicScore(PVEAiScore.GemType.purple, false, 0);
        redVaule = aiScore.GetLoseMagicScore(PVEAiScore.GemType.red, false, 0);
        yellowVaule = aiScore.GetLoseMagicScore(PVEAiScore.GemType.yellow, false, 0);        
        mt.score -= blueValue + greenValue + purpleValue + redVaule + yellowVaule;
        // A four-in-a-row bonus from the AI settings. Example: gains 12, flag-true losses 3,
        // flag-false losses 5, eliPoints 10, NPC life 2, player life 4 give 12 + 3 - 5 + 10 + 2 -
        // 4 = 18.
        if (mt.isClearFour)
        {
            AIFactorInfo ai = Main.data.readyFight.GetAI();
            mt.score += (float)ai.eliPoints;
        }
        // The life term uses net hp change (recovery minus damage): the NPC's change adds to the
        // score and the player's change subtracts from it.
        float npcTime = aiScore.GetLifeScore(mt.npcHpVariation, true);
        mt.score += npcTime;
        float playerTime = aiScore.GetLifeScore(mt.playerHpVariation, false);
        mt.score -= playerTime;        
        return mt.score;
    }
    /// <summary>将所有可交换的交换方案都统计进去</summary>
    private void _executeScheme(ref MoveType moveScheme)
    {
        List<PVEDef.GemSimpleData> clearGemDataList = new List<PVEDef.GemSimpleData>();
        // A working list is fetched for this scheme, and every swap, removal and fall below is
        // applied to it.
        List<PVEDef.GemSimpleData> gemList = PVEAiTools.GetOrderGemList();

        _swapGem(gemList, moveScheme.point, moveScheme.neiborPoint);
        // Both swapped cells are checked, since either moved gem can complete a line. Each check
        // can also set isClearFour.
        List<PVEDef.GemSimpleData> currentClearGemList2 = _getClearGem(gemList, 
            moveScheme.point, ref moveScheme);
        currentClearGemList2.AddRange(_getClearGem(gemList,
            moveScheme.neiborPoint, ref moveScheme));
        // One gem can belong to both the vertical and the horizontal run, or to the lines at both
        // cells, so duplicates are removed before gems are taken off the board.
        currentClearGemList2 = _clearRepeatData(currentClearGemList2);
        _removeData(gemList, currentClearGemList2);
        if (currentClearGemList2.Count > 0)
        {
            _arrangeGemMap(gemList, currentClearGemList2);
            clearGemDataList.AddRange(currentClearGemList2);
        }
        // Cascade loop: every remaining slot is rechecked after each fall, and the loop repeats
        // until a pass finds nothing to clear.
        while(true)
        {
            currentClearGemList2.Clear();
            for (int i = 0; i < gemList.Count;i++ )
            {
                currentClearGemList2.AddRange(_getClearGem(gemList, i, ref moveScheme));
            }
            currentClearGemList2 = _clearRepeatData(currentClearGemList2);
            _removeData(gemList,currentClearGemList2);

            if (currentClearGemList2.Count > 0)
            {
                _arrangeGemMap(gemList, currentClearGemList2);
                clearGemDataList.AddRange(currentClearGemList2);
            }
            else
            {          
                // The controller is reset so that _statData afterwards reads only the damage and
                // recovery produced by the casts below for this scheme.
                Main.scene.fightPVE.dataController.Clear();
                // Counts taken from a freshly fetched order list serve as the before totals;
                // gemList holds the settled simulated board for the after totals.
                PVEMoveGemAi.MoveType gemAgoGemData =
                    _getGemCount(PVEAiTools.GetOrderGemList());
                
                for (int i = 0; i < clearGemDataList.Count; i++)
                {
                    PVEDef.DeleteGemData dgd;
                    dgd = new PVEDef.DeleteGemData();
                    dgd.ID = clearGemDataList[i].ID;
                    dgd.type = clearGemDataList[i].type;
                    DefGem.GemCastingData gcd =  Main.scene.fightPVE.data.GetGemCastingData(dgd.type, dgd.ID);
                    // The four-in-a-row flag applies to the whole scheme. Once any clear in the
                    // swap or the cascade runs to four, every cast gem uses fourPar and a count of
                    // 4.
                    if (moveScheme.isClearFour)
                    {
                        dgd.percent += gcd.fourPar;
                        dgd.deleteCount = 4;
                    }
                    else
                    {
                        dgd.percent += gcd.threePar;
                        dgd.deleteCount = 3;
                    }
                    // Wildcard gems are included in the board counts but are not passed to
                    // Casting.
                    if (dgd.type != (int)PVETag.GemType.GT_ALL)
                    {
                        Main.scene.fightPVE.ai.gemCasting.Casting(dgd);
                    }
                }
                _statData(gemList, gemAgoGemData, ref moveScheme);
                break;
            }
        }
    }

    /// <summary>移动所有变动的移动过的棋子</summary>
    private void _arrangeGemMap(List<PVEDef.GemSimpleData> gemList, List<PVEDef.GemSimpleData> clearGemList)
    {
        // Each cleared position is handed to ArrangeGem so the gems above it fall in.
        for (int i = 0; i < clearGemList.Count; i++)
        {            
            ArrangeGem(gemList, clearGemList[i]);
        }
        //清除一次后移动后分开就无法合并为四分
        for (int i = 0; i < clearGemList.Count; i++)
        {         
            // ArrangeGem returns at once for a cell that is already filled, so this pass only acts
            // on cells still empty.
            ArrangeGem(gemList, clearGemList[i]);
        }
    }

    /// <summary>移除数据</summary>
    private void _removeData(List<PVEDef.GemSimpleData> gemList, List<PVEDef.GemSimpleData> clearGemList)
    {
        for (int i = 0; i < clearGemList.Count; i++)
        {
            // Removal matches entries by board position, so a type restored in _getClearGem
            // still finds the rewritten entry on the board.
            int index = PVEAiTools.GetGemIndexByPos(gemList, clearGemList[i].col, clearGemList[i].row);
            // An index of -1 means nothing occupies that position any more, and the entry is
            // skipped.
            if (index != -1)
                gemList.RemoveAt(index);

        }
    }

    /// <summary>去除重复数据</summary>
    private List<PVEDef.GemSimpleData> _clearRepeatData(List<PVEDef.GemSimpleData> dataList)
    {
        // Keeps the first occurrence of each entry and preserves order. Equality comes from
        // List.Contains on the gem data.
        List<PVEDef.GemSimpleData> newDataList = new List<PVEDef.GemSimpleData>();
        for (int i = 0; i < dataList.Count; i++)
        {
            if (!newDataList.Contains(dataList[i]))
                newDataList.Add(dataList[i]);
        }
        return newDataList;
    }

    /// <summary>得到将所有可清除的棋子,并区分出是否可以四连清</summary>
    private List<PVEDef.GemSimpleData> _getClearGem(List<PVEDef.GemSimpleData> gemList,
        int gemIndex, ref MoveType moveScheme)
    {
        // Positions of type 6 and type 5 gems are recorded before _editGemList rewrites those
        // types in place. The types are restored by position on the returned entries at the end.
        List<Vector2> crackGemPosList = new List<Vector2>();
        List<Vector2> skullGemPosList = new List<Vector2>();
        for (int i = 0; i < gemList.Count; i++)
        {
            if (gemList[i].type == 6)
            {
                Vector2 vv = new Vector2(gemList[i].col, gemList[i].row);
                crackGemPosList.Add(vv);
            }
            else if (gemList[i].type == 5)
            {
                Vector2 vv = new Vector2(gemList[i].col, gemList[i].row);
                skullGemPosList.Add(vv);
            }
        }
        gemList = _editGemList(gemList);
        
        // If the start gem is a wildcard, the first coloured neighbour found becomes the colour
        // that the rest of the run must match.
        int gemType = gemList[gemIndex].type;

        PVEDef.GemSimpleData curGemData;
        PVEMoveGemAi.MoveDirection dir = MoveDirection.UP;        
        int index = gemIndex;
        int count = 1;
        List<PVEDef.GemSimpleData> gemListDic = new List<PVEDef.GemSimpleData>();

        // The vertical run is walked UP until a gem fails to match, then DOWN from the start.
        // count includes the start gem.
        while (true)
        {
            index = _getNeiborGem(index, gemList, dir);
            if (index != -1)
            {
                curGemData = gemList[index];
                if (gemType == (int)PVETag.GemType.GT_ALL)//自己是通配符
                {
                    if (PVEAiTools.IsGemColor(curGemData.type))
                    {
                        gemType = curGemData.type;
                    }
                }
                if (curGemData.state.Equals(0) 
                    && (curGemData.type == gemType || (curGemData.type == (int)PVETag.GemType.GT_ALL
                    && PVEAiTools.IsGemColor(gemType)) || (gemType == (int)PVETag.GemType.GT_ALL
                    && PVEAiTools.IsGemColor(curGemData.type))))
                {
                    gemListDic.Add(curGemData);
                    count++;
                    continue;
                }
            }
            if (dir.Equals(MoveDirection.DOWN))
            {
                break;
            }
            else
            {
                dir = MoveDirection.DOWN;                
                index = gemIndex;
            }
        }
        
        // A run shorter than three clears nothing. A run longer than three sets isClearFour.
        // Example: reds at rows 2, 4 and 5 around a red at row 3 give count 4, three entries
        // collected, and the flag set.
        if (count < 3)
        {
            gemListDic.Clear();
        }
        else if (count > 3)
        {
            moveScheme.isClearFour = true;
        }
        // The type is re-read so a colour adopted by the wildcard in the vertical scan does not
        // carry into the horizontal scan.
        gemType = gemList[gemIndex].type;
        List<PVEDef.GemSimpleData> gemListDic2 = new List<PVEDef.GemSimpleData>();
        count = 1;
        dir = MoveDirection.LEFT;     
        index = gemIndex;
        while (true)
        {
            index = _getNeiborGem(index, gemList, dir);
            if (index != -1)
            {
                curGemData = gemList[index];
                if (gemType == (int)PVETag.GemType.GT_ALL)//自己是通配符
                {
                    if (PVEAiTools.IsGemColor(curGemData.type))
                    {
                        gemType = curGemData.type;
                    }
                }
                if (curGemData.state.Equals(0) && (curGemData.type == gemType
                    || (curGemData.type == (int)PVETag.GemType.GT_ALL && PVEAiTools.IsGemColor(gemType))
                    || (gemType == (int)PVETag.GemType.GT_ALL 
                    && PVEAiTools.IsGemColor(curGemData.type))))
                {
                    gemListDic2.Add(curGemData);
                    count++;
                    continue;
                }
            }
            if (dir.Equals(MoveDirection.RIGHT))
            {
                break;
            }
            else
            {
                dir = MoveDirection.RIGHT;
                index = gemIndex;
            }
        }
        if (count < 3)
        {
            gemListDic2.Clear();
        }
        else if (count > 3)
        {
            moveScheme.isClearFour = true;
        }
        List<PVEDef.GemSimpleData> deleteGemList = new List<PVEDef.GemSimpleData>();
        deleteGemList.AddRange(gemListDic2);
        deleteGemList.AddRange(gemListDic);
        // The start gem is added only when at least one run qualified, so an empty result means
        // this cell clears nothing.
        if (!deleteGemList.Count.Equals(0))
        {
            deleteGemList.Add(gemList[gemIndex]);
        }
        // Entries whose position held type 5 or 6 before the edit get that type back, so casting
        // and board counts see their real type.
        for (int i = 0, j = deleteGemList.Count; i < j; i++)
        {
            Vector2 key = new Vector2(deleteGemList[i].col, deleteGemList[i].row);
            if (skullGemPosList.Contains(key))
            {
                PVEDef.GemSimpleData gemData = deleteGemList[i];
                gemData.type = 5;
                deleteGemList[i] = gemData;
            }
            else if (crackGemPosList.Contains(key))
            {
                PVEDef.GemSimpleData gemData = deleteGemList[i];
                gemData.type = 6;
                deleteGemList[i] = gemData;
            }
        }
        return deleteGemList;
    }

    /// <summary>当前棋子在纵向或横向上是否可以连成三连(或四连)</summary>
    public bool IsNeiborClearFour(List<PVEDef.GemSimpleData> gemList,
        int gemIndex,bool isFourClear)
    {
        // Counts the run through gemIndex that matches the gem's own type or a wildcard,
        // vertically first. The method returns as soon as one axis reaches 4, or 3 when
        // isFourClear is false.
        PVEDef.GemSimpleData curGemData = gemList[gemIndex];
        int num = 1;
        PVEMoveGemAi.MoveDirection dir = MoveDirection.UP;        
        int index = gemIndex;
        while (true)
        {
            index = _getNeiborGem(index, gemList, dir);
            PVEDef.GemSimpleData curGemData2;
            if (index != -1)
            {
                curGemData2 = gemList[index];
                
                if (curGemData2.state.Equals(0) && (curGemData2.type == gemList[gemIndex].type || curGemData2.type
                    == (int)PVETag.GemType.GT_ALL))
                {
                    num++;
                    continue;
                }
            }
            if (dir.Equals(MoveDirection.DOWN))
            {
                break;
            }
            else
            {
                dir = MoveDirection.DOWN;
                index = gemIndex;
            }
        }
        if (isFourClear)
        {
            if (num >= 4)
            {
                return true;
            }
        }
        else
        {
            if (num >= 3)
            {
                return true;
            }
        }
                
        num = 1;
        dir = MoveDirection.LEFT;
        index = gemIndex;
        while (true)
        {
            index = _getNeiborGem(index, gemList, dir);
            if (index != -1)
            {
                PVEDef.GemSimpleData curGemData2 = gemList[index];
                if (curGemData2.state.Equals(0) && (curGemData2.type == gemList[gemIndex].type
                    || curGemData2.type == (int)PVETag.GemType.GT_ALL))
                {
                    num++;
                    continue;
                }
            }
            if (dir.Equals(MoveDirection.RIGHT))
            {
                break;
            }
            else
            {
                dir = MoveDirection.RIGHT;
                index = gemIndex;
            }
        }
        if (isFourClear)
        {
            if (num >= 4)
            {
                return true;
            }
        }
        else
        {
            if (num >= 3)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>所有交换产生连携技后产生的消除</summary>
    public Vector2 isProduceMoreClear(List<PVEDef.GemSimpleData> gemList)
    {
        // Returns the position of the first gem with an ID other than -1 that sits in a run of
        // four or more, or (-1,-1) when there is none.
        for (int i = 0; i < gemList.Count; i++)
        {
            if (gemList[i].ID != -1)
            {
                if (IsNeiborClearFour(gemList, i, true))
                {
                    return new Vector2(gemList[i].col, gemList[i].row);
                }
            }
        }
        return Vector2.one * -1;
    }

    /// <summary>将上方或路径来源处的棋子依次下落填补空位</summary>
    public void ArrangeGem(List<PVEDef.GemSimpleData> gemList, PVEDef.GemSimpleData adjustGem)
    {
        // Fills an empty cell by pulling the gem from its source cell, then repeats for the cell
        // just emptied. It stops when the current cell is occupied or no source grid exists. A
        // source grid with no gem moves the walk one step further without moving a gem.
        while (true)
        {
            int index = PVEAiTools.GetGemIndexByPos(gemList, adjustGem.col, adjustGem.row);
            if (!index.Equals(-1))
            {
                break;
            }
            // The grid whose target is this cell is used first. Only when there is none are the
            // surrounding path directions checked.
            PVEGridItem grid = Main.scene.fightPVE.grid.GetGridByTargetPos(adjustGem.col, adjustGem.row);
            if (grid == null)
            {
                grid = _getGridByPath(adjustGem.col, adjustGem.row);
                if (grid == null)
                {
                    break;
                }
            }
            index = PVEAiTools.GetGemIndexByPos(gemList, grid.col, grid.row);
            if (index != -1)
            {
                PVEDef.GemSimpleData fallGem = gemList[index];
                // The struct copy keeps the source's original col and row, so the next round fills
                // the cell it left behind.
                PVEDef.GemSimpleData sourceGem = gemList[index];
                fallGem.col = adjustGem.col;
                fallGem.row = adjustGem.row;
                gemList[index] = fallGem;
                adjustGem = sourceGem;
            }
            else
            {
                adjustGem = new PVEDef.GemSimpleData() { col = grid.col, row = grid.row };
            }
        }
    }

    /// <summary>根据周围格子的路径方向得到流向此位置的格子</summary>
    private PVEGridItem _getGridByPath(int col, int row)
    {
        PVEGrid pveGrid = Main.scene.fightPVE.grid;
        // The three arrays are read together: entry i pairs a neighbour offset with the path bit
        // that neighbour must have set. The first match in this order wins. Example: for cell
        // (3,3), the first neighbour checked is (2,2), which is tested with bit 2.
        int[] colOffsets = { -1, 0, 1, -1, -1, 0, 1, 1 };
        int[] rowOffsets = { -1, -1, -1, 0, 1, 1, 1, 0 };
        int[] pathMasks = { 2, 1, 128, 4, 8, 16, 32, 64 };
        for (int i = 0; i < pathMasks.Length; i++)
        {
            PVEGridItem grid = pveGrid.GetGrid(col + colOffsets[i], row + rowOffsets[i]);
            if (grid != null && (grid.GetPathData().direction & pathMasks[i]) > 0)
            {
                return grid;
            }
        }
        return null;
    }

    /// <summary>统计方案产生的伤害、恢复及消除的棋子数量</summary>
    private void _statData(List<PVEDef.GemSimpleData> gemList, MoveType gemAgoGemData, ref MoveType moveScheme)
    {
        PVEDataController dataController = Main.scene.fightPVE.dataController;
        // Skill and gem damage are summed the same way, and likewise skill and gem recovery. These
        // lists hold only the casts from _executeScheme, because the controller was cleared just
        // before them.
        List<PVEDef.DataChange> changeList = dataController.GetSkillDamageList();
        _setDamageMoveType(ref moveScheme, changeList);
        changeList = dataController.GetGemDamageList();
        _setDamageMoveType(ref moveScheme, changeList);
        changeList = dataController.GetSkillRecoveryList();
        _setRecoryMoveType(ref moveScheme, changeList);
        changeList = dataController.GetGemRecoveryList();
        _setRecoryMoveType(ref moveScheme, changeList);
        MoveType gemAfterGemData = _getGemCount(gemList);
        // Net hp change is recovery minus damage. For example, 5 recovery and 12 damage give -7.
        moveScheme.npcHpVariation = moveScheme.npcRecovery - moveScheme.npcDamage;
        moveScheme.playerHpVariation = moveScheme.playerRecovery - moveScheme.playerDamage;
        // Collected count is before minus after. Example: 10 red before and 6 after give redCount
        // 4.
        moveScheme.redCount = gemAgoGemData.redCount - gemAfterGemData.redCount;
        moveScheme.blueCount = gemAgoGemData.blueCount - gemAfterGemData.blueCount;
        moveScheme.yellowCount = gemAgoGemData.yellowCount - gemAfterGemData.yellowCount;
        moveScheme.greenCount = gemAgoGemData.greenCount - gemAfterGemData.greenCount;
        moveScheme.knifeCount = gemAgoGemData.knifeCount - gemAfterGemData.knifeCount;
        moveScheme.fire_knifeCount = gemAgoGemData.fire_knifeCount - gemAfterGemData.fire_knifeCount;
        moveScheme.goldCount = gemAgoGemData.goldCount - gemAfterGemData.goldCount;
        moveScheme.big_goldCount = gemAgoGemData.big_goldCount - gemAfterGemData.big_goldCount;
        moveScheme.expCount = gemAgoGemData.expCount - gemAfterGemData.expCount;
        moveScheme.allCount = gemAgoGemData.allCount - gemAfterGemData.allCount;
    }

    /// <summary>累计伤害</summary>
    private void _setDamageMoveType(ref MoveType moveScheme, List<PVEDef.DataChange> damageList)
    {
        // NPC targets add to npcDamage, ALL adds to both sides, and a target value of 0 adds to
        // playerDamage. Any other target is ignored.
        for (int i = 0; i < damageList.Count; i++)
        {
            if (damageList[i].target == PVEDef.Controller.NPC)
            {
                moveScheme.npcDamage += damageList[i].value;
            }
            else if (damageList[i].target == PVEDef.Controller.ALL)
            {
                moveScheme.npcDamage += damageList[i].value;
                moveScheme.playerDamage += damageList[i].value;
            }
            else if ((int)damageList[i].target == 0)
            {
                moveScheme.playerDamage += damageList[i].value;
            }
        }
    }

    /// <summary>累计恢复</summary>
    private void _setRecoryMoveType(ref MoveType moveScheme, List<PVEDef.DataChange> recoryList)
    {
        // Uses the same target rules as _setDamageMoveType: NPC, ALL to both sides, and value 0 to
        // the player.
        for (int i = 0; i < recoryList.Count; i++)
        {
            if (recoryList[i].target == PVEDef.Controller.NPC)
            {
                moveScheme.npcRecovery += recoryList[i].value;
            }
            else if (recoryList[i].target == PVEDef.Controller.ALL)
            {
                moveScheme.npcRecovery += recoryList[i].value;
                moveScheme.playerRecovery += recoryList[i].value;
            }
            else if ((int)recoryList[i].target == 0)
            {
                moveScheme.playerRecovery += recoryList[i].value;
            }
        }
    }

    /// <summary>统计棋盘上各类型棋子的数量</summary>
    private MoveType _getGemCount(List<PVEDef.GemSimpleData> gemList)
    {
        // Only gems with state 0 are counted. Each type code listed in the switch increments its
        // field, and other codes are ignored.
        MoveType gemCount = new MoveType();
        for (int i = 0, max = gemList.Count; i < max; i++)
        {
            PVEDef.GemSimpleData gemData = gemList[i];
            if (gemData.state.Equals(0))
            {
                switch (gemList[i].type)
                {
                    case 0:
                        gemCount.redCount++;
                        break;
                    case 1:
                        gemCount.blueCount++;
                        break;
                    case 2:
                        gemCount.yellowCount++;
                        break;
                    case 3:
                        gemCount.greenCount++;
                        break;
                    case 4:
                        gemCount.knifeCount++;
                        break;
                    case 5:
                        gemCount.fire_knifeCount++;
                        break;
                    case 7:
                        gemCount.goldCount++;
                        break;
                    case 6:
                        gemCount.big_goldCount++;
                        break;
                    case 9:
                        gemCount.expCount++;
                        break;
                    case 8:
                        gemCount.allCount++;
                        break;
                }
            }
        }
        return gemCount;
    }

    /// <summary>得到所有可以交换的方案</summary>
    private List<MoveType> _getSwapGemList()
    {
        List<PVEDef.GemSimpleData> gemList = PVEAiTools.GetOrderGemList();
        List<MoveType> schemeList = new List<MoveType>();
        for (int i = 0, max = gemList.Count; i < max; i++)
        {
            PVEDef.GemSimpleData gemData = gemList[i];
            // An ID of -1 marks a slot with no gem to move.
            if (gemData.ID == -1)
            {
                continue;
            }
            foreach (MoveDirection dir in System.Enum.GetValues(typeof(MoveDirection)))
            {
                int neiborIndex = _getNeiborGem(i, gemList, dir);
                if (neiborIndex != -1)
                {
                    PVEDef.GemSimpleData neibo = gemList[neiborIndex];
                    if (neibo.state.Equals(0))
                    {
                        // Only result 1 is kept. The same pair is also tried from the neighbour's
                        // slot, so a swap that works from both sides can appear twice, with point
                        // and neiborPoint reversed.
                        int clearResult = _getClearGem(i, gemList, neiborIndex);
                        if (clearResult == 1)
                        {
                            schemeList.Add(new MoveType(i, neiborIndex));
                        }
                    }
                }
            }
        }
        return schemeList;
    }

    /// <summary>统计两个周围棋子相交换</summary>
    /// <returns>0代表未消除， 1代表自己消除， 2代表邻居消除</returns>
    private int _getClearGem(int gemIndex, List<PVEDef.GemSimpleData> gemList, int neiborIndex)
    {
        // After the swap, slot gemIndex holds the neighbour's gem at this gem's cell, and slot
        // neiborIndex holds this gem at the neighbour's cell. Result 1 means the first of these
        // forms a line and result 2 the second. Every path swaps back before returning.
        _swapGem(gemList, gemIndex, neiborIndex);
        if (_getClearGem(gemList, gemIndex))
        {
            _swapGem(gemList, gemIndex, neiborIndex);
            return 1;
        }
        if (_getClearGem(gemList, neiborIndex))
        {
            _swapGem(gemList, gemIndex, neiborIndex);
            return 2;
        }
        _swapGem(gemList, gemIndex, neiborIndex);
        return 0;
    }

    /// <summary>交换棋子</summary>
    private void _swapGem(List<PVEDef.GemSimpleData> gemList, int gemIndex, int neiborIndex)
    {
        PVEDef.GemSimpleData gdt = gemList[gemIndex];
        PVEDef.GemSimpleData neiborDgt = gemList[neiborIndex];
        gdt.col = neiborDgt.col;
        gdt.row = neiborDgt.row;
        // This line reads the original col and row from the list slot, which works only because
        // the slot is overwritten later, at the next line.
        neiborDgt.col = gemList[gemIndex].col;
        neiborDgt.row = gemList[gemIndex].row;
        gemList[gemIndex] = neiborDgt;
        gemList[neiborIndex] = gdt;
    }

    /// <summary>当前位置的方向是否可以消除</summary>
    private bool _getClearGem(int gemIndex, List<PVEDef.GemSimpleData> gemList)
    {
        // Counts matching gems vertically and then horizontally, returning true as soon as three
        // line up. A wildcard neighbour matches only when this gem is a colour; a wildcard start
        // gem is handled by the caller.
        PVEMoveGemAi.MoveDirection dir = MoveDirection.UP;
        
        int count = 1;
        int index = gemIndex;
        PVEDef.GemSimpleData curGemData;
        while (true)
        {            
            index = _getNeiborGem(index, gemList, dir);
            
            if (index != -1)
            {
                curGemData = gemList[index];                
                if(curGemData.state.Equals(0))
                {
                    if ((curGemData.type == gemList[gemIndex].type)
                        || (curGemData.type == (int)PVETag.GemType.GT_ALL &&
                        PVEAiTools.IsGemColor(gemList[gemIndex].type)))
                    {
                        count++;
                        if (count >= 3)
                        {
                            return true;
                        }
                        continue;
                    }
                }
            }

            if (dir.Equals(MoveDirection.DOWN))
                break;
            else
            {
                dir = MoveDirection.DOWN;
                index = gemIndex;
            }
            // Checked here as well because the DOWN pass can end without reaching a new match.
            if (count >= 3)
            {
                return true;
            }
        }
        dir = MoveDirection.LEFT;
        count = 1;
        index = gemIndex;
        while (true)
        {
            index = _getNeiborGem(index, gemList, dir);
            if (index != -1)
            {
                curGemData = gemList[index];
                if (curGemData.state.Equals(0)
                    && ((curGemData.type == gemList[gemIndex].type) ||
                (curGemData.type == (int)PVETag.GemType.GT_ALL &&
                 PVEAiTools.IsGemColor(gemList[gemIndex].type))))
                {
                    count++;
                    if (count >= 3)
                        return true;
                    continue;
                }
            }
            if (dir.Equals(MoveDirection.RIGHT))
                break;
            else
            {
                dir = MoveDirection.RIGHT;
                index = gemIndex;
            }
            if (count >= 3)
                return true;            
        }
        return false;
    }

    /// <summary>判断当前棋子是否存在可以消除的方向</summary>
    private bool _getClearGem(List<PVEDef.GemSimpleData> gemList, int gemIndex)
    {
        // _editGemList changes the types in the caller's list, not a copy, so the caller's board
        // is changed too.
        gemList = _editGemList(gemList);
        PVEDef.GemSimpleData gemData = gemList[gemIndex];
        
        if (!PVEAiTools.IsGemEnable(gemData))
        {
            return false;
        }
        
        // A wildcard clears if PVEAiTools.IsNeiborGemTypeSame holds for it, or if in some
        // direction the two gems from GetMapGemList are all colour gems and either include the
        // wildcard's type or share one type.
        if (gemData.type == (int)PVETag.GemType.GT_ALL)
        {
            if (PVEAiTools.IsNeiborGemTypeSame(gemList, gemData))
                return true;
            foreach (MoveDirection dir in System.Enum.GetValues(typeof(MoveDirection)))
            {
                List<PVEDef.GemSimpleData> mapGemList = PVEAiTools.GetMapGemList(gemList,
                    gemData, dir, 2);
                int count = mapGemList.Count;
                if (count.Equals(2) && PVEAiTools.IsContainGem(mapGemList, gemData.type)
                    && PVEAiTools.IsAllColorGem(mapGemList))
                {
                    return true;
                }
                count = mapGemList.Count;
                if (count.Equals(2) && PVEAiTools.IsGemTypeSame(mapGemList)
                    && PVEAiTools.IsAllColorGem(mapGemList))
                {
                    return true;                    
                }
            }
        }
        else
        {
            return _getClearGem(gemIndex, gemList);
        }
        return false;
    }

    /// <summary>编辑棋子类型</summary>
    private List<PVEDef.GemSimpleData> _editGemList(List<PVEDef.GemSimpleData> gemList)
    {        
        // Type 6 becomes 7 and type 5 becomes 4, so line checks treat those gems as the types they
        // are rewritten to.
        for (int i = 0, j = gemList.Count; i < j; i++)
        {
            if (gemList[i].type == 6)
            {
                PVEDef.GemSimpleData gds = gemList[i];
                gds.type = 7;
                gemList[i] = gds;
            }
            else if (gemList[i].type == 5)
            {
                PVEDef.GemSimpleData gds = gemList[i];
                gds.type = 4;
                gemList[i] = gds;
            }
        }
        return gemList;
    }

    /// <summary>得到相邻的棋子,为-1得到不到</summary>
    private int _getNeiborGem(int gemIndex, List<PVEDef.GemSimpleData> gemList, MoveDirection dir)
    {
        Vector2 pos = Vector2.one * -1;        
        // A slot past the end of the list has no neighbour; negative indices are not checked here.
        if (gemIndex >= gemList.Count)
        {            
            return -1;
        }
        PVEDef.GemSimpleData curGemData = gemList[gemIndex];
        switch (dir)
        {
            case MoveDirection.UP:                
                // UP increases row and DOWN decreases it. The neighbour is found by position, so
                // this works whatever the list order.
                pos = new Vector2(curGemData.col, curGemData.row + 1);
                break;
            case MoveDirection.RIGHT:                
                pos = new Vector2(curGemData.col + 1, curGemData.row);
                break;
            case MoveDirection.DOWN:                
                pos = new Vector2(curGemData.col, curGemData.row - 1);
                break;
            case MoveDirection.LEFT:                
                pos = new Vector2(curGemData.col - 1, curGemData.row);
                break;
        }        
        return PVEAiTools.GetGemIndexByPos(gemList, (int)pos.x, (int)pos.y);
    }
    
    /// <summary>判断当前列表中是否存在此坐标的棋子</summary>
    public bool IsContainGemByPos(List<PVEDef.GemSimpleData> gemList, Vector2 gemPos)
    {
        for(int i = 0; i < gemList.Count; i++)
        {
            // The Vector2 components are truncated to int before they are compared with the gem's
            // col and row.
            if(gemList[i].col == (int)gemPos.x)
            {
                if(gemList[i].row == (int)gemPos.y)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>当前路径的棋子是否已经完成消除</summary>
    public bool IsClearByType(List<PVEDef.GemSimpleData> gemList, int gemType)
    {
        // Returns true for the first gem of the given type whose own-type run, wildcards included,
        // reaches three on either axis.
        for (int i = 0; i < gemList.Count; i++)
        {
            PVEDef.GemSimpleData curGemData = gemList[i];
            if (curGemData.type.Equals(gemType) && IsNeiborClearFour(gemList,i,false))
            {
                return true;
            }
        }
        return false;
    }
}
