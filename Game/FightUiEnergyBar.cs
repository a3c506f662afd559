using UnityEngine;

/// <summary>
/// One side's five energy counters in the PvP fight; the flying energy effects aim at them.
/// </summary>
public class FightUiEnergyBar : MonoBehaviour
{
    public UILabel redLabel;
    public UILabel blueLabel;
    public UILabel yellowLabel;
    public UILabel greenLabel;
    public UILabel purpleLabel;

    public void UpdateInfo(DefFight.FightPlayerData _data)
    {
        redLabel.text = _data.redEnergy.ToString();
        blueLabel.text = _data.blueEnergy.ToString();
        yellowLabel.text = _data.yellowEnergy.ToString();
        greenLabel.text = _data.greenEnergy.ToString();
        purpleLabel.text = _data.purpleEnergy.ToString();
    }

    /// <summary>
    /// Position of the counter for a gem type, mapped from the UI camera into the main camera's
    /// world; a type without a counter gives the point of screen (0,0).
    /// </summary>
    public Vector3 GetEnergyBarVector(int _gemType)
    {
        UILabel label = null;
        if (_gemType == (int)DefFight.COLOR.RED)
        {
            label = redLabel;
        }
        else if (_gemType == (int)DefFight.COLOR.BLUE)
        {
            label = blueLabel;
        }
        else if (_gemType == (int)DefFight.COLOR.YELLOW)
        {
            label = yellowLabel;
        }
        else if (_gemType == (int)DefFight.COLOR.GREEN)
        {
            label = greenLabel;
        }
        else if (_gemType == (int)DefFight.COLOR.PURPLE)
        {
            label = purpleLabel;
        }
        Vector3 pos = Vector3.zero;
        if (label != null)
        {
            pos = UICamera.mainCamera.WorldToScreenPoint(label.transform.position);
        }
        pos.z = 0f;
        return Camera.main.ScreenToWorldPoint(pos);
    }
}
