/*
 * One reward slot in the offer-reward list. SetInfo stores the index, shows the count and picks an
 * icon. A click with fewer than two touches selects this slot when the mission list allows a
 * refresh, and shows an alert otherwise.
 */
using UnityEngine;

public class OfferRewardTaskItem : MonoBehaviour
{
    public int ItemIndex;
    public UILabel LabCount;
    public UISprite SprItemIcon;
    public GameObject ObjItemClick;

    private VALBEZA.MissionReward m_Reward;

    public UISprite SprSoulFrame;

    void Start()
    {
        BaseUiPanel.SetBtnBaseInfo(ObjItemClick, true);

        UIEventListener.Get(ObjItemClick).onClick = _itemClick;
    }

    public void SetInfo(VALBEZA.RewardItem reward)
    {
        ItemIndex = reward.index;
        LabCount.text = reward.rewardCount.ToString();

        _setObjIcon(reward.rewardId);
    }

    /// <summary>
    /// Soul types 1 and 2 take the icon from the goods config resID and show a frame by quality.
    /// Any other type uses the reward ID itself as the sprite name and hides the frame.
    /// </summary>
    private void _setObjIcon(int rewardId)
    {
        int soulType = DataBag.GetSoulType(rewardId);

        int resId = rewardId;

        if (soulType == 1 || soulType == 2)
        {
            DefGoods.GoodsData goodsData = Main.config.goods.GetGoodsData(rewardId);
            resId = goodsData.resID;

            SprSoulFrame.gameObject.SetActive(true);
            SprSoulFrame.spriteName = DataBag.GetSoulFrameByQuality(goodsData.quality);
        }
        else
        {
            SprSoulFrame.gameObject.SetActive(false);
        }

        SprItemIcon.spriteName = resId.ToString();
        SprItemIcon.MakePixelPerfect();
        // The sprite is first set to its native size. The all-powerful soul is then scaled to
        // width 50.
        if (rewardId == DataBag.ALL_POWERFUL_SOUL)
        {
            MonoTool.SetSprByWidth(50, SprItemIcon);
        }
        SprItemIcon.gameObject.SetActive(true);
    }

    private void _itemClick(GameObject obj)
    {
        if (Input.touchCount < 2)
        {
            Main.sound.PlayBtnAudio();
            // On success, the mission UI is hidden through ShowMissionUI(false) and this slot's
            // index becomes the current reward selection.
            if (Main.data.mission.IsCanFresh())
            {
                UiOfferReward offerReward = Main.scene.ui.pagePvp.OfferReward;
                offerReward.offerRewardDetail.ShowMissionUI(false);
                Main.data.mission.CurSelectRewardId = ItemIndex;                
            }
            else
            {
                Main.tips.AlertTip(Main.config.language.GetInfoByIndex(51038), null, "提示");
            }
        }
    }
}
