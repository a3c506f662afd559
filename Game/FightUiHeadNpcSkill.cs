/*
 * Shows one of the opponent's skill slots in the fight header. index selects an entry of the NPC's
 * skillDataList. UpdateUi looks up that skill's config, then sets the icon, the cooldown mask and
 * the rank marks, or hides the slot's parent when the config's skillID is 0. SetRankInfo clones
 * SkillLevel marks as needed into SkillLevelList, lays out one per rank level and hides the rest.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightUiHeadNpcSkill : MonoBehaviour
{
    public int index;
    public UISprite ico;
    public UITexture icospr;
    public UISprite mask;
    public GameObject SkillLevel;  //技能等级的预制

    public List<GameObject> SkillLevelList = new List<GameObject>();

    void Awake()
    {
        // The mask starts empty and the sprite icon blank until the first UpdateUi.
        if (mask != null)
        {
            mask.fillAmount = 0;
        }
        if (ico != null)
        {
            ico.spriteName = string.Empty;
        }
    }

    void Start()
    {
        
    }

    public void UpdateUi()
    {
        DefFight.FightPlayerData otherPlayerData = Main.scene.fight.data.GetPlayerData(DefFight.Controller.NPC);
        // With a null list, or an index past its end, the slot is left as it is.
        if (otherPlayerData.skillDataList != null && index < otherPlayerData.skillDataList.Count)//岛袋人家技能数量
        {
            DefSkill.SkillData skillData = Main.config.skill.GetSkillData(otherPlayerData.skillDataList[index].skillID);
            if (skillData.skillID == 0)//如果技能ID =0 说明没学
            {
                // The slot is hidden through whichever icon is configured.
                if (icospr != null)
                {
                    icospr.transform.parent.gameObject.SetActive(false);
                }
                else if (ico != null)
                {
                    ico.transform.parent.gameObject.SetActive(false);
                }
                return;
            }
            if (ico != null)
            {
                ico.spriteName = skillData.icoID;
            }
            if (icospr != null)
            {
                icospr.mainTexture = Main.netResource.GetImageFromAB(skillData.icoID);
            }

            if (mask != null)
            {
                // The mask shows the remaining cooldown over the configured one, so 2 of 4 gives
                // 0.5; a configured cd of 0 gives an empty mask instead of dividing by zero.
                if (skillData.cd == 0)
                {
                    mask.fillAmount = 0f;
                }
                else
                {
                    mask.fillAmount = (float)otherPlayerData.skillDataList[index].cd / (float)skillData.cd;
                }
            }           

            SetRankInfo(otherPlayerData.skillDataList[index].level);
        }
    }

    public void SetRankInfo(int skillRank)
    {
        //等级图标
        if (SkillLevel != null)
        {
            // The template stays inactive; clones are added until the list holds skillRank
            // entries, and the list never shrinks.
            SkillLevel.SetActive(false);
            while (SkillLevelList.Count < skillRank)
            {
                GameObject spr = NGUITools.AddChild(gameObject, SkillLevel);
                spr.SetActive(true);//实例化等级图标
                SkillLevelList.Add(spr);
            }

            float NPC_SkillLevelDiff = (float)15;
            float startPos = (float)0;
            // Both branches compute -15 × (rank − 1) / 2, which centres the row on x = 0: rank 3
            // gives -15, 0 and 15, and rank 2 gives -7.5 and 7.5.
            if (skillRank % 2 == 0)
            {
                startPos = startPos - (NPC_SkillLevelDiff / 2.0f) * (skillRank - 1);
            }
            else
            {
                startPos = startPos - NPC_SkillLevelDiff * (skillRank - 1) / 2.0f;
            }

            int skillLevelDepth = SkillLevel.GetComponent<UISprite>().depth;
            //等级图标
            for (int i = 0; i < skillRank; i++)
            {
                SkillLevelList[i].transform.localPosition = new Vector3(startPos + i * NPC_SkillLevelDiff, -76, 0);
                // Depths descend so the first mark is on top: with template depth d and rank 3,
                // the depths are d+2, d+1 and d.
                SkillLevelList[i].GetComponent<UISprite>().depth = skillLevelDepth + skillRank - i - 1;
                SkillLevelList[i].gameObject.SetActive(true);
            }
            //该技能的技能数量
            for (int i = skillRank; i < SkillLevelList.Count; i++)
            {
                // Clones left over from a higher earlier rank are hidden.
                SkillLevelList[i].SetActive(false);
            }
        }
    }
}
