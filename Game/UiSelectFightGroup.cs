/*
 * Lets the player pick one of several skill and equipment group pages before an invited PvP match,
 * and send ready or cancel. A group button's page number comes from the last character of its
 * name. That number is stored as the character's current page and sent to the server, and then the
 * skill and equipment views and the selection marker are refreshed. Ready and cancel update the
 * invite dialog in whichever scene is loaded: the UI scene when Main.scene.ui exists, otherwise
 * the PvE fight scene.
 */
using UnityEngine;

public class UiSelectFightGroup : MonoBehaviour {
	
	#region Public
	public UISprite SprSelect;
    public DiaSkillGroup skillGroup;
    public DiaEquipGroup equipGroup;
    public UIEventListener[] clickListeners;
    #endregion
    void Start() {
        for (int i = 0, iMax = clickListeners.Length; i < iMax; ++i) {
            clickListeners[i].onClick = _objClick;
            Main.monoTool.AddBtnSound(clickListeners[i].gameObject, "Sound/ButtonDown");
        }
    }
    void _objClick(GameObject obj) {
        if (Input.touchCount < 2) {
            Main.sound.PlayBtnAudio();
            // Group buttons must have names ending in one digit. "BtnGroup2" gives page 2, and
            // int.Parse throws if the last character is not a digit.
            if (obj.name.Contains("BtnGroup")) {
                int groupIndex = int.Parse(obj.name.Substring(obj.name.Length - 1, 1));
                Main.data.character.currentPage = (sbyte)groupIndex;
                skillGroup.SetInfo();
                equipGroup.SetInfo();
                Main.cmd.character.AvatarSetChange((sbyte)groupIndex);
                //更新界面
                ShowCurPageInfo();
            } else {
                switch (obj.name) {
                    case "BtnStart":
                        //准备就绪
                        if (Main.scene.ui != null) {
                            // The invite dialog is reached through the UI scene when it exists,
                            // otherwise through the PvE fight scene.
                            Main.scene.ui.pageFriends.InviteDialog.SetInfo(2);
                        } else {
                            Main.scene.fightPVE.inviteDia.SetInfo(2);
                        }
                        Main.cmd.invitePvp.PvpInviteReady();
                        break;
                    case "BtnCancel":
                        Main.cmd.invitePvp.InviteCancel();
                        if (Main.scene.ui != null) {
                            Main.scene.ui.pageFriends.InviteDialog.HidePanel();
                        } else {
                            Main.scene.fightPVE.inviteDia.HidePanel();
                        }
                        break;
                }
            }
        }
    }
    /// <summary>
    /// The marker moves 100 units per page from x = -100, so page 0 sits at -100 and page 2 at 100.
    /// </summary>
    public void ShowCurPageInfo() {
        int curIndex = Main.data.character.currentPage;
        SprSelect.transform.localPosition = new Vector3(-100 + curIndex * 100, 87, 0);
        skillGroup.SetInfo();
        equipGroup.SetInfo();
    }
}
