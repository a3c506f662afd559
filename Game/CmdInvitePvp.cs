/*
 * Runs the friend PvP invite exchange with the server. Outgoing invite, cancel, response and ready
 * requests are each wrapped in a Message, serialized and sent through the current login service,
 * and the Rt* handlers react to the server's replies. Handlers update whichever scene is loaded:
 * the main UI's friends page, or an invite dialog in the PvE fight scene. When neither scene
 * exists they store state instead, putting the pending notify in inviteNotify and a prepare flag
 * in isFromPvp. _initData clears that state along with cancelStatus, which outside code reads and
 * resets through its getter and setter.
 */
using ProtocolClient;
using UnityEngine;

public class CmdInvitePvp : CmdBase
{
    /// <summary>
    /// Holds an incoming invite only when it arrived while neither the main UI nor the PvE fight
    /// scene was loaded, so other code can show it later. It is cleared by each new invite and by
    /// each cancel.
    /// </summary>
    public ProtocolClient.SC_PvPInviteNotify inviteNotify;
    /// <summary>
    /// Set by RtPvpCancel to 1 when cancel result 0 names this character as target, and to 2 for
    /// results 2 or 3 aimed at someone else. It returns to 0 through _initData, PvpInviteReady, and
    /// cancels handled in the PvE scene.
    /// </summary>
    private int cancelStatus;
    /// <summary>
    /// Set true when the prepare reply arrives with no UI or PvE scene to update. It is cleared by
    /// RtInviteFriendPvp and _initData.
    /// </summary>
    private bool isFromPvp;

    public void InviteFriendPvp(int playerId)
    {
        // Resets local invite state before sending, so cancel or prepare state left from an
        // earlier invite can't carry into this one.
        _initData();
        var _buff = new CS_PvPInvite();
        _buff.playerId = playerId;
        var _msg = new Message(_buff);
        var _buffData = _msg.ToBytes();
        NetService.LoginService.CurrentService().SendCmd(_buffData);
    }

    public void RtInviteFriendPvp(SC_PvPInvite buff)
    {
        SetIsFromPvp(false);
        SceneUi sceneUi = Main.scene.ui;

        if (sceneUi != null)
        {
            ConfigLanguage language = Main.config.language;

            string str = string.Empty;
            // Maps failure codes -1 to -4 to localized messages. Any other nonzero code leaves str
            // empty, yet the dialog is still hidden and an alert is shown.
            if(buff.result == -1)
                str = language.GetInfoByIndex(39033);
            else if (buff.result == -2)
                str = language.GetInfoByIndex(39034);
            else if (buff.result == -3)
                str = language.GetInfoByIndex(39035);
            else if (buff.result == -4)
                str = language.GetInfoByIndex(39029);

            // Zero is success and leaves the invite dialog open. When the main UI scene isn't
            // loaded, nothing happens at all.
            if (buff.result != 0)
            {
                sceneUi.pageFriends.InviteDialog.HidePanel();
                Main.tips.AlertTip(str, null, "提示");
            }
        }
    }

    public void InviteCancel()
    {
        var _buff = new CS_PvPInviteCancel();
        var _msg = new Message(_buff);
        var _buffData = _msg.ToBytes();
        NetService.LoginService.CurrentService().SendCmd(_buffData);
    }

    public void DealInvite(int dealType)
    {
        var _buff = new CS_PvPInviteResponse();
        // dealType is narrowed to sbyte. RtPvpNotity passes 2 here to answer invites automatically
        // while a match search is running.
        _buff.response = (sbyte)dealType;
        var _msg = new Message(_buff);
        var _buffData = _msg.ToBytes();
        NetService.LoginService.CurrentService().SendCmd(_buffData);
    }

