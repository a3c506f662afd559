/*
 * A prompt that sends the player to a shop page. ShowGoCharge sets the labels for the given
 * GoType, stacks this panel one sorting order and one depth above the given parent, and remembers
 * that parent. The go button hides the parent, opens the shop page matching the stored type and
 * destroys this prompt; the close button only hides it.
 */
using UnityEngine;

/// <summary>
/// 引导前往其他地点
/// </summary>
public class UiGoLocation : BaseUiPanel
{
    public UILabel LabBtnName;
    public UILabel LabInfo;
    private UIPanel parentPanel;

    public override void ClickEvent(GameObject obj)
    {
        playBtnSound();
        switch (obj.name)
        {
            //跳转到充值
            case "BtnGoCharge":
                // With no remembered parent, nothing else is hidden.
                if (parentPanel != null)
                {
                    parentPanel.gameObject.SetActive(false);
                }
                //前往钻石筹码
                if (goType == GoType.MONEY)
                {
                    Main.scene.ui.pageShop.ShowMeTheMoney();
                }
                //前往技能抽奖
                else if (goType == GoType.SKILL_SEGMENT)
                {
                    Main.scene.ui.pageShop.ShowMeTheLottery(true);
                }
                //前往装备抽奖
                else if(goType == GoType.EQUIP_SEGMENT)
                {
                    Main.scene.ui.pageShop.ShowMeTheLottery(false);
                }

                // Destroyed rather than hidden, so this instance is not shown again after going.
                NGUITools.Destroy(this.gameObject);
                break;
            //关闭
            case "BtnCloseNotReCol":
                this.gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Set by ShowGoCharge and read when the go button is clicked.
    /// </summary>
    GoType goType;

    public enum GoType
    {
        MONEY,//货币
        SKILL_SEGMENT,//技能
        EQUIP_SEGMENT,//装备
    }

    /// <summary>
    /// 显示提示窗
    /// </summary>
    /// <param name="parentPanel">是否关闭其他界面</param>
    /// <param name="goType"></param>
    public void ShowGoCharge(UIPanel parentPanel, GoType goType, int needCount = 0)
    {
        ConfigLanguage language = Main.config.language;
        this.goType = goType;
        switch (goType)
        {
            //货币
            case GoType.MONEY:
                LabBtnName.text = language.GetInfoByIndex(39102);
                // needCount is used only for MONEY, where it is formatted into language entry
                // 39083.
                LabInfo.text = string.Format(language.GetInfoByIndex(39083), needCount);
                break;
            //技能
            case GoType.SKILL_SEGMENT:
                LabBtnName.text = language.GetInfoByIndex(39103);
                LabInfo.text = language.GetInfoByIndex(39101);
                break;
            //装备
            case GoType.EQUIP_SEGMENT:
                LabBtnName.text = language.GetInfoByIndex(39104);
                LabInfo.text = language.GetInfoByIndex(39100);
                break;
            default:
                break;
        }
        
        // Without a parent, the panel keeps its own order, and a parentPanel stored by an earlier
        // call remains.
        if (parentPanel != null)
        {
            UIPanel thisPanel = this.gameObject.GetComponent<UIPanel>();
            thisPanel.sortingOrder = parentPanel.sortingOrder + 1;
            thisPanel.depth = parentPanel.depth + 1;
            this.parentPanel = parentPanel;
        }
        this.gameObject.SetActive(true);
    }
}
