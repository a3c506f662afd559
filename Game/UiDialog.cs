/*
 * Shows a modal message with one or two buttons. Each Show call replaces the stored callback.
 * ClickEvent hides the dialog first and then calls the callback with the clicked button object, so
 * the callback can tell the buttons apart and can reopen the dialog.
 */
using UnityEngine;

/// <summary>
/// 对话框
/// </summary>
public class UiDialog : BaseUiPanel
{
    public UISprite btnSpr;
    public UILabel labTitle;
    public UILabel labMsg;
    public UILabel labBtn;

    public GameObject objOneBtn;
    public GameObject objTwoBtn;
    //-----------------------------

    public delegate void DialogDelegate(GameObject go);

    /// <summary>
    /// Holds one handler at a time, because the Show methods assign it rather than add to it.
    /// </summary>
    private event DialogDelegate dialogBtnEvent;

    public override void ClickEvent(GameObject obj)
    {
        playBtnSound();
        gameObject.SetActive(false);
        if (dialogBtnEvent != null)
        {
            dialogBtnEvent(obj);
        }
    }


    /// <summary>
    /// 显示文本框-双按钮
    /// </summary>
    /// <param name="info"></param>
    /// <param name="dealMethod"></param>
	public void ShowDialogTwoBtn(string info, DialogDelegate dealMethod = null)
    {
        gameObject.SetActive(true);
        // Two-button mode leaves the title and the button label as they were.
        dialogBtnEvent = dealMethod;
        labMsg.text = info;
        _showOneBtn(false);
    }

    /// <summary>
    /// 显示文本框-单按钮
    /// </summary>
    /// <param name="info"></param>
    /// <param name="dealMethod"></param>
	public void ShowDialogOneBtn(string info, DialogDelegate dealMethod = null, string titleStr = "提示",string btnInfo = "", bool enableBtn = true)
    {
        gameObject.SetActive(true);
        dialogBtnEvent = dealMethod;
        if (labTitle != null)
        {
            labTitle.text = titleStr;
        }
        labMsg.text = info;
        // An empty btnInfo keeps the current label text and color; otherwise the label is white
        // when enabled and red when not.
        if (btnInfo != string.Empty)
        {
            labBtn.text = btnInfo;
            labBtn.color = enableBtn ? Color.white : Color.red;
        }
        _showOneBtn();
    }

    /// <summary>
    /// 显示一个按钮
    /// </summary>
    /// <param name="isShow"></param>
    private void _showOneBtn(bool isShow = true)
    {
        if (objOneBtn != null)
        {
            objOneBtn.SetActive(isShow);
        }
        if (objTwoBtn != null)
        {
            objTwoBtn.SetActive(!isShow);
        }
    }
}