    public void RtPvpCancel(SC_PvPInviteCancel buff)
    {
        // Any cancel drops a stored notify, so a later scene load won't show an invite that no
        // longer exists.
        inviteNotify = null;
        Debug.Log("pvp invite cancel");

        string str = string.Empty;
        ConfigLanguage language = Main.config.language;
        // The message depends on the result code and on whether targetId is the local character.
        // Result 0 speaks only to the target, results 2 to 4 only to the other side, and result 1
        // to both. Unlisted codes produce no message but still hide the dialog.
        if (buff.result == 0)
        {
            if (buff.targetId == Main.data.character.ID)
            {
                str = language.GetInfoByIndex(39027);
                cancelStatus = 1;
            }
        } 
        else if (buff.result == 1)
        {
            str = language.GetInfoByIndex(39028);
        }
        else if (buff.result == 2)
        {
            if (buff.targetId != Main.data.character.ID)
            {
                str = language.GetInfoByIndex(39030);
                cancelStatus = 2;
            }
        }
        else if (buff.result == 3)
        {
            if (buff.targetId != Main.data.character.ID)
            {
                str = language.GetInfoByIndex(39027);
                cancelStatus = 2;
            }
        }
        else if (buff.result == 4)
        {
            if (buff.targetId != Main.data.character.ID)
            {
                str = language.GetInfoByIndex(39034);
            }
        }

        // Only one scene's dialog is hidden. When neither UI nor PvE scene is loaded, the cancel
        // status set above stays and no alert appears.
        if (Main.scene.ui != null)
        {
            Main.scene.ui.pageFriends.InviteDialog.HidePanel(); 
            if(!string.IsNullOrEmpty(str)) 
                Main.tips.AlertTip(str, null, "提示");
        }
        else if (Main.scene.fightPVE != null)
        {
            // In the PvE scene the cancel status set above is discarded immediately.
            cancelStatus = 0;
            Main.scene.fightPVE.inviteDia.HidePanel();
            if (!string.IsNullOrEmpty(str))
                Main.tips.AlertTip(str, null, "提示");
        }
    }

    private void _initData()
    {
        inviteNotify = null;
        cancelStatus = 0;
        isFromPvp = false;
    }

    public void RtPvpNotity(SC_PvPInviteNotify buff)
    {
        // Clears any earlier invite state, including a previously stored notify, before handling
        // this one.
        _initData();
        if (Main.scene.ui != null)
        {
            // While the PvP page is matchmaking, the invite is answered automatically with
            // response 2 and no dialog is shown.
            if (Main.scene.ui.pagePvp.IsPvpMatch()){
                DealInvite(2); //onUiPvp
                return;
            }
            UIInviteDialog diaInvite = Main.scene.ui.pageFriends.InviteDialog;
            // The dialog is switched with SetInfo(3) before its confirm child receives the
            // inviter; the PvE branch below follows the same order.
            diaInvite.SetInfo(3);
            DiaInviteConfirm confirm = diaInvite.ObjInviteConfirm.GetComponent<DiaInviteConfirm>();
            confirm.SetInfo(buff.inviter);
        } 
        else if (Main.scene.fightPVE != null)
        {
            // The PvE scene has no built-in invite dialog, so one is instantiated from the
            // UIInviteDia prefab under the object tagged UIRoot. It is stored on the fight scene,
            // where RtPvpCancel and RtPvpPrepare later look for it.
            GameObject obj = Main.netResource.GetPrefab("UIInviteDia");
            obj = NGUITools.AddChild(GameObject.FindGameObjectWithTag("UIRoot"), obj);
            Main.scene.fightPVE.inviteDia = obj.GetComponent<UIInviteDialog>();
            Main.scene.fightPVE.inviteDia.SetInfo(3);
            Main.scene.fightPVE.inviteDia.ObjInviteConfirm.GetComponent<DiaInviteConfirm>().SetInfo(buff.inviter);
        }
        else
        {
            inviteNotify = buff;
        }
    }

    public void PvpInviteReady()
    {
        // Sending ready clears cancelStatus, so a cancel recorded earlier doesn't persist past
        // this point.
        cancelStatus = 0;
        var _buff = new CS_PvPInviteReady();
        var _msg = new Message(_buff);
        var _buffData = _msg.ToBytes();
        NetService.LoginService.CurrentService().SendCmd(_buffData);
    }

    public void RtPvpPrepare(SC_PvPInvitePrepare buff)
    {
        if (Main.scene.ui != null)
        {
            Main.scene.ui.pageFriends.InviteDialog.SetInfo(4);
        }
        else if (Main.scene.fightPVE != null)
        {
            // Requires fightPVE.inviteDia to exist already; RtPvpNotity creates it when the invite
            // arrives in this scene.
            Main.scene.fightPVE.inviteDia.SetInfo(4);
        }
        else
        {
            isFromPvp = true;
        }
    }

    public int GetCancelStatus()
    {
        return cancelStatus;
    }

    public void SetCancelStatus(int cancelStatus)
    {
        this.cancelStatus = cancelStatus;
    }

    public bool GetIsFromPvp()
    {
        return isFromPvp;
    }

    public void SetIsFromPvp(bool isFromPvp)
    {
        this.isFromPvp = isFromPvp;
    }

    public void RtPvpReady(SC_PvPInviteReady buff)
    {
        Debug.Log("ready");
    }
}
