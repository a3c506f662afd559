/*
 * Handles clicks on a small panel: the bind button asks Main.monoTool.WXLink to start linking, and
 * every click, whichever button was hit, ends by hiding the panel.
 */
using UnityEngine;

public class UiBindWeChatInfo : BaseUiPanel {

    void Start () {
        base.Start();
    }
    #region implemented abstract methods of BaseUiPanel

    public override void ClickEvent(GameObject obj)
    {
        switch (obj.name )
        {
            case "BtnClose":
                this.gameObject.SetActive(false);
                break;

            case "BtnBindWeChat":
                _bindWeChat();
                break;
            default:
                break;

        }
        this.gameObject.SetActive(false);
    }
    private void _bindWeChat()
    {
        Main.monoTool.WXLink();
    }

    #endregion
}
