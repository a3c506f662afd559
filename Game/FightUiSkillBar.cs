/*
 * Fills up to four skill buttons from one fight side's data and keeps their cooldown numbers in
 * step with the fight. UpdateInfo finds each button's skill by the button's own index, and calls
 * SetInfo only when the skill id or level has changed. It then hides buttons that have no skill
 * and refreshes their energy-based greying. The cooldown methods either start one skill's cooldown
 * by id, tick every button down by one, copy turns from a CD array, or zero them all. Each method
 * fetches the buttons through _getBtnList, so the first call of any of them builds the list.
 */
using UnityEngine;
using System.Collections.Generic;
using VALBEZA;

/// <summary>
/// Skill buttons of one side in the PvP fight, the children SkillBtn0 to SkillBtn3; button i
/// shows the side's i-th skill.
/// </summary>
public class FightUiSkillBar : MonoBehaviour
{
    private const int SKILL_COUNT = 4;

    /// <summary>
    /// Stays null until the first _getBtnList call. List position and button index can differ: if
    /// SkillBtn1 is missing, the list holds buttons 0, 2 and 3 at positions 0, 1 and 2.
    /// </summary>
    private List<FightUiSkillBarBtn> btnList;

    /// <summary>
    /// Buttons are looked up by child name on first use; a missing child is skipped.
    /// </summary>
    List<FightUiSkillBarBtn> _getBtnList()
    {
        if (btnList == null)
        {
            btnList = new List<FightUiSkillBarBtn>();
            for (int i = 0; i < SKILL_COUNT; i++)
            {
                Transform btn = transform.FindChild("SkillBtn" + i);
                if (btn != null)
                {
                    FightUiSkillBarBtn skillBtn = btn.GetComponent<FightUiSkillBarBtn>();
                    if (skillBtn != null)
                    {
                        // The stored index follows the child's name, not its list position, so
                        // _getSkillData and the skill tip read the right skill slot.
                        skillBtn.index = i;
                        btnList.Add(skillBtn);
                    }
                }
            }
        }
        return btnList;
    }

    public void UpdateInfo(DefFight.Controller _player, DefFight.FightPlayerData _data)
    {
        List<FightUiSkillBarBtn> btns = _getBtnList();
        for (int i = 0; i < btns.Count; i++)
        {
            DefSkill.SkillData skillData = _getSkillData(_data, btns[i].index);
            // The button is reset only on a real change, because SetInfo also sets the cooldown to
            // 0 and would wipe a running cooldown on every update.
            if (skillData.skillID != btns[i].GetSkillData().skillID || skillData.level != btns[i].GetSkillData().level)
            {
                btns[i].SetInfo(skillData, _player);
            }
            // A default SkillData has id 0, so empty slots are hidden, and UpdateUi returns early
            // for them.
            btns[i].gameObject.SetActive(skillData.skillID != 0);
            btns[i].UpdateUi(_data);
        }
    }

    /// <summary>
    /// The NPC side carries skillDataList; the player's side only skill ids, whose levels come from
    /// skillLevelList or the owned skills.
    /// </summary>
    DefSkill.SkillData _getSkillData(DefFight.FightPlayerData _data, int _index)
    {
        int skillId = 0;
        int level = 0;
        // A non-null skillDataList is used even when _index is past its end, and skillIDList is
        // then not read, so the slot comes out empty.
        if (_data.skillDataList != null)
        {
            if (_index < _data.skillDataList.Count)
            {
                skillId = _data.skillDataList[_index].skillID;
                level = _data.skillDataList[_index].level;
            }
        }
        else if (_data.skillIDList != null && _index < _data.skillIDList.Count)
        {
            skillId = _data.skillIDList[_index];
            if (_data.skillLevelList != null && _index < _data.skillLevelList.Count)
            {
                level = _data.skillLevelList[_index];
            }
            else
            {
                // A skill with no level entry takes the level of the player's owned copy of it.
                level = Main.data.skillData.GetSkillData(skillId).level;
            }
        }
        if (skillId == 0)
        {
            return default(DefSkill.SkillData);
        }
        // The level is raised to at least 1, so a skill read with level 0 gets its level 1 config
        // row.
        return Main.config.skill.GetSkillData(skillId, Mathf.Max(level, 1));
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void StartCd(int _skillID)
    {
        List<FightUiSkillBarBtn> btns = _getBtnList();
        for (int i = 0; i < btns.Count; i++)
        {
            if (btns[i].GetSkillData().skillID == _skillID)
            {
                btns[i].StartCd();
                // Only the first button carrying that skill id starts its cooldown.
                break;
            }
        }
    }

    public void UpdateCd()
    {
        List<FightUiSkillBarBtn> btns = _getBtnList();
        for (int i = 0; i < btns.Count; i++)
        {
            btns[i].UpdateCd();
        }
    }

    /// <summary>
    /// A skill missing from the list has no cooldown left.
    /// </summary>
    public void UpdateCd(CD[] _cdArray)
    {
        List<FightUiSkillBarBtn> btns = _getBtnList();
        for (int i = 0; i < btns.Count; i++)
        {
            int turn = 0;
            if (_cdArray != null)
            {
                for (int j = 0; j < _cdArray.Length; j++)
                {
                    if (_cdArray[j].skillId == btns[i].GetSkillData().skillID)
                    {
                        turn = _cdArray[j].turn;
                        break;
                    }
                }
            }
            btns[i].SetCd(turn);
        }
    }

    public void ClearCd()
    {
        List<FightUiSkillBarBtn> btns = _getBtnList();
        for (int i = 0; i < btns.Count; i++)
        {
            btns[i].SetCd(0);
        }
    }

    public void HideEffect()
    {
        List<FightUiSkillBarBtn> btns = _getBtnList();
        for (int i = 0; i < btns.Count; i++)
        {
            btns[i].HideEffect();
        }
    }
}
