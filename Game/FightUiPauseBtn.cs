/*
 * Opens the fight's pause panel when this object is clicked; the click handler is attached in
 * Start.
 */
using UnityEngine;

public class FightUiPauseBtn : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(gameObject).onClick = this.MouseClick;
    }

    void MouseClick(GameObject _obj)
    {
        Main.scene.fight.uiObj.pauseTip.Open();
    }
}
