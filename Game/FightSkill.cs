/*
 * Manages the selected skill through its life. ReadyCasting stores a skill ID, where non-zero
 * means ready, unless the current controller is silenced, and it either casts skills flagged as
 * immediate or opens the target selection tip. TipSkill and Casting then take the gem the player
 * points at: TipSkill passes it to the ready helper for preview, while Casting closes the tips and
 * either sends the skill through Main.cmd.fight.UseSkill with parameters built by the PVP helper,
 * or applies it locally through the casting helper. The class also keeps per-side lists of cast
 * skill IDs and a selected gem position that can be set from "col,row" text.
 */
using System.Collections.Generic;
using UnityEngine;


public class FightSkill
{
    FightSkillPVP skillPVP;
    FightSkillCasting casting;
    FIghtSkillReady ready;
    
    /// <summary>
    /// 0 means no skill is ready; ReadyCasting sets it and ClearSkill resets it.
    /// </summary>
    int skillID;
    //选中的宝石坐标
    Vector2 selectGemPos;

    List<int> myCastingSkillIDList = new List<int>();
    List<int> npcCastingSkillIDList = new List<int>();

    /// <summary>
    /// EndTipSkill calls DeleteSkillTipAni on each entry and then empties the list.
    /// </summary>
    List<FightGemObj> skillGemList = new List<FightGemObj>();

    public FightSkill()
    {
        Init();
    }

    void Init()
    {
        // The position stays at (-1,-1) until one of the SetSelectGemPos overloads sets it.
        selectGemPos = new Vector2(-1, -1);
        skillPVP = new FightSkillPVP();
        casting = new FightSkillCasting();
        ready = new FIghtSkillReady();
    }

    public void Destroy()
    {
        skillPVP.Destroy();
        skillPVP = null;
        casting.Destroy();
        casting = null;
        ready.Destroy();
        ready = null;

        // Tip animations are cleared after the helpers have been released.
        EndTipSkill();
    }

    public void Run(float _time)
    {
        
    }

