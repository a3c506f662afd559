/*
 * Pause panel for a fight. Awake finds the CloseBtn, ContinueBtn and EndBtn children and gives
 * each a reference back to this panel. Open shows the panel and pauses the fight. Close hides it,
 * clears swapped gems and resumes. EndBtnClick closes first, then sends a quit command in PvP or
 * otherwise returns to the UI scene.
 */
using UnityEngine;

public class FightUiPauseTip : MonoBehaviour
{

    private FightUiPauseTipCloseBtn closeBtn;
    private FightUiPauseTipCloseBtn continueBtn;
    private FightUiPauseTipEndBtn endBtn;

    // Use this for initialization
    void Awake()
    {
        // A missing child or component is skipped. Close and Continue use the same button type, so
        // both only close the panel.
        Transform btn = transform.FindChild("CloseBtn");
        if (btn != null)
        {
            closeBtn = btn.GetComponent<FightUiPauseTipCloseBtn>();
            if (closeBtn != null)
            {
                closeBtn.SetGameOver(this);
            }
        }
        btn = transform.FindChild("ContinueBtn");
        if (btn != null)
        {
            continueBtn = btn.GetComponent<FightUiPauseTipCloseBtn>();
            if (continueBtn != null)
            {
                continueBtn.SetGameOver(this);
            }
        }
        btn = transform.FindChild("EndBtn");
        if (btn != null)
        {
            endBtn = btn.GetComponent<FightUiPauseTipEndBtn>();
            if (endBtn != null)
            {
                endBtn.SetGameOver(this);
            }
        }
    }

    void Start()
    {
    }

    public void Open()
    {
        NGUITools.SetActive(gameObject, true);
        if (Main.scene.fight != null)
        {
            Main.scene.fight.PauseFight();
        }
    }
    public void Close()
    {
        transform.gameObject.SetActive(false);
        if (Main.scene.fight != null)
        {
            Main.scene.fight.swap.ClearSwapGem();
            Main.scene.fight.ContinueFight();
        }
    }

    public void CloseBtnClick()
    {
        Close();
    }

    public void EndBtnClick()
    {
        // Close resumes the fight before the quit command or scene change is issued.
        Close();
        if (Main.scene.fight.IsPVP() == true)
        {
            Main.cmd.fight.GameQuit();
        }
        else if (Main.scene != null)
        {
            Main.scene.ChangeSceneState(DefScene.SceneState.UI);
        }
    }
}
