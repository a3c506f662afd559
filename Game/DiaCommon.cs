/*
 * Controls the invite dialog's shared area: it swaps between an invite-wait view and the
 * friend-search view and handles the cancel-invite button. OnEnable re-arms the cancel button each
 * time the object is shown, and SetCanotClick disables it. The click handler sends the cancel
 * command and closes whichever invite dialog exists, the one on the main UI or the one in the
 * fight scene.
 */
using UnityEngine;

public class DiaCommon : MonoBehaviour
{
    public DiaFriendManage friendManage;
    public GameObject ObjInviteWait;
    public UIEventListener [] objClickListeners;
    public GameObject ObjCancelInvite;

    void OnEnable()
    {
        // Undoes the collider and sprite changes that SetCanotClick may have made, so a reopened
        // dialog starts with a usable cancel button.
        ObjCancelInvite.GetComponent<BoxCollider>().enabled = true;
        ObjCancelInvite.GetComponent<UISprite>().spriteName = "hongsebutxiao";
    }
    void Start()
    {
        for (int i = 0; i < objClickListeners.Length; i++)
        {
            Main.monoTool.AddBtnSound(objClickListeners[i].gameObject, "Sound/ButtonDown");
            objClickListeners[i].onClick = _objClick;
        }
    }
    private void _objClick(GameObject obj)
    {
        // Clicks made during a multi-touch are ignored.
        if (Input.touchCount < 2)
        {
            Main.sound.PlayBtnAudio();
            switch (obj.name)
            {
                case "BtnCancelInvite":
                    Main.cmd.invitePvp.InviteCancel();
                    // When there is no main UI, the invite dialog belongs to the fight scene.
                    if (Main.scene.ui != null)
                    {
                        Main.scene.ui.pageFriends.InviteDialog.HidePanel();
                    }
                    else
                    {
                        Main.scene.fightPVE.inviteDia.HidePanel();
                    }
                    break;
                default:
                    break;
            }
        }
    }

    public void ShowInviteWait()
    {
        ObjInviteWait.SetActive(true);
        friendManage.gameObject.SetActive(false);
    }

    public void ShowFindFriend()
    {
        friendManage.gameObject.SetActive(true);
        ObjInviteWait.SetActive(false);

        // Resetting the search fields and the title is left to the friend panel.
        friendManage.ShowFindFriend();
    }

    public void SetCanotClick()
    {
        ObjCancelInvite.GetComponent<BoxCollider>().enabled = false;
        ObjCancelInvite.GetComponent<UISprite>().spriteName = "xiaobuthui";
    }
}
