/*
 * Click handler shared by the pause panel's close and continue buttons. It forwards each click to
 * the FightUiPauseTip passed to SetGameOver and ignores clicks until then.
 */
using UnityEngine;

public class FightUiPauseTipCloseBtn : MonoBehaviour
{

    private FightUiPauseTip pause;

    // Use this for initialization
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
        if (pause != null)
        {
            pause.CloseBtnClick();
        }
    }
}
