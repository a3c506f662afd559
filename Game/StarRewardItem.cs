/*
 * A star-reward list entry: SetInfo fills the labels from a RewardStar record and puts the button
 * in one of three states, and a click on the enabled button claims the reward. Start wires the
 * click handler and button sound. itemId stays -1 until SetInfo runs, and the click handler checks
 * it.
 */
using UnityEngine;

public class StarRewardItem : MonoBehaviour
{
    public UILabel labStarCount;
    public UILabel labRewardCount;
    public UILabel labBtn;
    public UISprite btnBg;

    public int itemId = -1;

    void Start()
    {
        btnBg.GetComponent<UIEventListener>().onClick = _btnClick;
        Main.monoTool.AddBtnSound(btnBg.gameObject, "Sound/ButtonDown");
    }
    void _btnClick(GameObject obj)
    {
        // Clicks are ignored while two or more fingers touch the screen.
        if (Input.touchCount >= 2)
        {
            return;
        }
        Main.sound.PlayBtnAudio();
        if (itemId != -1)
        {
            // The gold amount is read back from the label SetInfo wrote, so that label must hold a
            // plain integer or int.Parse throws.
            int addGoldCount = int.Parse(labRewardCount.text);
            Main.data.bag.AddGold(addGoldCount);
            Main.scene.ui.SetGoldEffect(addGoldCount, null);
            // The claim is sent with 1 as the first argument and the index narrowed to short, then
            // the panel closes.
            Main.cmd.chapter.GetChapterAward(1, (short)itemId);
            Main.scene.ui.topBar.starReward.ClickClose(null);
        }
    }
    public void SetInfo(VALBEZA.RewardStar rewardStar)
    {
        ConfigLanguage lang = Main.config.language;
        itemId = rewardStar.index;
        labStarCount.text = string.Format("{0}{1}", lang.GetInfoByIndex(30113), rewardStar.starCount);
        labRewardCount.text = rewardStar.rewardcount.ToString();
        // When getreward is -1, the button shows text 1037 and its sprite and collider are turned
        // off.
        if (rewardStar.getreward == -1)
        {
            labBtn.text = lang.GetInfoByIndex(1037);
            btnBg.enabled = false;
            btnBg.GetComponent<BoxCollider>().enabled = false;
        }
        else 
        {
            int battleStarCount = Main.data.chapter.GetBattleStarCount();
            // Otherwise the button is clickable only when the player's battle stars reach
            // starCount; for example, 12 stars against 15 leaves it disabled with text 1038.
            if (battleStarCount < rewardStar.starCount)
            {
                labBtn.text = lang.GetInfoByIndex(1038);
                btnBg.enabled = false;
                btnBg.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                labBtn.text = lang.GetInfoByIndex(1039);
                btnBg.enabled = true;
                btnBg.GetComponent<BoxCollider>().enabled = true;
            }
        }
    }
}
