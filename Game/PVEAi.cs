/*
 * Picks the NPC's move in a PVE gem-swap fight. StartCheckAI runs the decision: it simulates each
 * eligible skill, keeps the one dealing the most damage that kills the player without killing the
 * NPC, and otherwise falls back to a killing gem swap, any usable skill, or target-driven gem
 * moves. The last case may narrow the skill list and re-run the decision recursively. The results
 * are left in skillId, simleDataList and skillPos, which the fight controller reads through
 * GetCastingSkill, GetSwapGem, GetSkillGemPos and GetBeatGem. Every run ends in CheckAIFinish,
 * which clears the shared dataController and signals AIFinish.
 */
using System.Collections.Generic;
using System;
using VALBEZA;
using UnityEngine;
/// <summary>
/// 
/// </summary>
public class PVEAi
{
    /**宝石移动ai*/
    public PVEMoveGemAi           moveGemAi;
    /**技能释放ai*/
    private PVESkillCastingAi     skillCastingAi;
    public PVEAiGemCasting        gemCasting;
    /**玩家数据*/
    private PVEDef.PlayerData     _myData;
    /**电脑数据*/
    private PVEDef.PlayerData     _npcData;

    public PVESkillListAi         skillListAi;
    /// <summary>
    /// (-1,-1) means no directed skill position. _initData resets it every run, and SetSkillPos
    /// overwrites it.
    /// </summary>
    private Vector2               skillPos = Vector2.one * -1;
    /// <summary>
    /// Holds swaps chosen during StartCheckAI (a player-killing swap or a four-clear). GetSwapGem
    /// returns it ahead of a normal gem search while skillId is 0.
    /// </summary>
    private List<PVEDef.GemSimpleData>   simleDataList =new List<PVEDef.GemSimpleData>();

    private PVETargetMagicAi       targetMagicAi;
    public PVESkillEnableAi        skillAi;
    private int                    skillId;
    /// <summary>
    /// Maps a skill id to the total damage it deals the player. _presetSkill rebuilds it, and it
    /// only gets entries that are lethal to the player and survivable for the NPC.
    /// </summary>
    private Dictionary<int, float> skillDamageDic = new Dictionary<int, float>();
    /// <summary>
    /// Makes _initData create the helper AIs only once per PVEAi instance.
    /// </summary>
    private bool                   isGettedValue;
    /// <summary>
    /// Holds the latest registered gem position for each directed skill id.
    /// </summary>
    private Dictionary<int, Vector2> directivitySkillInfo = new Dictionary<int, Vector2>(); 
    private PVETargetMagicAi.TargetMagicValue  targetMagicValue;
    
    /// <summary>
    /// Index of the target passed to GetTargetMagicValue. It survives across runs and is only reset
    /// to 0 after the recursive re-run in the high-HP branch.
    /// </summary>
    private int    nextSerchIndex;
    /// <summary>
    /// Last list handed out by GetSwapGem, returned unchanged by GetSwapGemAgain.
    /// </summary>
    private List<PVEDef.GemSimpleData>   swapGemList;
    /// <summary>
    /// ai构造器
    /// </summary>
    public PVEAi()
    {               
        Init();
    }

    /// <summary>
    /// 设置基本信息
    /// </summary>
    public void SetBaseInfo()
    {
        // _presetSkill and _setDamageInfo compare against the hp in these records, so this must
        // run first. _initData calls it on every StartCheckAI.
        PVEData data = Main.scene.fightPVE.data;
        _myData = data.GetPlayerData(PVEDef.Controller.PLAYER);
        _npcData = data.GetPlayerData(PVEDef.Controller.NPC);
    }
    /// <summary>
    /// 初始化ai
    /// </summary>
    private void Init()
    {
    }

