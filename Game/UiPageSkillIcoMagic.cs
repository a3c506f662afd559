using UnityEngine;

/// <summary>
/// The five energy costs of a skill, shown on its list icon and in its info tip.
/// </summary>
public class UiPageSkillIcoMagic : MonoBehaviour
{
    public UILabel redLabel;
    public UILabel blueLabel;
    public UILabel yellowLabel;
    public UILabel greenLabel;
    public UILabel purpleLabel;

    public void SetInfo(DefSkill.SkillData data)
    {
        redLabel.text = data.red.ToString();
        blueLabel.text = data.blue.ToString();
        yellowLabel.text = data.yellow.ToString();
        greenLabel.text = data.green.ToString();
        purpleLabel.text = data.purple.ToString();
    }
}
