/*
 * Renders one chat line as either the player's own bubble or the other party's bubble, and keeps
 * only one of the two layouts active. The overload that takes chat data picks the side by
 * comparing the message target with the logged-in character, then passes the resolved name and
 * text to the string overload.
 */
using UnityEngine;
using VALBEZA;

public class ChatInfoItem : MonoBehaviour
{
    public GameObject ObjOurSide;
    public GameObject ObjOtherSide;

    public UISprite SprOurBg;
    public UILabel LabOurPlayerName;
    public UILabel LabOurChatInfo;

    public UISprite SprOtherBg;
    public UILabel LabOtherPlayerName;
    public UILabel LabOtherChatInfo;

    /// <summary>
    /// Reports the height of whichever bubble background is active, so it gives the right side only
    /// after SetInfo has picked one.
    /// </summary>
    public int GetItemBgHeight()
    {
        if (ObjOurSide.activeInHierarchy)
        {
            return SprOurBg.height;
        }
        return SprOtherBg.height;
    }
    public void SetInfo(string playerName, string chatInfo, bool isOurSide)
    {
        ObjOurSide.SetActive(isOurSide);
        ObjOtherSide.SetActive(!isOurSide);
        if (isOurSide)
        {
            LabOurPlayerName.text = playerName;
            LabOurChatInfo.text = chatInfo;
        }
        else
        {
            LabOtherPlayerName.text = playerName;
            LabOtherChatInfo.text = chatInfo;
        }
    }
    public void SetInfo(string otherSideName, DataFriends.ChatInfo chatInfo)
    {
        string setPlayerName = otherSideName;
        bool isOurSide = false;
        int playerId = Main.data.character.ID;

        // A message aimed at the current character came from the other party, so it goes on the
        // other side with the supplied name; any other message is treated as sent by the player
        // and shows the character's own name.
        if (chatInfo.targetId == playerId)
        {
            isOurSide = false;
            setPlayerName = otherSideName;
        }
        else
        {
            isOurSide = true;
            setPlayerName = Main.data.character.name;

        }
        SetInfo(setPlayerName, chatInfo.chatInfo, isOurSide);
        gameObject.SetActive(true);
    }
}
