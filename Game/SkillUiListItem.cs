using UnityEngine;

/// <summary>
/// One row of the opponent's skill list: icon, name, description, cooldown and energy costs.
/// </summary>
public class SkillUiListItem : MonoBehaviour
{
    public IcoSkill ico;
    public UILabel nameLabel;
    public UILabel desLabel;
    public UILabel cdLabel;
    public UiPageSkillIcoMagic skillMagic;

    public void SetInfo(DefSkill.SkillData skillData)
    {
        nameLabel.text = skillData.name;
        desLabel.text = skillData.des;
        cdLabel.text = skillData.cd.ToString();
        skillMagic.SetInfo(skillData);
    }
}
