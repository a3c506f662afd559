/*
 * Popup whose only button opens the PVP unlock view in the shop, moves the UI to page 1 and
 * destroys the popup.
 */
using UnityEngine;

public class UiOpenPvp : MonoBehaviour {

    public UIEventListener btnSeeInfo;

    #region unity callback method

    void Start() {
        btnSeeInfo.onClick = _seeInfo;
        Main.monoTool.AddBtnSound(btnSeeInfo.gameObject, "Sound/ButtonDown");
    }

    void _seeInfo(GameObject obj) {
        Main.sound.PlayBtnAudio();
        Main.scene.ui.pageShop.ShowUnlockPvp();
        Main.scene.ui.MoveToPage(1);
        NGUITools.Destroy(this.gameObject);
    }

    #endregion
}
