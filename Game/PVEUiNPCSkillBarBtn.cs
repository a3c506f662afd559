/*
 * Shows one NPC skill: its icon, a row of rank markers and a cooldown mask. SetInfo stores the
 * skill and builds the markers. UpdateUi reads the cooldown from the NPC's data on every call
 * instead of counting it locally.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PVEUiNPCSkillBarBtn : MonoBehaviour
{
    
    public GameObject mask;
    public UILabel cdLabel;
    public UITexture icospr;
    public int index;
    private DefSkill.SkillData skillData;
    private int currentCd;
    public GameObject SkillLevel;
    public List<GameObject> SkillLevelList = new List<GameObject>();
    void Awake()
    {
        mask.gameObject.SetActive(false);
        cdLabel.text = string.Empty;
    }

    void Start()
    {

    }
    
    public void SetInfo(DefSkill.SkillData _data)
    {
        skillData = _data;
        icospr.mainTexture = Main.netResource.GetImageFromAB(_data.icoID);
        SetRankInfo(skillData.level);
    }
    
    /// <summary>
    /// Rank markers are clones of the hidden SkillLevel template, pooled in SkillLevelList; the
    /// pool only grows. The first skillRank markers are laid out 15 apart around x 0 at y -76, and
    /// the rest are hidden. Both branches give -15*(rank-1)/2, so rank 3 gives -15, 0, 15 and rank
    /// 4 gives -22.5, -7.5, 7.5, 22.5. Depth counts down from parentDepth+rank-1, so the leftmost
    /// marker draws on top.
    /// </summary>
    public void SetRankInfo(int skillRank)
    {
        if (SkillLevel != null) {
            SkillLevel.SetActive(false);
            while (SkillLevelList.Count < skillRank) {
                GameObject emptyObj = NGUITools.AddChild(gameObject,SkillLevel);
                emptyObj.SetActive(true);
                SkillLevelList.Add(emptyObj);
            }
            
            float skillRankWidth = 15.0f;
            float pos_x = 0.0f;
            if(skillRank % 2 == 0){
                pos_x -= skillRankWidth / 2 * (skillRank - 1);
            }else{
                pos_x -= skillRankWidth  * (skillRank - 1) / 2;
            }
            int parentDepth = SkillLevel.GetComponent<UISprite>().depth;
            for(int i = 0; i < skillRank; i++){
                SkillLevelList[i].transform.localPosition = new Vector3(pos_x+i*skillRankWidth, -76, 0);
                SkillLevelList[i].GetComponent<UISprite>().depth = parentDepth +(skillRank-i-1);
                SkillLevelList[i].gameObject.SetActive(true);
            }
            
            for (int i = skillRank; i < SkillLevelList.Count; i++) {
                SkillLevelList[i].SetActive(false);
            }
        }
    }

    public DefSkill.SkillData GetSkillData()
    {
        return skillData;
    }

    /// <summary>
    /// Skipped while no skill is bound (skillID 0). The cooldown comes from the NPC entry with the
    /// same index and skill ID and stays 0 if none matches. A positive value shows the mask and the
    /// number.
    /// </summary>
    public void UpdateUi()
    {
        if (skillData.skillID == 0) {
            return;
        }

        PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.NPC);

        currentCd = 0;
        
        for (int i = 0; i < playerData.skillDataList.Count; i++) {
            if (playerData.skillDataList[i].index == index) {
                if (playerData.skillDataList[i].ID == skillData.skillID) {
                    currentCd = playerData.skillDataList[i].cd;
                }
            }
        }

        if (currentCd > 0) {
            mask.gameObject.SetActive(true);
            cdLabel.text = currentCd.ToString();
        } else {
            mask.gameObject.SetActive(false);
            cdLabel.text = string.Empty;
        }
    }
}
