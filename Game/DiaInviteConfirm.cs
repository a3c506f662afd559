/*
 * Shows an incoming invite with the inviter's name, icon and a head frame chosen from their pvp
 * points, and handles the response buttons. SetInfo must run first, because it stores the player
 * id that the icon click uses to request player details. Refusing sends one response and closes
 * the dialog. Accepting sends the other response and switches the dialog to another state with
 * SetInfo(4).
 */
using UnityEngine;
using VALBEZA;

public class DiaInviteConfirm : MonoBehaviour
{
    public UILabel LabPlayerName;
    public UITexture TexIcon;
    public UISprite SprFrame;
    private int playerId;

    public UIEventListener[] eventListeners;

    void Start()
    {
        for (int i = 0, iMax = eventListeners.Length; i < iMax; ++i)
        {
            eventListeners[i].onClick = _objClick;
            Main.monoTool.AddBtnSound(eventListeners[i].gameObject, "Sound/ButtonDown");
        }
    }

    private void _objClick(GameObject obj)
    {
        // The dialog is looked up before the touch check, from the main UI when it exists and from
        // the fight scene otherwise.
        UIInviteDialog dia;
        if (Main.scene.ui != null)
        {
            dia = Main.scene.ui.pageFriends.InviteDialog;
        }
        else
        {
            dia = Main.scene.fightPVE.inviteDia;      
        }
        if (Input.touchCount < 2)
        {
            Main.sound.PlayBtnAudio();
            switch (obj.name)
            {
                case "BtnRefuse":
                    Main.cmd.invitePvp.DealInvite(1);
                    dia.HidePanel();
                    break;
                case "BtnAccept":
                    Main.cmd.invitePvp.DealInvite(0);
                    dia.SetInfo(4);
                    break;
                case "PlayerIcon":
                    // The info panel lives on Main.scene.ui, which the fight scene lacks, so there
                    // the icon does nothing.
                    if (Main.scene.ui == null)
                        break;
                    Main.scene.ui.PlayerInfo.gameObject.SetActive(true);
                    Main.data.friends.isShowControlFriend = false;
                    Main.cmd.character.PlayerDetailInfo(playerId);
                    break;
                default:
                    break;
            }
        }
    }
    public void SetInfo(Role role)
    {
        LabPlayerName.text = role.name;
        TexIcon.mainTexture = Main.netResource.GetImageFromAB(role.iconId);
        // The frame sprite name comes from the score table row that matches the role's pvp points.
        SprFrame.spriteName = Main.config.fightModel.GetStageScoreInfo(role.pvpPoint).headFrame;

        playerId = role.id;
    }
}
