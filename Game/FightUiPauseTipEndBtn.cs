using UnityEngine;

/// <summary>
/// The end button of the pause dialog: quits the fight.
/// </summary>
public class FightUiPauseTipEndBtn : MonoBehaviour
{

    private FightUiPauseTip pause;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = this.MouseClick;
    }

    public void SetGameOver(FightUiPauseTip _pause)
    {
        pause = _pause;
    }

    void MouseClick(GameObject _obj)
    {
        // A click before SetGameOver has run does nothing.
        if (pause != null)
        {
            pause.EndBtnClick();
        }
    }
}