    /// <summary>
    /// 销毁ai
    /// </summary>
    public void Destroy()
    {

    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="_time"></param>
    public void Run(float _time)
    {

    }

    /// <summary>
    /// 获得伤害种类
    /// </summary>
    private void _getDamageType( )
    {
     
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="_isCheckSkill"></param>
    /// <returns></returns>
    private bool _isMonitorSkill( bool _isCheckSkill )
    {
        SceneFightPVE fightPVE = Main.scene.fightPVE;
        // The skill phase is skipped when the caller disables it or the NPC is silenced.
        if (_isCheckSkill == false || fightPVE.buff.IsStateSilence(PVEDef.Controller.NPC))
        {
            return false;
        }
        return true;     
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="_isCheckSkill"></param>
    public void StartCheckAI( bool _isCheckSkill = true )
    {
        // Must come first: it ensures the helpers exist, resets per-run outputs and reloads both
        // players' data.
        _initData();
        // On the player's turn the AI does nothing but report completion.
        if (Main.scene.fightPVE.player.GetCurrentPlayer() != PVEDef.Controller.NPC)
        {
            this.CheckAIFinish();
            return;
        }
        moveGemAi.StatAllSchemeInfo(true);
        // Clearing here means the damage lists that _presetSkill reads from dataController hold
        // only what the simulated casts add.
        Main.scene.fightPVE.dataController.Clear();
        //是否需要切换到 检查技能的流程
        bool isCheckSkill = _isMonitorSkill(_isCheckSkill);
        if (!isCheckSkill)
        {
            // skillId 0 means no skill is cast, so GetSwapGem falls through to gem moves.
            skillId = 0;//没有攻击性技能，也不需要检查
            this.CheckAIFinish();
            return;
        }
        //计算四个技能获得最大伤害
        skillId = _getSkillIdByMaxDamage();
        if (skillId.Equals(0))//由技能最大伤害可知，没有技能可以释放来造成伤害
        {
            //技能伤害没有，检查是否有宝石消除致胜情况（互换宝石杀死玩家）
            simleDataList = moveGemAi.MoveGemKillPlayer();
            // A non-empty list is a killing swap; skillId stays 0, so GetSwapGem returns this
            // list.
            if (!simleDataList.Count.Equals(0))
            {
                this.CheckAIFinish();
                return;
            }
            skillId = skillListAi.GetUsableSkillId();//获得可使用的技能
            if (skillId != 0)//释放任意一个可用技能
            {
                // For ids other than 4, skillId stays set and flow goes straight to CheckAIFinish.
                // SetSkillPos is not called here, so skillPos stays (-1,-1).
                skillListAi.AddSkillRelease(skillId);
                //技能4由于会使玩家血量冻住，所以先释放技能4，再计算宝石移动
                if (skillId == 4)
                {
                    //有可使用技能（特别是四消可以使用情况下，否则没有方式可以清除玩家技能）
                    simleDataList = moveGemAi.GetFourClearGem();
                    // Because of the reset, GetCastingSkill reports 0 and GetSwapGem returns the
                    // four-clear list if it is non-empty.
                    skillId = 0;//注意这里没有跳到检查结束
                }
            }
            //都没有可使用技能，则使用宝石移动
            else 
            {
                VALBEZA.AIFactorInfo aiInfo = Main.data.readyFight.GetAI();//获得ai配置信息
                // The threshold is a percentage of max HP. Example: aiInfo.hp 30 and totalHp 1000
                // give 300, so hp 301 takes the target-search branch and hp 300 takes the
                // high-score branch.
                if (_npcData.hp > (aiInfo.hp * _npcData.totalHp / 100f))
                {
                    targetMagicValue = targetMagicAi.GetTargetMagicValue(nextSerchIndex);//获得宝石目标        
                    if (targetMagicAi.IsHighTarget(targetMagicValue))
                    {                         
                        List<int> list = targetMagicAi.GetUsableSkillArray(true);//获得可用技能列表  
                        if(list==null || list.Count == 0)
                        {
                            // The next target is used for the gem move as it is, without another
                            // high-target or skill check.
                            nextSerchIndex++;//获得下一个目标的索引——获得下一个目标方块        
                            targetMagicValue = targetMagicAi.GetTargetMagicValue(nextSerchIndex);//获得下一个目标        
                        }
                        else
                        {
                            skillListAi.SetSkillAllIdList(list);
                            // The recursive run does its own CheckAIFinish, so this branch returns
                            // instead of finishing twice. nextSerchIndex is reset only afterwards.
                            StartCheckAI(true);
                            this.nextSerchIndex = 0;
                            return;
                        }
                    }
                    moveGemAi.StartMoveGemAi(targetMagicValue);//开始智能宝石移动
                    skillId = 0;//AI没有使用技能，只是进行宝石移动
                }
                else
                {
                    targetMagicValue = targetMagicAi.GetTargetMagicByHighScore();
                    if (targetMagicAi.IsHighTarget(targetMagicValue))
                    {
                        List<int> list = targetMagicAi.GetUsableSkillArray(false);                        
                        if (list!=null && list.Count>0)
                        {
                            skillListAi.SetSkillAllIdList(list);
                            // Re-runs the whole decision with the narrowed skill list. The return
                            // keeps the outer run from also calling CheckAIFinish.
                            StartCheckAI();
                            return;
                        }
                    }
                    else
                    {
                        //有目标方块，没有强制性技能使用 （奖金技能，闪电技能）
                        List<int> list = targetMagicAi.GetUsableSkillArray();
                        if (list != null && list.Count > 0)
                        {
                            skillListAi.SetSkillAllIdList(list);
                            StartCheckAI();
                            return;
                        }
                    }                
                    // Reached when the high-score target offers no usable skills; the NPC just
                    // moves gems toward it.
                    moveGemAi.StartMoveGemAi(targetMagicValue);
                    skillId = 0;//AI没有使用技能，只是进行宝石移动                    
                }
            }
        }
        //有对玩家可以造成伤害的技能
        else
        {
            //检查技能是否需要指向性技能
            SetSkillPos(skillId);
        }
        CheckAIFinish();
    }
    /// <summary>
    /// 初始化数据
    /// </summary>
    private void _initData()
    {
        if (this.isGettedValue == false)
        {
            // The helper AIs persist across turns. moveGemAi, by contrast, is replaced on every
            // run, discarding its previous state.
            skillListAi    = new PVESkillListAi();
            skillCastingAi = new PVESkillCastingAi();
            targetMagicAi  = new PVETargetMagicAi();
            gemCasting     = new PVEAiGemCasting();
            skillAi        = new PVESkillEnableAi();
            isGettedValue  = true;
        }

        // Resets the per-run outputs so a result from the last turn cannot leak into this one.
        skillPos = Vector2.one * -1;
        simleDataList.Clear();
        this.SetBaseInfo();
        moveGemAi = new PVEMoveGemAi();
    }
    /// <summary>
    /// 设置宝石位置（指向性技能的位置）
    /// </summary>
    /// <param name="_skillId"></param>
    public void SetSkillPos(int _skillId)
    {
        // Without a registered entry for the skill, skillPos keeps its reset value (-1,-1).
        foreach (KeyValuePair<int, Vector2> keyValuePair in directivitySkillInfo)
        {
            if (keyValuePair.Key.Equals(_skillId))
            {
                SetSkillGemPos(keyValuePair.Value);
                break;
            }
        }
    }

    public void AddDirectivitySkill(int _skillId, Vector2 gemPos)
    {
        // Dictionary.Add throws on a duplicate key, so an existing entry is removed first, which
        // lets a new position replace the old one.
        if (this.directivitySkillInfo.ContainsKey(_skillId))
        {
            this.directivitySkillInfo.Remove(_skillId);
        }
        this.directivitySkillInfo.Add(_skillId, gemPos);
    }
    
    /// <summary>
    /// 预设技能
    /// </summary>
    private void _presetSkill()
    {
        //当前战斗场上数据
        PVEDataController data = Main.scene.fightPVE.dataController;
        List<PVEDef.DataChange> tempList = new List<PVEDef.DataChange>();
        //技能释放优先级判断
        
        skillDamageDic.Clear();
        for (int i = 0;  i < _npcData.skillDataList.Count; i++)
        {
            // An ID of 0 marks an empty skill slot.
            if (!_npcData.skillDataList[i].ID.Equals(0))
            {
                //通过技能序号获得技能配置信息
                DefSkill.SkillData skillData = Main.config.skill.GetSkillData(_npcData.skillDataList[i].ID);
                // Only skills whose configured skillSign equals 1 are simulated.
                if (skillData.skillSign.Equals(1))
                {
                    //判断技能是否可以使用
                    if (skillAi.IsSkillEnable(skillData.skillID, false))
                    {
                        tempList.Clear();//each time clear the list 
                        // Damage is collected only when the simulated cast reports success.
                        if (skillCastingAi.Casting(skillData, null))//宝石目标的变化，爆炸伤害的变化，技能造成的伤害的变化            
                        {                             
                            tempList.AddRange(data.GetGemDamageList()); //contain the boom and target gem list （宝石目标的变化爆炸伤害的变化）   
                            tempList.AddRange(data.GetSkillDamageList());                         
                            this._setDamageInfo(tempList, _npcData.skillDataList[i].ID);         
                        }                       
                    }
                }
            }
        }   
    }
    /// <summary>
    /// 获取最大伤害作用的技能id
    /// </summary>
    /// <param name="disableId"></param>
    /// <returns></returns>
    public int GetMaxDamageSkillId( int disableId )
    {
        // Returns the first enabled skill in slot order, skipping disableId, without comparing any
        // damage. Enablement is checked through Main.scene.fightPVE.ai, not this instance.
        for (int i = 0; i < _npcData.skillDataList.Count; i++)
        {
            PVEDef.PlayerSkillData skillData = _npcData.skillDataList[i];
            if (skillData.ID.Equals(disableId))
            {
                continue;
            }
            DefSkill.SkillData skillData2 = Main.config.skill.GetSkillData(_npcData.skillDataList[i].ID);
            if (Main.scene.fightPVE.ai.skillAi.IsSkillEnable(_npcData.skillDataList[i].ID, true))
            {
                return skillData2.skillID;//return the skillid which you want to use 
            }
        }
        // 0 means no enabled skill was found.
        return 0;
    }
    /// <summary>
    /// 设置伤害信息
    /// </summary>
    /// <param name="damageInfoList"></param>
    /// <param name="skillId"></param>
    private void _setDamageInfo(List<PVEDef.DataChange> damageInfoList, int skillId)
    {
        // Example: entries of player 50, ALL 20 and NPC 10 give other 70 and self 30. With NPC hp
        // 100 and player hp 60, the skill is recorded with 70.
        float _selfTotalDamage = 0;
        float _otherTotalDamage = 0;
        for (int iteratorted = 0; iteratorted < damageInfoList.Count; iteratorted++)
        {
            PVEDef.DataChange information = damageInfoList[iteratorted];
            if ((int)information.target == 0)//target   player side0，npc side1,双方2
            {
                _otherTotalDamage = _otherTotalDamage + (float)(information.value);//加上玩家的宝石伤害
                continue;
            }
            if (information.target == PVEDef.Controller.ALL)
            {
                _selfTotalDamage = _selfTotalDamage + information.value;
                _otherTotalDamage = _otherTotalDamage + information.value;
                continue;
            }
            if (information.target == PVEDef.Controller.NPC)
            {
                _selfTotalDamage = _selfTotalDamage + information.value;
            }
        }
        // A skill qualifies only if it would kill the player and leave the NPC alive.
        if ((float)(_selfTotalDamage) < _npcData.hp && (float)(_otherTotalDamage) >= _myData.hp)       
        {
            skillDamageDic.Add(skillId, _otherTotalDamage);//add skillid→totaldamage to target(player)
        }
    }
    /// <summary>
    /// 获得技能id的最大伤害
    /// </summary>
    /// <returns></returns>
    private int _getSkillIdByMaxDamage()
    {
        //预设技能，获得技能对应伤害
        this._presetSkill();
        //找出最大伤害的技能
        float maxDamage = 0;
        // The strict comparison means a skill needs damage above 0, and on a tie the key
        // enumerated first wins.
        int skillId = 0;
        foreach (int key in skillDamageDic.Keys)
        {
            if ((float)(maxDamage) < skillDamageDic[key])
            {
                maxDamage = skillDamageDic[key];
                skillId = key;
            }
        }
        return skillId;
    }
    /// <summary>
    /// 检查AI完成
    /// </summary>
    private void CheckAIFinish()
    {
        // The shared controller is cleared before AIFinish, so simulated damage from this run is
        // not left behind.
        Main.scene.fightPVE.dataController.Clear();
        Main.scene.fightPVE.controller.AIFinish();
    }
    /// <summary>
    /// 获得交换宝石
    /// </summary>
    /// <param name="isNpc"></param>
    /// <returns></returns>
    public List<PVEDef.GemSimpleData> GetSwapGem( bool isNpc = true )
    {
        //玩家进行宝石消除检查
        if (false == isNpc)
        {
            // This is the player-side hint path. It also zeroes skillId, which changes what
            // GetCastingSkill returns afterwards.
            skillId = 0;
            if (moveGemAi == null)
            {
                moveGemAi = new PVEMoveGemAi();
            }
            moveGemAi.StatAllSchemeInfo(false);            
            swapGemList = moveGemAi.GetSwapGem();    
            return this.swapGemList;
        }
        //AI判断是否释放技能
        if (skillId > 0)
        {
            // On a skill turn there is no swap, so a new empty list is returned.
            swapGemList = new List<PVEDef.GemSimpleData>();
            return this.swapGemList;
        }
        //可以杀死玩家，则优先进行宝石消除，比较重要
        if (!simleDataList.Count.Equals(0))
        {
            Debug.Log("移动宝石可以杀死玩家，或者检查四消的情况");
            // This is the same list object as simleDataList, so the next _initData clear also
            // empties what GetSwapGemAgain returns.
            swapGemList = simleDataList;
            return this.swapGemList;
        }

        // Uses the plan that StartCheckAI set up through StartMoveGemAi, or the one from the
        // player-hint path.
        swapGemList = moveGemAi.GetSwapGem();
        return this.swapGemList;
    }
    /// <summary>
    /// 获得交换宝石再次
    /// </summary>
    /// <returns></returns>
    public List<PVEDef.GemSimpleData> GetSwapGemAgain()
    {
        // Nothing is recomputed here; the result is null until GetSwapGem has run once.
        return this.swapGemList;
    }
    /// <summary>
    /// 获得击打宝石
    /// </summary>
    /// <returns></returns>
    public PVEDef.GemSimpleData GetBeatGem()
    {
        // moveGemAi is null until StartCheckAI or the player path of GetSwapGem has created it.
        return this.moveGemAi.GetBeatGem();
    }
    /// <summary>
    /// 获得释放技能
    /// </summary>
    /// <returns></returns>
    public int GetCastingSkill()
    {
        // Logging only; the id is returned either way, and 0 means no skill.
        if (this.skillId > 0)
        {
            Debug.Log("npc释放技能：" + this.skillId);
        }
        return skillId;
    }
    /// <summary>
    /// 获得技能宝石位置
    /// </summary>
    /// <returns></returns>
    public Vector2 GetSkillGemPos()
    { 
        Debug.Log(string.Format("指向性技能点：{0}", this.skillPos));
        return skillPos;
    }
    /// <summary>
    /// 设置宝石位置
    /// </summary>
    /// <param name="gemPos"></param>
    public void SetSkillGemPos(Vector2 gemPos)
    {
        // SetSkillPos calls this with the registered position of a directed skill.
        skillPos = gemPos;
    }
}
