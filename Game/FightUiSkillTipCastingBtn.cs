/*
 * Forwards clicks on its own object to the FightUiSkillTip given through SetSkillTip; until that
 * is set, clicks do nothing.
 */
using UnityEngine;

public class FightUiSkillTipCastingBtn : MonoBehaviour
{
    private FightUiSkillTip skillTip;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = MouseClick;
    }

    public void SetSkillTip(FightUiSkillTip _skillTip)
    {
        skillTip = _skillTip;
    }

    private void MouseClick(GameObject _obj)
    {
        if (skillTip != null)
        {
            skillTip.CastingBtnClick();
        }
    }
}
