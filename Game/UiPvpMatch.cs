/*
 * Shows the PvP matchmaking panel. It has a searching label that cycles through up to three
 * trailing dots, a hint tip that can be rerolled, and a cancel button. The cancel button appears
 * only when the character's pvpPoint reaches the configured threshold, and using it sends QuitPVP
 * and hides the panel.
 */
using UnityEngine;

public class UiPvpMatch : MonoBehaviour
{
    private const string original_str = "匹配中";
    private const int MAX_POINT_COUNT = 3;      //最大省略点数

    public UILabel labHint;
    public UIEventListener btnCancel;
    public UIEventListener btnHint;
    public UILabel labMatch;

    private int pointCount;                     //'.'的个数  

    // Use this for initialization
    void Start()
    {
        // A pvpPoint below unLookMax hides cancel; a value equal to or above it shows cancel.
        if (Main.data.character.pvpPoint < Main.config.global.unLookMax)
        {
            btnCancel.gameObject.SetActive(false);
        }
        else
        {
            btnCancel.gameObject.SetActive(true);
            btnCancel.onClick = _closePanel;
            Main.monoTool.AddBtnSound(btnCancel.gameObject, "Sound/ButtonDown");
        }
        labMatch.text = original_str;
        _matching();
        btnHint.onClick = SetHintInfo;
        Main.monoTool.AddBtnSound(btnHint.gameObject, "Sound/ButtonDown");
    }

    void _closePanel(GameObject obj)
    {
        Main.cmd.fight.QuitPVP();
        gameObject.SetActive(false);
    }

    void _matching()
    {
        // With a call every 0.5 seconds the label shows the base text, then one, two and three
        // dots, then the base text again: four states per 2 seconds.
        if (pointCount >= MAX_POINT_COUNT)
        {
            labMatch.text = original_str;
            pointCount = 0;
        }
        else
        {
            labMatch.text += ".";
            pointCount++;
        }
        Invoke("_matching", 0.5f);
    }
    /// <summary>
    /// change tips
    /// </summary>
    public void SetHintInfo(GameObject obj = null)
    {
        DefGuide.TipsData data = Main.config.guide.GetRandomTips(true);
        labHint.text = data.des;
        // SetHintInfo also activates the panel, so it can open the panel with a fresh tip.
        gameObject.SetActive(true);
    }
    /// <summary>
    /// 新手时不能取消
    /// </summary>
    public void DontCancel()
    {
        // If this is called before Start has run, Start's threshold check sets the button state
        // again.
        btnCancel.gameObject.SetActive(false);
    }
}
