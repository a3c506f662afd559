/*
 * Owns the player skill buttons. InitUi binds each player skill to the button with the same index,
 * as the NPC bar does. The other methods pass their call on to every button or, for Cd, to one
 * button.
 */
using UnityEngine;

public class PVEUiSkillBar : MonoBehaviour
{
    
    public PVEUiSkillBarBtn[] btnArray;

    void Awake()
    {
        
    }

    void Start()
    {

    }
    
    public void InitUi()
    {
        PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.PLAYER);
        
        for (int i = 0; i < playerData.skillDataList.Count; i++)
        {
            for (int j = 0; j < btnArray.Length; j++)
            {
                if (btnArray[j].index == playerData.skillDataList[i].index)
                {
                    if (playerData.skillDataList[i].ID > 0)
                    {
                        btnArray[j].gameObject.SetActive(true);
                        DefSkill.SkillData data = Main.config.skill.GetSkillData(playerData.skillDataList[i].ID, playerData.skillDataList[i].level);
                        btnArray[j].SetInfo(data);
                        break;
                    }
                }
            }
        }
    }
    
    public void UpdateUi()
    {
        for (int i = 0; i < btnArray.Length; i++)
        {
            btnArray[i].UpdateUi();
        }
    }
    
    /// <summary>
    /// Starts the cooldown only on the first button bound to this skill ID.
    /// </summary>
    public void Cd(int _skillID)
    {
        for (int i = 0; i < btnArray.Length; i++)
        {
            if (btnArray[i].GetSkillData().skillID == _skillID)
            {
                btnArray[i].StartCd();
                break;
            }
        }
    }
    
    /// <summary>
    /// Ticks each button's local cooldown down by one; ClearCd zeroes them all.
    /// </summary>
    public void UpdateCd()
    {
        for (int i = 0; i < btnArray.Length; i++)
        {
            btnArray[i].UpdateCd();
        }
    }
    
    public void ClearCd()
    {
        for (int i = 0; i < btnArray.Length; i++)
        {
            btnArray[i].ClearCd();
        }
    }
}
