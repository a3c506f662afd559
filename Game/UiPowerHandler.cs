/*
 * Shows power as "current/total" with a countdown to the next point, and shows the buy button only
 * at zero power. SetPower stores the remaining seconds, restarts a one-second Invoke loop and
 * reloads the counts from character data. Each tick counts down; at zero it adds a point and then
 * either keeps ticking and requests power again, or stops at the total. Buying opens a gold dialog
 * whose confirm either shows a recharge prompt for the shortfall or sends a buy command.
 */
using UnityEngine;

public class UiPowerHandler : MonoBehaviour
{
    public GameObject btnBuyPower;

    private long powerRemainTime;
    public UILabel labRemainTime;
    public UILabel LabPowerInfo;
    public UISprite sprPower;

    private int curPowerCount;
    private int totalPowerCount;

    public int CurPowerCount
    {
        get { return curPowerCount; }
        set
        {
            // The label uses the total set before this call, which InitPowerItemSpr sets first.
            LabPowerInfo.text = string.Format("[b]{0}/{1}[-]", value, totalPowerCount);
            curPowerCount = value;
        }
    }
 

    void Start()
    {
        UIEventListener.Get(btnBuyPower).onClick = BuyPower;
        Main.monoTool.AddBtnSound(btnBuyPower, "Sound/ButtonDown");
    }

    public void BuyPower(GameObject obj)
    {
        Main.sound.PlayBtnAudio();
        EnterPveBuyPower();
    }

    public void EnterPveBuyPower()
    {
        string info = Main.config.chineseWords.GetInfoByIndex(1).info;
        info = string.Format("[b]{0}[-]", info);
        Main.tips.ShowGoldDialog(info, Main.config.global.powerGold, _confirmBuyPower);
    }

    /// <summary>
    /// The button's grandparent is treated as the dialog root, which is destroyed whatever was
    /// clicked. For example, a price of 50 gold with 30 gold owned opens the recharge prompt with a
    /// shortfall of 20.
    /// </summary>
    void _confirmBuyPower(GameObject obj)
    {
        if (obj.name == "btnConfirm")
        {
            int chargeThan = Main.config.global.powerGold - Main.data.bag.GetGoldCount();
            if (chargeThan > 0)
            {
                GameObject prefabGo = obj.transform.parent.parent.gameObject;
                Main.scene.ui.GoCharge.ShowGoCharge(prefabGo.GetComponent<UIPanel>(), UiGoLocation.GoType.MONEY, chargeThan);
            }
            else
            {
                Main.cmd.character.BuyPower();
            }
        }
        NGUITools.Destroy(obj.transform.parent.parent.gameObject);
    }

    public void InitPowerItemSpr(short totalPower, short powerCount)
    {
        totalPowerCount = totalPower;
        CurPowerCount = powerCount;
        // The buy button is visible only when power is exactly zero.
        if (powerCount == 0)
        {
            btnBuyPower.SetActive(true);
        }
        else
        {
            btnBuyPower.SetActive(false);
        }
    }

    public void SetPower(long powerRemainTime)
    {
        DataCharacter dataCharacter = Main.data.character;
        this.powerRemainTime = powerRemainTime;
        // Cancelling any pending tick keeps a single countdown loop running.
        if(IsInvoking("_remainTimeCountDown"))
        {
            CancelInvoke("_remainTimeCountDown");
        }
        // A remaining time of zero clears the label and starts no countdown.
        if (powerRemainTime != 0)
        {
            labRemainTime.text = string.Format("[b]{0}[-]", SystemTools.FormatTime((int)(short)powerRemainTime));
            Invoke("_remainTimeCountDown", 1f);
        }
        else
        {
            labRemainTime.text = string.Empty;
        }
        InitPowerItemSpr(dataCharacter.power.total, dataCharacter.power.power);
    }


    /// <summary>
    /// Below zero, a point is added. Until the count reaches the total, ticking continues each
    /// second and fresh power is requested. At the total, the countdown label is cleared and
    /// ticking stops.
    /// </summary>
    void _remainTimeCountDown()
    {
        powerRemainTime--;
        if (powerRemainTime <= 0)
        {
            CurPowerCount++;
            if (curPowerCount != totalPowerCount)
            {
                Invoke("_remainTimeCountDown", 1f);
                Main.cmd.character.PlayerPower(Main.data.character.ID);
            }
            else
            {
                labRemainTime.text = string.Empty;
            }
        }
        else
        {
            labRemainTime.text = SystemTools.FormatTime((int)(short)powerRemainTime);
            Invoke("_remainTimeCountDown", 1f);
        }
    }
}
