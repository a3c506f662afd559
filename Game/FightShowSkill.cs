/*
 * Fills a scroll panel with the NPC side's skill list during a fight and hides itself when the
 * close button is clicked. Bind reads the regular fight scene data and BindPve reads the PVE scene
 * data; apart from that, the two methods share one layout routine. Each method first destroys the
 * rows already under Scroll. It then instantiates a "SkillScrollItem" prefab for each skill found
 * in config and stacks the rows downward from (-311, 280).
 */
using VALBEZA;
using UnityEngine;

public class FightShowSkill : MonoBehaviour {
    public UIEventListener btn_Cha;
    public GameObject Scroll;
    void Start () {
        // Start wires the close button to CloseObj, which plays a sound and deactivates this whole
        // object.
        btn_Cha.onClick = CloseObj;
	}
    public void CloseObj(GameObject go)
    {
        Main.sound.Play("01anniu");
        gameObject.SetActive(false);
    }
    public void Bind()
    {
        DefFight.FightPlayerData player_data = Main.scene.fight.data.GetPlayerData(DefFight.Controller.NPC);
        if(player_data.skillDataList!=null)
        {
            GameObject item = Main.netResource.GetPrefab("SkillScrollItem");
            float x = -311;
            float y = 280;
            float space = 5;
            // Destroy is deferred by Unity until the end of the frame, so childCount and
            // GetChild(i) stay stable while this forward loop runs.
            for (int i = 0; i < Scroll.transform.childCount; i++)
            {
                GameObject boItem = Scroll.transform.GetChild(i).gameObject;
                UnityEngine.GameObject.Destroy(boItem);
            }
            for (int i = 0; i < player_data.skillDataList.Count; i++)
            {
                
                DefSkill.SkillData skillData = Main.config.skill.GetSkillData(player_data.skillDataList[i].skillID, player_data.skillDataList[i].level);
                // A config lookup with skillID 0 is skipped without moving y, so unknown skills
                // leave no gap in the list.
                if (skillData.skillID != 0)
                {
                    GameObject obj = Main.monoTool.InstantiateObj(item);
                    obj.transform.parent = Scroll.transform;
                    obj.transform.localScale = new Vector3(1, 1, 1);
                    obj.transform.localPosition = new Vector3(x, y, 0);
                    BoxCollider boxCollider = obj.GetComponent<BoxCollider>();
                    // Example: the first row sits at y=280, and with a collider height of 80 the
                    // next row goes to 280-(80+5)=195.
                    y -= boxCollider.size.y + space;
                    SkillUiListItem skillItem = obj.GetComponent<SkillUiListItem>();
                    skillItem.SetInfo(skillData);
                    // The collider is read for its size first and only then disabled, so the rows
                    // stay laid out but do not take clicks.
                    skillItem.GetComponent<BoxCollider>().enabled = false;
                    skillItem.ico.SetInfo(skillData);
                }
            }
        }
    }
    public void BindPve()
    {
        PVEDef.PlayerData player_data = Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.NPC);
        if (player_data.skillDataList != null)
        {
            GameObject item = Main.netResource.GetPrefab("SkillScrollItem");
            float x = -311;
            float y = 280;
            float space = 5;
            for (int i = 0; i < Scroll.transform.childCount; i++)
            {
                GameObject boItem = Scroll.transform.GetChild(i).gameObject;
                UnityEngine.GameObject.Destroy(boItem);
            }
            for (int i = 0; i < player_data.skillDataList.Count; i++)
            {

                DefSkill.SkillData skillData = Main.config.skill.GetSkillData(player_data.skillDataList[i].ID, player_data.skillDataList[i].level);
                if (skillData.skillID != 0)
                {

                    GameObject obj = Main.monoTool.InstantiateObj(item);
                    obj.transform.parent = Scroll.transform;
                    obj.transform.localScale = new Vector3(1, 1, 1);
                    obj.transform.localPosition = new Vector3(x, y, 0);
                    BoxCollider boxCollider = obj.GetComponent<BoxCollider>();
                    y -= boxCollider.size.y + space;
                    SkillUiListItem skillItem = obj.GetComponent<SkillUiListItem>();
                    skillItem.SetInfo(skillData);
                    skillItem.GetComponent<BoxCollider>().enabled = false;
                    skillItem.ico.SetInfo(skillData);
                }
            }
        }
    }
}
