using UnityEngine;

/// <summary>
/// Keeps the fight's pop text (FightUiObj.popTxt) up for SHOW_TIME seconds once it shows, then
/// hides it. Run gets the frame time.
/// </summary>
public class FightUiPopTip
{
    private const float SHOW_TIME = 2f;

    private GameObject popTxt;
    private float showStartTime = -1f;

    public FightUiPopTip(FightUiObj _uiObj)
    {
        popTxt = _uiObj.popTxt;
    }

    public void Run(float _time)
    {
        if (!popTxt.activeSelf)
        {
            showStartTime = -1f;
        }
        else if (showStartTime < 0)
        {
            showStartTime = _time;
        }
        else if (_time - showStartTime >= SHOW_TIME)
        {
            popTxt.SetActive(false);
            showStartTime = -1f;
        }
    }
}
