/*
 * Tracks which skill is being cast in a PVE gem fight and hands each cast to a PVESkillCasting
 * instance. Player casts go through ReadyCasting: immediate skills cast at once, while others open
 * a selection tip and wait for SelectGem to supply the board gem. NpcReadyCasting does both steps
 * in one call with a given column and row, and PlayModelReadyCasting casts only immediate skills.
 * Separate per-side lists count how often each skill ID was cast, and Clear resets the pending
 * skill and both counts.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVESkill
{
    public PVESkillCasting skillCasting; // 技能施法
    //============================================================================
    //                                  PRIVATE
    //============================================================================
    private int skillID; // 当前选择的技能ID
    private int skillLevel = 1; // 技能等级
    private bool isReset; //是否重置了 不需要计算无玩法
    /// <summary>
    /// Column in x and row in y of the chosen gem; (-1, -1) means no gem is selected, and each
    /// ready call resets it to that.
    /// </summary>
    private Vector2 selectGemPos; // 选中的宝石坐标
    /// <summary>
    /// One entry per skill ID with its cast count, kept apart for player and monster so each side's
    /// totals can be read back through GetSkillCastingInfo.
    /// </summary>
    private List<PVEDef.SkillCastingInfo> playerCastingInfoList = new List<PVEDef.SkillCastingInfo>(); // 玩家施法技能次数信息
    private List<PVEDef.SkillCastingInfo> npcCastingInfoList = new List<PVEDef.SkillCastingInfo>(); // 怪物施法技能次数信息
    public PVESkill()
    {
        Init();

    }

    private void Init()
    {
        selectGemPos = new Vector2(-1f, -1f);
       
        skillCasting = new PVESkillCasting();
    }
    /// <summary>
    /// Must be the last call, because it nulls skillCasting and any later cast through Immediate
    /// would dereference null.
    /// </summary>
    public void Destroy()
    {
  
        skillCasting.Destroy();
        skillCasting = null;
    }

  
    public void Run(float _time) //time单位是秒
    {
  

    }
  
    // 施法
    private void Immediate(DefSkill.SkillData _skillData, bool _isNormalCasting, PVEGemItem _gem)
    {
        isReset = false;


        // _gem is null for skills that need no target, and _isNormalCasting is false only when
        // called from PlayModelReadyCasting.
        skillCasting.Casting(_skillData, _isNormalCasting, _gem);
 
    }
    /// <summary>
    /// 准备施放技能(即将施放技能)
    /// </summary>
    /// <param name="_skillID">技能ID</param>
    public void ReadyCasting(int _skillID, int _level)
    {
        // 是否被沉默
        if (Main.scene.fightPVE.buff.IsStateSilence(Main.scene.fightPVE.player.GetCurrentPlayer()))
        {
            Debug.Log("沉默中，无法使用技能......");
            return;
        }

        // 清选中宝石坐标
        selectGemPos.x = -1f;
        selectGemPos.y = -1f;

        DefSkill.SkillData skillData;

        skillID = _skillID;
        skillLevel = _level;

        // A returned skillID of 0 means no data for this ID and level; then neither branch runs,
        // but skillID stays set, so IsCasting reports true until Clear.
        skillData = Main.config.skill.GetSkillData(skillID, _level);

        if (skillData.skillID != 0 && skillData.isImmediate == 1)
        {
            Immediate(skillData, true, null);

        }
        else if (skillData.skillID != 0) // 需要附加参数，选择棋盘某个位置的宝石
        {

            // The cast is deferred, and skillID and skillLevel stay stored so SelectGem can look
            // up the same data once the player picks a gem.
            Main.scene.fightPVE.res.head.skillSelectTip.Open();

        }

    }

    public void SelectGem(PVEGemItem _gem)
    {
        // Acts only in the SKILL state with a pending skill; otherwise, including a null gem, the
        // tip stays open and nothing is cast.
        if (_gem != null &&
            Main.scene.fightPVE.controller.GetState() == PVEDef.State.SKILL && skillID != 0)
        {

            selectGemPos.x = _gem.col;
            selectGemPos.y = _gem.row;

			Main.scene.fightPVE.res.head.skillSelectTip.Close();

			Main.scene.fightPVE.create.AddGemSelectEffect(_gem.col, _gem.row,PVEDef.Controller.PLAYER);

            // Re-reads the data with the level saved by ReadyCasting, since only the ID and level
            // were kept between the two calls.
            DefSkill.SkillData skillData = Main.config.skill.GetSkillData(skillID, skillLevel);

            Immediate(skillData, true, _gem);
        }

    }

    public void NpcReadyCasting(int _skillID,int _level, int _col, int _row)
    {

        // 是否被沉默
        if (Main.scene.fightPVE.buff.IsStateSilence(Main.scene.fightPVE.player.GetCurrentPlayer()))
        {
            Debug.Log("沉默中，无法使用技能......");
            return;
        }

   
        // 清选中宝石坐标
        selectGemPos.x = -1f;
        selectGemPos.y = -1f;

        DefSkill.SkillData skillData;

        // skillLevel is not updated here, so a later SelectGem would use the level from the last
        // ReadyCasting.
        skillID = _skillID;

        skillData = Main.config.skill.GetSkillData(skillID, _level);

        if (skillData.skillID != 0 && skillData.isImmediate == 1)
        {
            Immediate(skillData, true, null);

        }
        else // 需要附加参数，选择棋盘某个位置的宝石
        {
            // No tip is shown on this path: the target comes straight from _col and _row, and the
            // cast still needs a gem there, the SKILL state and a nonzero requested ID.
            PVEGemItem gem = Main.scene.fightPVE.gem.GetGem(_col, _row);
       

            if (gem != null &&
                Main.scene.fightPVE.controller.GetState() == PVEDef.State.SKILL && skillID != 0)
            {

                selectGemPos.x = gem.col;
                selectGemPos.y = gem.row;

 

          
                Immediate(skillData, true, gem);
            
            }
        }
    }

    public void PlayModelReadyCasting(int _skillID, int _level)
    {
        // There is no silence check and skillID is left unchanged; the name is added to the tip
        // even when the skill is not immediate and is therefore not cast.
        DefSkill.SkillData skillData = Main.config.skill.GetSkillData(_skillID, _level);

        

        Main.scene.fightPVE.res.playModelCastingTip.Add(skillData.name);

        if (skillData.skillID != 0 && skillData.isImmediate == 1)
        {
            Immediate(skillData, false, null);

        }

    }

    //======================================================================================
    //                   施法技能次数信息处理
    //======================================================================================

    // 添加技能施法次数
    public void AddCastingSkillInfo(PVEDef.Controller _player, int _skillID)
    {

        if (_player == PVEDef.Controller.NPC)
        {
            for (int i = 0; i < npcCastingInfoList.Count; i++)
            {
                if (npcCastingInfoList[i].ID == _skillID)
                {
                    // The entry is copied out, incremented and written back, so the count changes
                    // in the list even if the element is a value type; with {ID 5, count 2}
                    // stored, casting 5 again gives count 3.
                    PVEDef.SkillCastingInfo info = npcCastingInfoList[i];
                    info.count++;
                    npcCastingInfoList[i] = info;

                    return;
                }

            }

        }
        else if (_player == PVEDef.Controller.PLAYER)
        {
            for (int i = 0; i < playerCastingInfoList.Count; i++)
            {
                if (playerCastingInfoList[i].ID == _skillID)
                {
                    PVEDef.SkillCastingInfo info = playerCastingInfoList[i];
                    info.count++;
                    playerCastingInfoList[i] = info;
                    return;
                }

            }
        }

        // Reached when no entry matched: a first cast of ID 7 appends {ID 7, count 1}, and for a
        // controller that is neither NPC nor PLAYER nothing is stored.
        AddNewSkillCastingInfo(_player, _skillID);

    }



    // 获取技能施法信息
    public List<PVEDef.SkillCastingInfo> GetSkillCastingInfo(PVEDef.Controller _player)
    {
        if (_player == PVEDef.Controller.NPC)
        {
            // Returns the live list, so changes made by the caller alter these counts; any other
            // controller value gets null.
            return npcCastingInfoList;
        }
        else if (_player == PVEDef.Controller.PLAYER)
        {
            return playerCastingInfoList;
        }


        return null;
    }

    // 新增技能施法次数信息
    private void AddNewSkillCastingInfo(PVEDef.Controller _player, int _skillID)
    {
        PVEDef.SkillCastingInfo info ;
        info = new PVEDef.SkillCastingInfo();
        info.player = _player;
        info.count = 1;
        info.ID = _skillID;

        if (_player == PVEDef.Controller.NPC)
        {
            npcCastingInfoList.Add(info);
        }
        else if (_player == PVEDef.Controller.PLAYER)
        {
            playerCastingInfoList.Add(info);
        }

    }

    /// <summary>
    /// 当前能否施法技能
    /// </summary>
    /// <returns></returns>
    public bool IsCanCasting()
    {
        if (Main.scene.fightPVE.controller.GetState() != PVEDef.State.RUNNING)
        {
            return false;
        }


        // 是否被沉默
        if (Main.scene.fightPVE.buff.IsStateSilence(Main.scene.fightPVE.player.GetCurrentPlayer()))
        {
            Debug.Log("沉默中......");
            return false;
        }

        return true;
    }

    /// <summary>
    /// 是否正在施法中(是否选择了技能(或者正在释放技能动画中))
    /// </summary>
    /// <returns></returns>
    public bool IsCasting()
    {
        // Within this class skillID is reset only by Clear, so this stays true after a cast
        // finishes until Clear is called.
        if (skillID != 0)
        {
            return true;
        }

        return false;
    }

    public int GetSkillID()
    {
        return skillID;
    }
    /// <summary>
    /// 清除
    /// </summary>
    public void Clear()
    {
        // selectGemPos and skillLevel are kept; the next ready call resets the position.
        skillID = 0;
        playerCastingInfoList.Clear();
        npcCastingInfoList.Clear();
    }
    //*~~*~~*~~*~~*~~ Property ~*~~*~~*~~*~~*

    /// <summary>
    /// 获得选中宝石的位置
    /// </summary>
    /// <returns></returns>
    public Vector2 GetSelectGemPos()
    {
        return selectGemPos;
    }








}
