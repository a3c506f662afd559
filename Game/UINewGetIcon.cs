/*
 * Shows a popup for a newly obtained icon. Any listed button clears the stored "NEW_GET_ICON"
 * preference and destroys the popup. The "BtnSeeInfo" button first opens the head panel with the
 * stored icon.
 */
using UnityEngine;

public class UINewGetIcon : MonoBehaviour
{
    public UISprite sprIconFrame;
    public UILabel labGetIconInfo;
    public UITexture TexIcon;
    public UIEventListener[] clickListeners;

    void Start()
    {
        for (int i = 0; i < clickListeners.Length; i++)
        {
            clickListeners[i].onClick = _objClick;
            Main.monoTool.AddBtnSound(clickListeners[i].gameObject, "Sound/ButtonDown");
        }
    }

    void _objClick(GameObject obj)
    {
        // Multi-touch taps are ignored.
        if (Input.touchCount < 2)
        {
            Main.sound.PlayBtnAudio();
            if (obj.name == "BtnSeeInfo")
            {
                Main.scene.ui.AlterHead.NewGetIconSetInfo();
                // The preference is read here, before it is deleted below.
                Main.scene.ui.AlterHead.GetNewIcon(PlayerPrefs.GetString("NEW_GET_ICON"));
            }
            PlayerPrefs.DeleteKey("NEW_GET_ICON");
            NGUITools.Destroy(this.gameObject);
        }
    }

    public void SetInfo(int newIconId)
    {
        this.gameObject.SetActive(true);
        // The format string from the language table receives the icon's configured name as {0}.
        Texture iconTex = Main.netResource.GetImageFromAB(newIconId);
        TexIcon.mainTexture = iconTex;
        string strInfo = Main.config.language.GetInfoByIndex(30162);
        DefPlayerModel.IconInfo iconInfo = Main.config.playerModel.GetIconInfoByName(newIconId.ToString());
        labGetIconInfo.text = string.Format(strInfo, iconInfo.IconName);
    }
}
