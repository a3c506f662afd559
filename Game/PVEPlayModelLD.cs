/*
 * Decides, round by round, which configured spells of an LD play model fire, and hands them to
 * LDCasting. PVEPlayModelLD.IsTirgger walks the model's info list for the side whose turn it is
 * and collects the indexes that are due. An index is due by a fixed round window, by a repeating
 * on/off cycle, or by LDCondition, which calls condition methods named in the config through
 * reflection and tests hp, energy or gem counts. LDCastingData remembers when a duration-type
 * spell started, so later rounds keep it active. Casting must follow IsTirgger, and Reset clears
 * the pending list and every start record.
 */
using System.Collections.Generic;

// 用于记录类型2的施法记录
internal class LDCastingData
{

    /// <summary>
    /// One start record: the info index and the round it began on.
    /// </summary>
    private struct CastionData
    {
        public int index;
        public int startRound;
    }

    /// <summary>
    /// Entries are added only by AddCastingData and removed only by Clear, so an index stays
    /// recorded after its duration has passed.
    /// </summary>
    private List<LDCastingData.CastionData> dataList = new List<LDCastingData.CastionData>();

    public LDCastingData()
    {
    
    }

    public void Clear()
    {
        dataList.Clear();
    }

    /// <summary>
    /// True as soon as any record exists for the index, whether or not its duration has ended.
    /// </summary>
    public bool IsCasting(int _index)
    {
        for (int i = 0; i < dataList.Count; i++)
        {
            if(dataList[i].index == _index)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// With no record, the spell counts as ended. With a record, it ends once round - startRound
    /// reaches _continuedRound: started on round 3 with 2 rounds, it is still running on rounds 3
    /// and 4 and has ended from round 5.
    /// </summary>
    public bool IsCastingEnd(int _index, int _continuedRound, int _round)
    {
        for (int i = 0; i < dataList.Count; i++)
        {
            if(dataList[i].index == _index)
            {
                if(_round - dataList[i].startRound < _continuedRound)
                {
                    return false;
                }

                return true;                
            }
        }

        return true;
    }

    /// <summary>
    /// No duplicate check here; the only caller adds a record after CheckCastingData has found none
    /// for the index.
    /// </summary>
    public void AddCastingData(int _index, int _startRound)
    {
        LDCastingData.CastionData data;
        data = new LDCastingData.CastionData();
        data.index = _index;
        data.startRound = _startRound;
        dataList.Add(data);
    }

}

// 条件判定
internal class LDCondition
{
    /// <summary>
    /// Start records shared by every info checked through this instance, keyed by info index.
    /// </summary>
    private LDCastingData castingData;
    /// <summary>
    /// Result of the latest Casting call, read back by IsCondition.
    /// </summary>
    private bool isCondition;
    /// <summary>
    /// Set when a duration-type spell is met for the first time, so its start round is recorded
    /// only if every condition in the chain passes.
    /// </summary>
    private bool isAddNewData;

    public LDCondition()
    {
        castingData = new LDCastingData();
    }

    // 触发处理
    public void Casting(DefPVEPlayModel.LDInfo _info, PVEDef.PlayerData _playerData, int _round)
    {
        // isCondition is reset before each found condition method runs, so a method whose test is
        // unmet leaves it false. The loop stops at the first condition after which it is still
        // false.
        isCondition = false;
        isAddNewData = false;

        // Conditions are evaluated only when castingList is set; otherwise both flags stay false
        // and nothing fires.
        if (_info.castingList != null)
        {
            // An empty condition list leaves isCondition false, so nothing fires.
            for (int i = 0; i < _info.conditionList.Count; i++)
            {
                // GetMethod(string) finds a public method of this class by the configured name, so
                // each condition method must stay public and take (List<int>, PlayerData, int,
                // LDInfo).
                System.Reflection.MethodInfo info = this.GetType().GetMethod(_info.conditionList[i].function);
                // A name with no matching method skips the call and keeps the previous result: as
                // the first entry it stops the loop, and after a met condition it is passed over.
                if (info != null)
                {
                    // Arguments in the order every condition method expects; Invoke throws if the
                    // target's parameters do not match.
                    object[] args = { _info.conditionList[i].parList, _playerData, _round, _info };
                    isCondition = false;
                    info.Invoke(this, args);
                }

                // 如果当前条件不满足，跳出
                if (!isCondition)
                {
                    break;
                }
            }

            // 如果条件都满足，那么就触发
            if (isCondition)
            {
                // 检查是否为需要添加的新的施法数据
                if (isAddNewData)
                {
                    // The start round is recorded only after the whole chain has passed, so a
                    // partly met chain leaves no record.
                    castingData.AddCastingData(_info.index, _round);
                }
            }
        }
    }     

    // 是否满足条件
    public bool IsCondition()
    {
        // Meaningful only right after Casting, which overwrites it on every call.
        return isCondition;
    }

    public void Clear()
    {
        // Removes all start records, so duration spells can start again.
        castingData.Clear();
    }

    /// <summary>
    /// _praList[0] is the hp threshold, and a list with no elements leaves isCondition false. While
    /// a duration spell for this info is recorded, hp is not tested at all, and the result depends
    /// only on whether the duration has ended.
    /// </summary>
    public void HpLess(List<int> _praList, PVEDef.PlayerData _playerData, int _round, DefPVEPlayModel.LDInfo _info)
    {
        if (_praList != null && _praList.Count >= 1)
        {
            int value = _praList[0];

            // 检查是否施法中
            if (_info.castingType == 2 && castingData.IsCasting(_info.index))
            {
                // 检查是否已经施法结束
                bool bFinish = castingData.IsCastingEnd(_info.index, _info.continuedRound, _round);
                // After the duration ends the record stays, so this branch keeps returning false
                // for the info until Clear runs.
                if (!bFinish)
                {
                    isCondition = true;
                }
                else
                {
                    isCondition = false;
                }
            }
            else
            {
                // Strict comparison: with value 50, hp 49 passes and hp 50 does not.
                if (_playerData.hp < value)
                {
                    // Passing the threshold is not enough by itself: CheckCastingData decides from
                    // castingType whether the condition counts as met.
                    CheckCastingData(_round, _info);
                }
            }
        }
    }

    /// <summary>
    /// Same pattern as HpLess, with the test hp &gt; _praList[0].
    /// </summary>
    public void HpMore(List<int> _praList, PVEDef.PlayerData _playerData, int _round, DefPVEPlayModel.LDInfo _info)
    {
        if (_praList != null && _praList.Count >= 1)
        {
            int value = _praList[0];

            // 检查是否施法中
            if (_info.castingType == 2 && castingData.IsCasting(_info.index))
            {
                // 检查是否已经施法结束
                bool bFinish = castingData.IsCastingEnd(_info.index, _info.continuedRound, _round);
                if (!bFinish)
                {
                    isCondition = true;
                }
                else
                {
                    isCondition = false;
                }
            }
            else
            {

                if (_playerData.hp > value)
                {
                    CheckCastingData(_round, _info);
                }
            }
        }
    }

    /// <summary>
    /// Needs two parameters forming an inclusive hp range: [30, 60] passes for hp 30 through 60.
    /// </summary>
    public void HpRange(List<int> _praList, PVEDef.PlayerData _playerData, int _round, DefPVEPlayModel.LDInfo _info)
    {
        if (_praList != null && _praList.Count >= 2)
        {
            int value1 = _praList[0];
            int value2 = _praList[1];
            
            // 检查是否施法中
            if (_info.castingType == 2 && castingData.IsCasting(_info.index))
            {
                // 检查是否已经施法结束
                bool bFinish = castingData.IsCastingEnd(_info.index, _info.continuedRound, _round);
                if (!bFinish)
                {
                    isCondition = true;
                }
                else
                {
                    isCondition = false;
                }
            }
            else
            {
                if (_playerData.hp >= value1 && _playerData.hp <= value2)
                {
                    CheckCastingData(_round, _info);
                }
            }
        }
    }

    /// <summary>
    /// _praList[0] selects the energy type for GetMagic and _praList[1] is the threshold; for
    /// example, [1, 5] passes when blue energy is below 5.
    /// </summary>
    public void MagicLess(List<int> _praList, PVEDef.PlayerData _playerData, int _round, DefPVEPlayModel.LDInfo _info)
    {
        if (_praList != null && _praList.Count >= 2)
        {
            int typeIndex = _praList[0];
            int value = _praList[1];
            int magicValue = GetMagic(typeIndex, _playerData);

            // 检查是否施法中
            if (_info.castingType == 2 && castingData.IsCasting(_info.index))
            {
                // 检查是否已经施法结束
                bool bFinish = castingData.IsCastingEnd(_info.index, _info.continuedRound, _round);
                if (!bFinish)
                {
                    isCondition = true;
                }
                else
                {
                    isCondition = false;
                }
            }
            else
            {
                if (magicValue < value)
                {
                    CheckCastingData(_round, _info);
                }
            }
        }
    }

    /// <summary>
    /// Same as MagicLess, with the test energy &gt; threshold.
    /// </summary>
    public void MagicMore(List<int> _praList, PVEDef.PlayerData _playerData, int _round, DefPVEPlayModel.LDInfo _info)
    {
        if (_praList != null && _praList.Count >= 2)
        {
            int typeIndex = _praList[0];
            int value = _praList[1];
            int magicValue = GetMagic(typeIndex, _playerData);

            // 检查是否施法中
            if (_info.castingType == 2 && castingData.IsCasting(_info.index))
            {
                // 检查是否已经施法结束
                bool bFinish = castingData.IsCastingEnd(_info.index, _info.continuedRound, _round);
                if (!bFinish)
                {
                    isCondition = true;
                }
                else
                {
                    isCondition = false;
                }
            }
            else
            {
                if (magicValue > value)
                {
                    CheckCastingData(_round, _info);
                }
            }
        }
    }

    /// <summary>
    /// Needs three parameters: the energy type, then an inclusive lower and upper bound.
    /// </summary>
    public void MagicRange(List<int> _praList, PVEDef.PlayerData _playerData, int _round, DefPVEPlayModel.LDInfo _info)
    {
        if (_praList != null && _praList.Count >= 3)
        {
            int typeIndex = _praList[0];
            int value1 = _praList[1];
            int value2 = _praList[2];
            int magicValue = GetMagic(typeIndex, _playerData);

            // 检查是否施法中
            if (_info.castingType == 2 && castingData.IsCasting(_info.index))
            {
                // 检查是否已经施法结束
                bool bFinish = castingData.IsCastingEnd(_info.index, _info.continuedRound, _round);
                if (!bFinish)
                {
                    isCondition = true;
                }
                else
                {
                    isCondition = false;
                }
            }
            else
            {
                if (magicValue >= value1 && magicValue <= value2)
                {
                    CheckCastingData(_round, _info);
                }
            }
        }
    }

    /// <summary>
    /// Maps types 0 to 3 and 9 to the player's energies.
    /// </summary>
    private int GetMagic(int _type, PVEDef.PlayerData _playerData)
    {
        if (_type == 0)
        {
            return _playerData.redEnergy;
        }
        else if (_type == 1)
        {
            return _playerData.blueEnergy;
        }
        else if (_type == 2)
        {
            return _playerData.yellowEnergy;
        }
        else if (_type == 3)
        {
            return _playerData.greenEnergy;
        }
        else if(_type == 9)
        {
            return _playerData.purpleEnergy;
        }

        // Any other type reads as 0, so a "less than" test with a positive threshold passes and a
        // "more than" test with a non-negative threshold fails.
        return 0;
    }

    /// <summary>
    /// Like MagicLess, but compares the count GetGemAllCountByType returns for gem type
    /// _praList[0].
    /// </summary>
    public void GemLess(List<int> _praList, PVEDef.PlayerData _playerData, int _round, DefPVEPlayModel.LDInfo _info)
    {
        if (_praList != null && _praList.Count >= 2)
        {
            int typeIndex = _praList[0];
            int value = _praList[1];
            int gemValue = Main.scene.fightPVE.gem.GetGemAllCountByType(typeIndex);

            // 检查是否施法中
            if (_info.castingType == 2 && castingData.IsCasting(_info.index))
            {
                // 检查是否已经施法结束
                bool bFinish = castingData.IsCastingEnd(_info.index, _info.continuedRound, _round);
                if (!bFinish)
                {
                    isCondition = true;
                }
                else
                {
                    isCondition = false;
                }
            }
            else
            {
                if (gemValue < value)
                {
                    CheckCastingData(_round, _info);
                }
            }
        }
    }

    /// <summary>
    /// Same as GemLess, with the test count &gt; threshold.
    /// </summary>
    public void GemMore(List<int> _praList, PVEDef.PlayerData _playerData, int _round, DefPVEPlayModel.LDInfo _info)
    {
        if (_praList != null && _praList.Count >= 2)
        {
            int typeIndex = _praList[0];
            int value = _praList[1];
            int gemValue = Main.scene.fightPVE.gem.GetGemAllCountByType(typeIndex);

            // 检查是否施法中
            if (_info.castingType == 2 && castingData.IsCasting(_info.index))
            {
                // 检查是否已经施法结束
                bool bFinish = castingData.IsCastingEnd(_info.index, _info.continuedRound, _round);
                if (!bFinish)
                {
                    isCondition = true;
                }
                else
                {
                    isCondition = false;
                }
            }
            else
            {
                if (gemValue > value)
                {
                    CheckCastingData(_round, _info);
                }
            }
        }
    }

    /// <summary>
    /// Needs three parameters: the gem type, then an inclusive lower and upper bound for its count.
    /// </summary>
    public void GemRange(List<int> _praList, PVEDef.PlayerData _playerData, int _round, DefPVEPlayModel.LDInfo _info)
    {
        if (_praList != null && _praList.Count >= 3)
        {
            int typeIndex = _praList[0];
            int value1 = _praList[1];
            int value2 = _praList[2];
            int gemValue = Main.scene.fightPVE.gem.GetGemAllCountByType(typeIndex);

            // 检查是否施法中
            if (_info.castingType == 2 && castingData.IsCasting(_info.index))
            {
                // 检查是否已经施法结束
                bool bFinish = castingData.IsCastingEnd(_info.index, _info.continuedRound, _round);
                if (!bFinish)
                {
                    isCondition = true;
                }
                else
                {
                    isCondition = false;
                }
            }
            else
            {
                if (gemValue >= value1 && gemValue <= value2)
                {
                    CheckCastingData(_round, _info);
                }
            }
        }
    }


    // 检查是否需要添加新的施法数据
    private void CheckCastingData(int _round, DefPVEPlayModel.LDInfo _info)
    {
        // 第一种很简单，符合条件必定施法
        if (_info.castingType == 1)
        {
            // castingType 1 fires every round the test passes, and no record is kept.
            isCondition = true;
        }
        // 第二种模式触发后施法含有回合
        else if(_info.castingType == 2)
        {
            // 必须不存在目前的触发
            if(!castingData.IsCasting(_info.index))
            {
                // castingType 2 fires once, when the test first passes, and records the start
                // round; later rounds are decided by the duration check in the condition methods.
                // Any other castingType never counts as met.
                isAddNewData = true;            

                isCondition = true;
            }
        }
    }
}

/// <summary>
/// The LD play model: its config entries decide per round which spells are due, and PVEPlayModel
/// calls IsTirgger and then Casting.
/// </summary>
public class PVEPlayModelLD : PVEPlayModelBase
{
    private LDCondition condition;
    /// <summary>
    /// Receives each due info entry and performs the cast.
    /// </summary>
    private LDCasting casting;

    /// <summary>
    /// Loaded in InitModel from config by modelID; IsTirgger and Casting read it, so InitModel must
    /// run first.
    /// </summary>
    private DefPVEPlayModel.LDData modelData;

    /// <summary>
    /// Filled by IsTirgger and emptied by Casting.
    /// </summary>
    private List<int> castingInfoIndexList = new List<int>();   // 可以施法的INDEX列表

    public PVEPlayModelLD()
    {
        condition = new LDCondition();
        casting = new LDCasting();
    }

    public override void Destroy()
    {
        base.Destroy();
    }

    public override void InitModel(int _modelID, int _modelType)
    {
        base.InitModel(_modelID, _modelType);

        modelData = Main.config.playModel.GetLDData(modelID);
    }

    private void InitCastingData()
    {
    }

    public override void Start()
    {
    }

    /// <summary>
    /// Clear is the base no-op here; the condition records and the pending indexes are what get
    /// reset.
    /// </summary>
    public override void Reset()
    {
        Clear();
        condition.Clear();
        castingInfoIndexList.Clear();
    }

    public override bool IsTirgger()
    {
        // The side whose turn it is picks which infos apply and whose hp and energy the conditions
        // read.
        PVEDef.Controller controller = Main.scene.fightPVE.player.GetCurrentPlayer();
        PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(controller);

        // The round number drives all three schedule types and is the start round stored for
        // duration spells.
        int round = Main.scene.fightPVE.controller.GetRound();

        // Rebuilt from scratch on each check, so indexes not cast before the next check are
        // dropped.
        castingInfoIndexList.Clear();

        // 条件检查
        for (int i = 0; i < modelData.infoList.Count; i++)
        {
            // 首先检查是不是目标方的数据
            bool bNext = false;
            // Target 1 applies on the player's turns and target 2 on the NPC's; an info with any
            // other target is never due.
            if (modelData.infoList[i].target == 1 && controller == PVEDef.Controller.PLAYER)
            {
                bNext = true;
            }
            else if (modelData.infoList[i].target == 2 && controller == PVEDef.Controller.NPC)
            {
                bNext = true;
            }
            
            if (bNext)
            {
                // 单次出发
                if (modelData.infoList[i].type == 1)
                {
                    // 满足起始回合数以及持续回合数
                    if (round >= modelData.infoList[i].startRound)
                    {
                        // Type 1 window: startRound 3 with continuedRound 2 is due on rounds 3 and
                        // 4 only.
                        if (round <= modelData.infoList[i].startRound + modelData.infoList[i].continuedRound - 1)
                        {
                            castingInfoIndexList.Add(modelData.infoList[i].index);
                        }
                    }
                }
                // 重复触发
                else if (modelData.infoList[i].type == 2)
                {              
                    // 满足起始回合
                    int tempStarRound = modelData.infoList[i].startRound;
                    if (round >= tempStarRound)
                    {
                        int continuedRound = modelData.infoList[i].continuedRound;
                        int intervalRound = modelData.infoList[i].intervalRound;

                        // Type 2 repeats from startRound: continuedRound active rounds, then
                        // intervalRound idle rounds. The walk advances tempStarRound one round at
                        // a time until it reaches the current round. Example: start 2, continued
                        // 2, interval 3 is due on rounds 2, 3, 7, 8, 12 and so on.
                        while (true)
                        {
                            bool bFind = false;
                            // 施法回合
                            for (int j = 0; j < continuedRound; j++)
                            {
                                if (tempStarRound == round)
                                {
                                    bFind = true;
                                    castingInfoIndexList.Add(modelData.infoList[i].index);
                                    break;
                                }

                                tempStarRound++;
                            }

                            if (bFind)
                            {
                                break;
                            }

                            // 间隔回合数
                            for (int j = 0; j < intervalRound; j++)
                            {
                                // Reaching the round inside the idle stretch ends the walk without
                                // adding; in the example above, round 5 ends here.
                                if (tempStarRound == round)
                                {
                                    bFind = true;                                  
                                    break;
                                }

                                tempStarRound++;
                            }

                            if (bFind)
                            {
                                break;
                            }
                        }
                    }
                }
                // 特殊条件触发
                else if (modelData.infoList[i].type == 3)
                {
                    // 进行特殊判定
                    condition.Casting(modelData.infoList[i], playerData, round);

                    // 如果达成条件
                    if (condition.IsCondition())
                    {
                        // Type 3 uses one shared LDCondition, so its start records persist across
                        // checks until Reset.
                        castingInfoIndexList.Add(modelData.infoList[i].index);
                    }
                }
            }
        }

        // True if at least one info is due.
        if(castingInfoIndexList.Count > 0)
        {
            return true;
        }

        return false;
    }

    public override void Casting()
    {
        if(castingInfoIndexList != null && castingInfoIndexList.Count > 0)
        {
            // 方阵施法
            for (int i = 0; i < castingInfoIndexList.Count; i++)
            {
                // Every info whose index matches is cast, so if two infos share an index, each
                // collected entry casts both.
                for (int j = 0; j < modelData.infoList.Count; j++)
                {
                    if (modelData.infoList[j].index == castingInfoIndexList[i])
                    {
                        casting.Casting(modelData.infoList[j]);
                    }
                }
            }

            // Clearing means a second Casting call without a new IsTirgger does nothing.
            castingInfoIndexList.Clear();
        }
    }
}