    /// <summary>
    /// 技能是否是准备状态
    /// </summary>
    public bool IsReadySkill()
    {
        if (skillID != 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 准备状态
    /// </summary>
    public void ReadyCasting(int _skillID, int _level)
    {
        // A silenced controller returns here before skillID is assigned, so any earlier skillID is
        // kept.
        int silenceCount = Main.scene.fight.data.GetSilenceBuffCount(Main.scene.fight.controller.GetController());
        if (silenceCount > 0)
        {
            Debug.Log("沉默中");
            return;
        }

        skillID = _skillID;

        // In PVP, when the PVP controller is not PLAYER, skillID is reset right after being set,
        // so IsReadySkill is false and an immediate skill does nothing on this call.
        if (Main.scene.fight.IsPVP() && Main.scene.fight.pvpController.GetController() != DefFight.Controller.PLAYER)
        {
            ClearSkill();
        }

        if (Main.config != null)
        {
            DefSkill.SkillData skillData = Main.config.skill.GetSkillData(skillID, _level);
            // A skillID of 0 from the config means no data was found; isImmediate 1 casts without
            // a gem, otherwise the selection tip opens and Casting waits for a gem.
            if (skillData.skillID != 0 && skillData.isImmediate == 1)
            {
                CastingImmediate(skillData);
            }
            else if (skillData.skillID != 0)
            {
                Main.scene.fight.ui.head.skillSelectTip.Open();
            }
        }
    }

    public void TipSkill(FightGemObj _gem)
    {
        // Old tips are cleared first, so they disappear even when the checks below fail.
        EndTipSkill();

        if (_gem != null && IsReadySkill() && Main.scene.fight != null && Main.scene.fight.controller.IsCanCastingSkill())
        {
            skillGemList.Clear();

            DefSkill.SkillData skillData = Main.config.skill.GetSkillData(skillID);
            if (skillData.skillID != 0)
            {
                ready.Ready(skillData, _gem);
            }
        }
    }

    public void EndTipSkill()
    {
        if (skillGemList != null)
        {
            for (int i = 0; i < skillGemList.Count; i++)
            {
                skillGemList[i].DeleteSkillTipAni();
            }
            skillGemList.Clear();
        }
    }

    public void Casting(FightGemObj _gem)
    {
        // Tips are closed before the checks, so they are removed even when the skill cannot be
        // cast.
        Main.scene.fight.ui.head.skillSelectTip.Close();
        Main.scene.fight.gem.EndSwapGemTip();
        EndTipSkill();

        if (_gem != null && IsReadySkill() && Main.scene.fight != null && Main.scene.fight.controller.IsCanCastingSkill())
        {
            DefSkill.SkillData skillData = Main.config.skill.GetSkillData(skillID);
            if (skillData.skillID != 0)
            {
                if (Main.scene.fight.IsPVP())
                {
                    // In PVP the target gem is encoded by the PVP helper into a parameter string
                    // and sent with the skill ID instead of being applied locally.
                    string skillParams = skillPVP.GetSkillParams(skillData.skillID, _gem);
                    Main.cmd.fight.UseSkill(skillData.skillID, skillParams);
                }
                else
                {
                    casting.Casting(skillData, _gem);
                }

            }
            
        }
    }

    void CastingImmediate(DefSkill.SkillData _skillData)
    {
        Main.scene.fight.ui.head.skillSelectTip.Close();
        Main.scene.fight.gem.EndSwapGemTip();
        EndTipSkill();

        if (IsReadySkill() && Main.scene.fight != null && Main.scene.fight.controller.IsCanCastingSkill())
        {
            if (Main.scene.fight.IsPVP())
            {
                // Immediate skills have no target gem, so an empty parameter string is sent.
                Main.cmd.fight.UseSkill(_skillData.skillID, string.Empty);
            }
            else
            {
                casting.Casting(_skillData, null);
            }
        }
    }

    public bool IsChangeController()
    {
        return casting.IsChangeController();
    }

    public void ClearSkill()
    {
        skillID = 0;
    }

    //存储已经释放的技能
    public void ClearCastingSkill()
    {
        myCastingSkillIDList.Clear();
        npcCastingSkillIDList.Clear();
    }

    public void SaveCastingSkill(DefFight.Controller _player,int _skillID)
    {
        if (_player == DefFight.Controller.NPC && npcCastingSkillIDList != null)
        {
            npcCastingSkillIDList.Add(_skillID);
        }
        else if (_player == DefFight.Controller.PLAYER && myCastingSkillIDList != null)
        {
            myCastingSkillIDList.Add(_skillID);
        }
    }

    /// <summary>
    /// For NPC and PLAYER the stored list itself is returned; any other controller gets a new empty
    /// list each call, so adding to it changes nothing stored.
    /// </summary>
    public List<int> GetCastingSkill(DefFight.Controller _player)
    {
        if (_player == DefFight.Controller.NPC)
        {
            return npcCastingSkillIDList;
        }
        else if (_player == DefFight.Controller.PLAYER)
        {
            return myCastingSkillIDList;
        }
        else
        {
            return new List<int>();
        }
    }

    //select Gem pos
    public Vector2 GetSelectGemPos()
    {
        return selectGemPos;
    }

    //普通技能参数
    //new PVP/////////////////////////////////////
    public void SetSelectGemPos(string skillParams)
    {
        if (!string.IsNullOrEmpty(skillParams))
        {
            // Expects "col,row": the first two integers become x and y, and a null or empty string
            // leaves the position unchanged.
            List<int> pra = Main.monoTool.CutStringToInt(skillParams, ',');
            selectGemPos.x = pra[0];
            selectGemPos.y = pra[1];
        }
    }

    public void SetSelectGemPos(int _col,int _row)
    {
        selectGemPos.x = _col;
        selectGemPos.y = _row;
    }
}
