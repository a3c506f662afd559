/*
 * Forwards NGUI clicks on this object to the clickFun delegate, and does nothing while no delegate
 * is assigned.
 */
using UnityEngine;

/// <summary> 悬浮遮罩用按钮 </summary>
public class GuideUiMask : MonoBehaviour {
    public delegate void Click();

    public Click clickFun;

    void Start() {
        UIEventListener.Get(gameObject).onClick = MouseClick;
    }

    void MouseClick(GameObject _obj) {
        if (clickFun != null) {
            clickFun();    
        }
    }

}
