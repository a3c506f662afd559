/*
 * Popup for the special lottery: the detail button unlocks it in the shop and the close button
 * opens it there. After any single-touch click the popup requests fresh lottery info and destroys
 * itself.
 */
using UnityEngine;

public class UiOpenSpecialLottery : BaseUiPanel {

    public override void ClickEvent(GameObject obj) {
        if (Input.touchCount < 2) {
            Main.sound.PlayBtnAudio();
            switch (obj.name) {
                case "btnSeeDetail":
                    Main.scene.ui.pageShop.UnlockSpecialLottery();
                    break;

                case "btnClose":
                    Main.scene.ui.pageShop.OpenSpecialLottery(true);
                    break;

                default:
                    break;
            }

            Main.cmd.lottery.GetSpecialLotteryInfo();
            NGUITools.Destroy(this.gameObject);
        }
    }
}
