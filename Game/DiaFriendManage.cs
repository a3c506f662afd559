/*
 * Drives the add-friend panel in two steps: a search view where the player types a name, and a
 * confirm view that shows the found player's icon and name. The search button sends a
 * friend-management request with the typed name. ShowFindInfo receives a FriendLink, stores its
 * player id and switches to the confirm view, and the confirm button then sends a second request
 * with that id. The dialog to close is looked up on each click, from the main UI or from the fight
 * scene.
 */
using UnityEngine;
using VALBEZA;

public class DiaFriendManage : MonoBehaviour
{
    public UIEventListener [] eventListeners;
    // class ItemInfo
    public UILabel LabTitle;
    public UITexture TexIcon;
    public UISprite SprFrame;
    public UILabel LabPlayerName;
    // class Friend
    public UIInput InputPlayerName;
    public UILabel LabFindError;
    public GameObject ObjFindFriend;
    public GameObject ObjConfirmFriend;
    
    /// <summary>
    /// Id of the player last shown by ShowFindInfo, which the confirm request sends; it stays 0
    /// until a search result has arrived.
    /// </summary>
    private int playerId;
    
    void Start()
    {
        for (int i = 0; i < eventListeners.Length; i++)
        {
            Main.monoTool.AddBtnSound(eventListeners[i].gameObject, "Sound/ButtonDown");
            eventListeners[i].onClick = _objClick;
        }
    }
    void OnEnable()
    {
        // Selecting the input on enable puts focus on the name field whenever the panel appears.
        InputPlayerName.isSelected = true;
    }
    public void ShowFindFriend()
    {
        gameObject.SetActive(true);
        ObjFindFriend.SetActive(true);
        ObjConfirmFriend.SetActive(false);
        // Clears the error and the typed name left from any previous search.
        LabFindError.text = string.Empty;
        InputPlayerName.value = string.Empty;

        LabTitle.text = Main.config.language.GetInfoByIndex(39031);
    }
    void _showConfirmFriend()
    {
        ObjFindFriend.SetActive(false);
        ObjConfirmFriend.SetActive(true);
        LabTitle.text = Main.config.language.GetInfoByIndex(39032);
    }
    public void ShowFindInfo(FriendLink friendInfo)
    {
        TexIcon.mainTexture = Main.netResource.GetImageFromAB(friendInfo.iconid);
        LabPlayerName.text = friendInfo.name;
        playerId = friendInfo.playerid;
        _showConfirmFriend();
    }
    public int GetFindFriendId()
    {
        return playerId;
    }
    public void ShowFindError(string errStr)
    {
        LabFindError.text = errStr;
    }
    private void _objClick(GameObject obj)
    {
        if (Input.touchCount < 2)
        {
            Main.sound.PlayBtnAudio();

            UIInviteDialog dia;
            if (Main.scene.ui != null)
            {
                dia = Main.scene.ui.pageFriends.InviteDialog;
            }
            else
            {
                dia = Main.scene.fightPVE.inviteDia;
            }
            switch (obj.name)
            {
                case "BtnAddFriend":
                    // An empty name sends nothing and shows an error text instead.
                    if (!string.IsNullOrEmpty(InputPlayerName.value))
                    {
                        Main.cmd.friendChat.ManageFriend(2, 0, InputPlayerName.value, null);
                    }
                    else
                    {
                        ShowFindError(Main.config.language.GetInfoByIndex(39049));
                    }
                    break;
                case "BtnAddFriendConfirm":
                    // The confirm request sends the stored id with an empty name, the reverse of
                    // the search request, then shows a tip and closes the dialog straight away.
                    Main.cmd.friendChat.ManageFriend(3,playerId,string.Empty, null);
                    string str = Main.config.language.GetInfoByIndex(39020);
                    Main.tips.AlertTip(str, null, "提示");
                    dia.HidePanel();
                    break;
                case "BtnClose":
                    dia.HidePanel();
                    break;
            }
        }
    }
}
