/*
 * Skill icon built on IcoInfo that shows a skill's texture, name, cooldown, quality frame, rank
 * stars and upgrade marker. A skill ID of 0 is drawn as an empty slot. The two-argument SetInfo
 * also registers a callback that receives this icon on click, and GetData returns the last data
 * passed in.
 */
using UnityEngine;

public class IcoSkill : IcoInfo
{
    public Click clickFun;
    public UILabel nameLabel;
    public UISprite cdBg;
    public UILabel cdLabel;

    public DefSkill.SkillData skillData;
    public delegate void Click(IcoSkill ico);

    protected void Start()
    {
        UIEventListener.Get(gameObject).onClick = MouseClick;
    }
    public void SetInfo(DefSkill.SkillData data)
    {
        skillData = data;
        // Skill ID 0 clears the icon; this path writes nameLabel and cdLabel without checking
        // them, so both must be assigned.
        if (skillData.skillID != 0)
        {
            SetTex(data.icoID);
            if (LabName != null)
            {
                LabName.text = SystemTools.GetStr(data.name);
            }
            if (cdLabel != null)
            {
                cdLabel.text = data.cd.ToString();
            }
           SetNameBg(skillData.quality);
           SetIcoFrameByQuality(skillData.quality);
        }
        else
        {
            iconspr.enabled = false;
            if (LabName != null)
            {
                LabName.text = string.Empty;
            }
            nameLabel.text = string.Empty;
            cdLabel.text = string.Empty;
            nameBg.enabled = false;
            spr.gameObject.SetActive(false);
        }
        // Rank stars come from the skill level and the upgrade check from the next level, for
        // empty slots as well.
        SetRankInfo(skillData.level);
        SetUpgrade(skillData.skillID, skillData.level + 1);
    }
    public void SetInfo(DefSkill.SkillData _data, Click clickFun)
    {
        SetInfo(_data);
        this.clickFun = clickFun;
        // Binding the click here as well as in Start lets the callback work even before Start has
        // run.
        UIEventListener.Get(gameObject).onClick = MouseClick;
    }
    void MouseClick(GameObject _obj)
    {
        if (clickFun != null)
        {
            clickFun(this);
        }
    }
    public DefSkill.SkillData GetData()
    {
        return this.skillData;
    }
}
