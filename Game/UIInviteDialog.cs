/*
 * Shows one invite sub-dialog chosen by an EInviteType value and runs a mask and scale tween
 * whenever the dialog is shown or hidden. SetInfo activates the GameObject, which triggers
 * OnEnable to play the tween and create a mask. HidePanel deactivates it, so OnDisable hides that
 * mask and rewinds the tween.
 */
using UnityEngine;
using DWRPCDefine;

public class UIInviteDialog : MonoBehaviour {

    public GameObject ObjSelectGroup;
    public GameObject ObjDiaCommon;
    public GameObject ObjInviteWait;
    UiMask uiMask;
    public GameObject ObjInviteConfirm;

    public void SetInfo(int showType)
    {
        // Hiding these panels first leaves only the one picked below visible; an unmatched type
        // shows the dialog with all three hidden.
        _resetDia();
        gameObject.SetActive(true);
        switch (showType)
        {
            case (int)EInviteType.FIND_FRIEND:
                ObjDiaCommon.SetActive(true);
                ObjDiaCommon.GetComponent<DiaCommon>().ShowFindFriend();
                break;
            case (int)EInviteType.INVITE_FRIEND:
                ObjDiaCommon.SetActive(true);
                ObjDiaCommon.GetComponent<DiaCommon>().ShowInviteWait();
                break;
            case (int)EInviteType.INVITE_CONFIRM:
                ObjInviteConfirm.SetActive(true);
                Main.tips.HideDialog();
                break;
            case (int)EInviteType.INVITE_SHOW_GROUP:
                ObjSelectGroup.SetActive(true);
                ObjSelectGroup.GetComponent<UiSelectFightGroup>().ShowCurPageInfo();
                break;
            default:
                break;
        }
    }

    void OnEnable()
    {
        transform.GetChild(0).GetComponent<TweenScale>().PlayForward();
        // OnDisable relies on this stored mask, which is replaced on every enable.
        uiMask = Main.tips.CreateMask(transform.parent.gameObject);
        uiMask.ShowMaskPanel(gameObject.GetComponent<UIPanel>());
    }

    void OnDisable()
    {
        uiMask.HideMaskPanel();
        Transform childTrans = transform.GetChild(0);
        // Resetting to 0.9 scale and rewinding the tween makes the next OnEnable replay it from
        // the start.
        childTrans.localScale = Vector3.one * 0.9f;
        childTrans.GetComponent<TweenScale>().ResetToBeginning();
    }

    void _resetDia()
    {
        ObjDiaCommon.SetActive(false);
        ObjSelectGroup.SetActive(false);
        ObjInviteConfirm.SetActive(false);
    }

    public void HidePanel()
    {
        gameObject.SetActive(false);
    }
}
