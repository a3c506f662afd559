/*
 * Panel that fills its label from language entry 30120 and hides itself on any click.
 */
using UnityEngine;

public class UiShowRankInfo : BaseUiPanel {

    public UILabel labInfo;

    #region unity callback method

    void Start() {
        base.Start();

        string info = Main.config.language.GetInfoByIndex(30120);
        labInfo.text = info;
        // Resizes the label's collider to fit the new text.
        NGUITools.UpdateWidgetCollider(labInfo.gameObject);
    }

    #endregion

    #region override methods

    public override void ClickEvent(GameObject obj) {
        Main.sound.PlayBtnAudio();
        this.gameObject.SetActive(false);
    }

    #endregion
}
