/*
 * At start, replaces its UILabel's text with a string looked up by IdContent. The string comes
 * from the language config, or from ChineseConfig.LoginInfo for the current language when
 * isLoadLocal is set, and may be wrapped in "[b]...[-]".
 */
using UnityEngine;

public class UiResetLabelContent : MonoBehaviour {

    public bool isLoadLocal = false;
    public int IdContent;
    public bool IsBold;

    void Start() {
        UILabel temp = this.gameObject.GetComponent<UILabel>();

        string info = string.Empty;
        if (!isLoadLocal) {
            info = Main.config.language.GetInfoByIndex(IdContent);
        }
        else {
            info = ChineseConfig.LoginInfo[(int)MonoTool.languageType][IdContent];
        }

        // 适用于描边符是否开启
        if (IsBold) {
            // Text longer than 3 characters is wrapped only if it does not already start with
            // "[b]"; shorter text is always wrapped.
            if (info.Length > 3) {
                string temp1 = info.Substring(0, 3);
                if (temp1 != "[b]") {
                    info = string.Format("[b]{0}[-]", info);
                }
            }
            else {
                info = string.Format("[b]{0}[-]", info);
            }
        }

        // An empty result keeps the label's existing text and logs the id and object name.
        if (info != string.Empty) {
            temp.text = info;
        }
        else {
            Debug.LogError(string.Format("未发现文字,对应ID:{0},labelName:{1}", IdContent, this.name));
        }
    }

}
