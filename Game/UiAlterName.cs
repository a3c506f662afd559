/*
 * Rename dialog. When enabled, it focuses the input, scales in, puts up a mask and sets the gold
 * price. Typing turns the first confirm button on or off. That button checks the trimmed name
 * against the word list and then either shows an error that floats up or opens a second
 * confirmation. The final confirm sends the stored name and HidePanel removes the mask and the
 * dialog.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiAlterName : MonoBehaviour 
{
    public UILabel LabAlterConfirm;
    public UILabel LabAlterNameNeedGoldInfo;    
    public GameObject ObjReNameConfirm;
    public UILabel LabNeedGoldCount;
    public UISprite SprBtnConfirm;
    public UIInput InputName;
    public UIEventListener[] clickListeners;
    public UILabel LabErrorStr;
    public TweenScale tweenScale;
    private UiMask uiMask;
    int alterNameNeedGold;    
    /// <summary>
    /// Setting the price also writes it to LabNeedGoldCount, which the confirmation text reads back
    /// later.
    /// </summary>
    public int AlterNameNeedGold
    {
        set
        {
            alterNameNeedGold = value;
            LabNeedGoldCount.text = alterNameNeedGold.ToString();
        }

        get { return alterNameNeedGold; }
    }    

    private void OnEnable()
    {
        InputName.isSelected = true;
        tweenScale.PlayForward();
        // The mask belongs to this panel instance and is hidden again in HidePanel.
        uiMask = Main.tips.CreateMask(transform.parent.gameObject);
        uiMask.ShowMaskPanel(this.gameObject.GetComponent<UIPanel>());
        ConfigGlobal.AlterNameInfo info = Main.config.global.alterNameInfo;
        // A count of 1 or less uses the first-change price, and higher counts use the normal
        // price.
        if (info.alterNameCount > 1)
        {
            AlterNameNeedGold = info.nameChangPriNor;
        }
        else
        {
            AlterNameNeedGold = info.nameChangPriFst;
        }
    }

    // Use this for initialization
    void Start ()
    {
        for (int i = 0; i < clickListeners.Length; i++)
        {
            Main.monoTool.AddBtnSound(clickListeners[i].gameObject, "Sound/ButtonDown");
            clickListeners[i].onClick = _objClick;
        }
        InputName.onChange.Add(new EventDelegate(this, "_inputNameChanged"));

        string strInfo = Main.config.language.GetInfoByIndex(39077);
        ConfigGlobal.AlterNameInfo info = Main.config.global.alterNameInfo;
        LabAlterNameNeedGoldInfo.text = string.Format(strInfo, info.nameChangPriFst, info.nameChangPriNor);

	}

    void _inputNameChanged()
    {
        string str = InputName.value;
        bool isNull;
        // Whitespace-only input counts as empty: the confirm sprite switches and its collider is
        // disabled, so the button cannot be pressed.
        if (string.IsNullOrEmpty(str.Trim()))
        {
            isNull = true;
        }
        else
        {
            isNull = false;
        }
        SprBtnConfirm.spriteName = isNull ? "xiaobuthui" : "xiaobut";
        SprBtnConfirm.GetComponent<BoxCollider>().enabled = !isNull;
    }
	void _objClick(GameObject obj)
    {
        if (Input.touchCount < 2)
        {
            Main.sound.PlayBtnAudio();
            switch (obj.name)
            {
                case "BtnClose":
                    HidePanel();
                    break;
                case "BtnAlterConfirm":
                    // The collider is disabled before the check to block repeated presses.
                    // ShowError turns the collider under LabNeedGoldCount's parent back on.
                    obj.GetComponent<BoxCollider>().enabled = false;
                    _alterConfirm();
                    break;
                case "BtnCancel":
                    HidePanel();
                    break;
                case "BtnConfirm":
                    // This sends strName as saved by _alterConfirm, not the input's current text.
                    Main.cmd.character.RenameNickname(strName, false);
                    ObjReNameConfirm.SetActive(false);
                    break;
            }
        }  
    }

    public void HidePanel()
    {
        uiMask.HideMaskPanel();
        NGUITools.Destroy(gameObject);
    }

    string strName;
    void _alterConfirm()
    {
        // Every space is removed, not only the outer ones: "  a b " becomes "ab".
        strName = InputName.value.Trim();
        strName = strName.Replace(" ", string.Empty);
        // A name that matches the configured word list shows an error instead of the confirmation.
        if (Main.config.words.IsHave(strName))
        {
            ShowError(Main.config.language.GetInfoByIndex(39078));
        }
        else
        {
            LabAlterConfirm.text = string.Format(Main.config.language.GetInfoByIndex(39080), LabNeedGoldCount.text);
            ObjReNameConfirm.SetActive(true);
        }
    }

    public void ShowError(string strError)
    {
        GameObject objConfirmBtn = LabNeedGoldCount.transform.parent.gameObject;
        objConfirmBtn.GetComponent<BoxCollider>().enabled = true;
        GameObject objError = LabErrorStr.transform.parent.gameObject;
        LabErrorStr.text = string.Format("[b]{0}[-]", strError);

        objError.SetActive(true);
        // The error rises 20 units over 0.5 s. The two-argument Vector3 sets z to 0.
        Vector3 to = new Vector3(objError.transform.localPosition.x, objError.transform.localPosition.y + 20);
        // TweenPosition.Begin takes the current position as from, and the finish callback restores
        // it.
        TweenPosition tp = TweenPosition.Begin(objError, 0.5f, to);
        EventDelegate ed = new EventDelegate(this, "_showErrorFinished");
        ed.parameters[0] = new EventDelegate.Parameter(objError);
        tp.SetOnFinished(ed);
    }

    void _showErrorFinished(GameObject obj)
    {
        // Hiding the error and moving it back to from lets the next error start from its original
        // spot.
        obj.SetActive(false);
        TweenPosition tp = obj.GetComponent<TweenPosition>();
        obj.transform.localPosition = tp.from;
    }
}
