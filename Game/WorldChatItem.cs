/*
 * One message row in world chat. SetInfo fills the row from a message record and colors it by
 * kind: official, sent by the local player, or sent by someone else. Tapping the background or
 * head frame of another player's message opens that player's info panel and requests their details
 * by the stored playerId. The chat panel reads GetBgHeight to stack rows, and reads chatIndex to
 * order and page messages.
 */
using UnityEngine;

public class WorldChatItem : MonoBehaviour {
    public GameObject ObjIsVip;
    public UISprite SprHeadFrame;
    public UITexture TexHead;
    public UILabel LabName;
    public UILabel LabInfo;
    public UISprite SprBg;
    public int playerId;
    /// <summary>
    /// Copied from the message so the chat panel can compare and page by it.
    /// </summary>
    public int chatIndex;
    void Start() {
        UIEventListener.Get(SprBg.gameObject).onClick = _showPeopleInfo;
        Main.monoTool.AddBtnSound(SprBg.gameObject, "Sound/ButtonDown");
        // The head frame is optional. Rows without it only react to taps on the background.
        if (SprHeadFrame != null) {
            UIEventListener.Get(SprHeadFrame.gameObject).onClick = _showPeopleInfo;
            Main.monoTool.AddBtnSound(SprHeadFrame.gameObject, "Sound/ButtonDown");
        }
    }
    void _showPeopleInfo(GameObject obj) {
        if (Input.touchCount < 2) {
            Main.sound.PlayBtnAudio();
            // Tapping your own message or an official one (playerId 0) does nothing.
            if (playerId != 0 && Main.data.character.ID != playerId) {
                Main.scene.ui.PlayerInfo.gameObject.SetActive(true);
                Main.data.friends.isShowControlFriend = true;
                Main.cmd.character.PlayerDetailInfo(playerId);
            }
        }
    }
    /// <summary>
    /// The background sprite's height is the row height that the chat panel uses for spacing.
    /// </summary>
    public int GetBgHeight() {
        return SprBg.height;
    }
    public void SetInfo(VALBEZA.WeChatLink chatInfo) {
        chatIndex = chatInfo.index;
        // Official messages (type 0) store playerId 0, so tapping them opens nothing. They also
        // show a fixed name and hide the head frame.
        if (chatInfo.type == 0) {
            playerId = 0;
            if (LabName != null) {
                LabName.text = string.Format("[FF0000]{0}[-]", Main.config.language.GetInfoByIndex(39021));
            }
            SprBg.color = new Color(0.745f, 0.557f, 0.494f);
            if (SprHeadFrame != null) {
                SprHeadFrame.gameObject.SetActive(false);
            }
        } else {
            playerId = chatInfo.playerId;
            // The local player's own messages get a different background color and a localized
            // name in place of the sender's name.
            if (chatInfo.playerId == Main.data.character.ID) {
                SprBg.color = new Color(0.639f, 0.709f, 0.541f);
            } else {
                SprBg.color = new Color(0.506f, 0.608f, 0.659f);
            }
            if (LabName != null) {
                if (chatInfo.playerId != Main.data.character.ID) {
                    LabName.text = string.Format("{0}", chatInfo.name);
                } else {
                    LabName.text = Main.config.language.GetInfoByIndex(39098);
                }
            }
            if (SprHeadFrame != null) {
                // The frame sprite is chosen from the sender's PvP points, and the frame is shown
                // again in case this row had been set as official before.
                SprHeadFrame.spriteName = Main.config.fightModel.GetStageScoreInfo(chatInfo.playerPVPPoint).headFrame;
                SprHeadFrame.gameObject.SetActive(true);
            }
            if (TexHead != null) {
                TexHead.mainTexture = Main.netResource.GetImageFromAB(chatInfo.playerIcon);
            }
        }
        LabInfo.text = chatInfo.content;
        if (ObjIsVip != null) {
            // The VIP marker shows for any nonzero VIP level.
            ObjIsVip.SetActive(chatInfo.playerVipLevel != 0);
        }
    }
}
