/*
 * Implements one player skill button that is cast by dragging. Pressing shows the skill tip;
 * dragging closes it and makes the button follow the pointer. Releasing inside a vertical band
 * casts the skill through the fight controller if energy and cooldown allow, and the button then
 * snaps back to its Awake position. Cooldown is counted locally: the bar starts it with StartCd
 * and ticks it with UpdateCd. UpdateUi masks the button when it cannot be cast, using
 * IsEnoughEnergy, which also redraws the energy cost icons.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PVEUiSkillBarBtn :  MonoBehaviour
{
    
    public GameObject mask;
    public UILabel cdLabel;
    public UILabel levelLabel;
    public UILabel nameLabel;
    public UITexture icospr;
    public UISprite qualityspr;
    public UIEventListener eventListener;
    public UISprite[] energyIcoArray;
    
    public int index;

    private DefSkill.SkillData skillData;

    private int currentCd;
    /// <summary>
    /// Local position captured in Awake; every drag end snaps the button back to it.
    /// </summary>
    private Vector3 pos;
    
    /// <summary>
    /// Records that this button opened the skill tip, so a press opens it once and the release
    /// closes it.
    /// </summary>
    private bool _isShow;
    
    //技能可以施放边框特效
    public GameObject eng_effect_prefab;
    /// <summary>
    /// One flag per energy icon slot, set once that slot's glow prefab has been added so it is
    /// added only once; there are five slots for the five energy colors.
    /// </summary>
    private bool[] eng_effect_state=new bool[5];
    
    //技能图标按压特效
    public GameObject SkillPressEffect;
    //技能可以施放特效
    public GameObject SkillCanCastEffect;
     //技能可以施放特效
    public GameObject SkillCanCastEffect2;
    //技能CD结束特效
    public GameObject SkillOverEffect;
    //技能释放特效
    public GameObject SkillCastEffect;
    
    public GameObject SkillLevel;
    public List<GameObject> SkillLevelList = new List<GameObject>();
    void Awake()
    {
        eventListener.onPress = BtnClick;
        eventListener.onDrag = DragSkill;
        eventListener.onDragEnd = DragSkillEnd;
        mask.gameObject.SetActive(false);
        nameLabel.text = string.Empty;
        cdLabel.text = string.Empty;
        pos = transform.localPosition;
    }

    void Start()
    {
        
    }
    
    /// <summary>
    /// onPress passes true on press and false on release. A press while the tip is not shown opens
    /// it for this skill; any other call closes it and clears the flag.
    /// </summary>
    void BtnClick(GameObject _obj, bool _show)
    {
        if (_show && !_isShow)
        {
            _isShow = true;
            Main.scene.fightPVE.res.skillTip.Open(skillData, index);
        }
        else
        {
            Main.scene.fightPVE.res.skillTip.Close();
            _isShow = false;
        }
    }
    
    /// <summary>
    /// Loads the name, level, icon and quality frame from the skill config, then rebuilds the rank
    /// markers.
    /// </summary>
    public void SetInfo(DefSkill.SkillData _data)
    {
        skillData = _data;
        nameLabel.text = SystemTools.GetStr(_data.name);
        levelLabel.text = skillData.level.ToString();
        icospr.mainTexture = Main.netResource.GetImageFromAB(_data.icoID);
        qualityspr.spriteName = Main.config.color.GetSpriteByQuality(_data.quality);
        SetRankInfo(skillData.level);
    }
    
    /// <summary>
    /// Uses the same pooled rank-marker layout as the NPC button: markers 15 apart centred on x 0
    /// at y -76, the leftmost on top, and extra markers hidden.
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
    /// Sets the counter to the skill's configured cooldown; the mask does not change until UpdateUi
    /// runs.
    /// </summary>
    public void StartCd()
    {
        currentCd = skillData.cd;
        cdLabel.text = currentCd.ToString();
    }
    
    /// <summary>
    /// Example: a cooldown of 2 shows 1 after one tick and clears to empty on the next tick;
    /// further ticks keep it at 0.
    /// </summary>
    public void UpdateCd()
    {
        currentCd--;
        
        if (currentCd <= 0) {
            currentCd = 0;
            cdLabel.text = string.Empty;
        } else {
            cdLabel.text = currentCd.ToString();
        }
    }
    
    public bool IsCd()
    {
        if (currentCd > 0) {
            return true;
        }
        return false;
    }
    
    public void ClearCd()
    {
        currentCd = 0;
        cdLabel.text = string.Empty;
    }

    /// <summary>
    /// Returns early for an unbound skill. Otherwise masks the button and hides both can-cast
    /// effects while energy is short or cooldown remains, and shows them when the skill can be
    /// cast.
    /// </summary>
    public void UpdateUi()
    {
        if (skillData.skillID == 0) {
            return;
        }

        if (!IsEnoughEnergy() || IsCd()) {
            mask.gameObject.SetActive(true);
            
            SkillCanCastEffect.SetActive(false);
            SkillCanCastEffect2.SetActive(false);
        } else {
            mask.gameObject.SetActive(false);
            //技能可以施放特效
            SkillCanCastEffect.SetActive(true);
            SkillCanCastEffect2.SetActive(true);
        }
    }

    /// <summary>
    /// Walks the energy colors in the fixed order blue, green, red, yellow, purple and fills icon
    /// slots only for colors the skill costs. The slot index therefore depends on how many earlier
    /// colors are needed: a skill costing green and red puts green in slot 0 and red in slot 1.
    /// Every required color is checked even after one fails, so all icons are refreshed. Slots past
    /// the last one used are left untouched.
    /// </summary>
    bool IsEnoughEnergy()
    {

        PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.PLAYER);
        int k = 0;

        bool result = true;

        if (skillData.blue > 0) {
            energyIcoArray[k].gameObject.SetActive(true);
            energyIcoArray[k].spriteName = "007_baoshi4";
            if (playerData.blueEnergy < skillData.blue) {
                energyIcoArray[k].color = Color.grey;
                result = false;
            }
            else{
                // The glow prefab is added under the slot the first time that color is affordable;
                // nothing here removes it later.
                energyIcoArray[k].color = Color.white;
                if(eng_effect_state[k]==false){
                    eng_effect_state[k]=true;
                    NGUITools.AddChild(energyIcoArray[k].gameObject, eng_effect_prefab);
                }
            }
            k++;
        }

        if (skillData.green > 0) {
            energyIcoArray[k].gameObject.SetActive(true);
            energyIcoArray[k].spriteName = "007_baoshi2";
            if (playerData.greenEnergy < skillData.green) {
                energyIcoArray[k].color = Color.grey;
                result = false;
            }
            else{
                energyIcoArray[k].color = Color.white;
                if(eng_effect_state[k]==false){
                    eng_effect_state[k]=true;
                    NGUITools.AddChild(energyIcoArray[k].gameObject, eng_effect_prefab);
                }
            }
            k++;
        }

        if (skillData.red > 0) {
            energyIcoArray[k].gameObject.SetActive(true);
            energyIcoArray[k].spriteName = "007_baoshi1";
            if (playerData.redEnergy < skillData.red) {
                energyIcoArray[k].color = Color.grey;
                result = false;
            }
            else{
                energyIcoArray[k].color = Color.white;
                if(eng_effect_state[k]==false){
                    eng_effect_state[k]=true;
                    NGUITools.AddChild(energyIcoArray[k].gameObject, eng_effect_prefab);
                }
            }
            k++;
        }

        if (skillData.yellow > 0) {
            energyIcoArray[k].gameObject.SetActive(true);
            energyIcoArray[k].spriteName = "007_baoshi3";
            if (playerData.yellowEnergy < skillData.yellow) {
                energyIcoArray[k].color = Color.grey;
                result = false;
            }
            else{
                energyIcoArray[k].color = Color.white;
                if(eng_effect_state[k]==false){
                    eng_effect_state[k]=true;
                    NGUITools.AddChild(energyIcoArray[k].gameObject, eng_effect_prefab);
                }
            }
            k++;
        }

        if (skillData.purple > 0) {
            energyIcoArray[k].gameObject.SetActive(true);
            energyIcoArray[k].spriteName = "007_baoshi5";
            if (playerData.purpleEnergy < skillData.purple) {
                energyIcoArray[k].color = Color.grey;
                result = false;
            }
            else{
                energyIcoArray[k].color = Color.white;
                if(eng_effect_state[k]==false){
                    eng_effect_state[k]=true;
                    NGUITools.AddChild(energyIcoArray[k].gameObject, eng_effect_prefab);
                }
            }
            k++;
        }
        
        return result;
    }
    
    /// <summary>
    /// The drag delta is ignored; the button is placed at the pointer's screen position, converted
    /// through the UI camera.
    /// </summary>
    void DragSkill(GameObject _obj, Vector2 _v2)
    {
        Main.scene.fightPVE.res.skillTip.Close();
        _obj.transform.position = UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
    }

    /// <summary>
    /// Casts only when the local y at release is strictly between -200 and 300 and energy and
    /// cooldown allow; energy is checked again at release. The button returns to pos whether or not
    /// it casts.
    /// </summary>
    void DragSkillEnd(GameObject _obj)
    {
        if (_obj.transform.localPosition.y < 300 )
        {
            if (_obj.transform.localPosition.y > -200 &&
                IsEnoughEnergy() &&
                !IsCd())
            {
                Main.scene.fightPVE.controller.PlayerSkill(this.skillData.skillID, this.skillData.level);
                
                SkillCastEffectShow(_obj.transform.position);
            }
        }
        _obj.transform.localPosition = pos;
    }
    
    public void SkillOverEffectShow()
    {
        SkillOverEffect.SetActive(false);
        SkillOverEffect.SetActive(true);
    }
    
    /// <summary>
    /// Moves the cast effect to the release point and toggles it off and on to restart it, then
    /// restarts the over effect half a second later.
    /// </summary>
    public void SkillCastEffectShow(Vector3 _woldpos)
    {
        SkillCastEffect.transform.position = _woldpos;
        SkillCastEffect.SetActive(false);
        SkillCastEffect.SetActive(true);
        Invoke("SkillOverEffectShow", 0.5f);
    }
}
