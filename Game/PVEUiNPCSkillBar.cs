/*
 * Fills and refreshes the NPC skill buttons: InitUi binds each NPC skill to the button with the
 * matching index, and UpdateUi asks every button to refresh its cooldown display.
 */
using UnityEngine;

public class PVEUiNPCSkillBar : MonoBehaviour
{

    public PVEUiNPCSkillBarBtn[] btnArray;

    void Awake()
    {

    }

    void Start()
    {

    }

    public void InitUi()
    {
        PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.NPC);

        // Skills with ID 0 or less bind nothing. The first matching button is activated and loaded
        // with the config for that skill's ID and level.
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

}
