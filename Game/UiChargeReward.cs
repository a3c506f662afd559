/*
 * Popup with two tabs: cumulative charge rewards and time-limited rewards. ShowInfo fills the tab
 * remembered in currentType and shows the second tab button only when the player has
 * limited-reward data, then activates the popup. OnEnable adds a mask behind it and plays the
 * scale tween. ClosePanel rewinds the tween and hides both the mask and the popup. Clicks from all
 * listeners are routed by the clicked object's name.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiChargeReward : MonoBehaviour
{
    private enum openType
    {
        TAB_CHARG_EREWARD = 1,     //累计充值礼包
        TAB_LIMIT_REWARD,      //时效礼包
    }
    /// <summary>
    /// Kept between opens, so reopening shows the last chosen tab.
    /// </summary>
    private openType currentType = openType.TAB_CHARG_EREWARD;


    private UiMask uiMask;
    public UIEventListener[] clickListeners;

    // 充值奖励
    public ChargeReward chargeReward;
    // 限时奖励
    public ChargeRewardByTime rewardByTime;

    /// <summary>
    /// tab切换
    /// </summary>
    public GameObject[] toggleArray;


    // 显示动画
    public TweenScale tweenScale;
    private void OnEnable()
    {
        // A new mask is created on each enable; ClosePanel hides the one from the latest enable.
        uiMask = Main.tips.CreateMask(Main.scene.ui.uiRoot.gameObject);
        uiMask.ShowMaskPanel(gameObject.GetComponent<UIPanel>());

        tweenScale.enabled = true;
    }

    private void Start()
    {
        for (int i = 0, end = clickListeners.Length; i < end; i++)
        {
            clickListeners[i].onClick = _objClick;
            Main.monoTool.AddBtnSound(clickListeners[i].gameObject, "Sound/ButtonDown");
        }
    }

    // 打开信息界面
    public void ShowInfo()
    {
        chargeReward.SetInfo();

        bool isHaveItem = Main.data.character.IsChargeRewardLimitHaveData();
        toggleArray[1].SetActive(isHaveItem);

        if (currentType == openType.TAB_CHARG_EREWARD)
        {
            chargeReward.SetInfo();
        }
        else
        {
            rewardByTime.SetInfo();
        }

        gameObject.SetActive(true);
    }

    // 关闭充值界面
    public void ClosePanel()
    {
        // Sets the scale to 0.9 and rewinds the tween so the next OnEnable plays it from the
        // start.
        tweenScale.transform.localScale = Vector3.one * 0.9f;
        tweenScale.ResetToBeginning();

        uiMask.HideMaskPanel();
        gameObject.SetActive(false);
    }

    private void _objClick(GameObject obj)
    {
        if (Input.touchCount < 2)
        {
            Main.sound.PlayBtnAudio();
            // Object names must match exactly: BtnClose, TabChargeReward or TabLimitReward. Any
            // other name does nothing, and clicking the tab that is already current does nothing
            // too.
            switch (obj.name)
            {
                case "BtnClose":
                    ClosePanel();
                    break;
                case "TabChargeReward":
                    if (currentType != openType.TAB_CHARG_EREWARD)
                    {
                        currentType = openType.TAB_CHARG_EREWARD;
                        _toggleSelect(obj);
                        chargeReward.gameObject.SetActive(true);
                        chargeReward.SetInfo();
                    }
                    break;
                case "TabLimitReward":
                    if (currentType != openType.TAB_LIMIT_REWARD)
                    {
                        currentType = openType.TAB_LIMIT_REWARD;
                        _toggleSelect(obj);
                        rewardByTime.gameObject.SetActive(true);
                        rewardByTime.SetInfo();
                    }
                    break;
                default:
                    break;
            }
        }
    }

    private void _toggleSelect(GameObject obj)
    {
        // Deactivates both content panels and dims every tab, then highlights the clicked tab and
        // raises it to y = 66. The caller activates the matching panel afterwards, which is why it
        // runs after this.
        _resetToggle();
        obj.GetComponent<UISprite>().spriteName = "biaoqianliang";
        Vector3 pos = obj.transform.localPosition;
        obj.transform.localPosition = new Vector3(pos.x, 66f, 0f);
    }

    private void _resetToggle()
    {
        chargeReward.gameObject.SetActive(false);
        rewardByTime.gameObject.SetActive(false);

        for (int i = 0, end = toggleArray.Length; i < end; i++)
        {
            toggleArray[i].GetComponent<UISprite>().spriteName = "biaoqianan";
        }
    }
}
