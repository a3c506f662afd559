/*
 * Runs a free reward box that fills as a counter reaches its total and then allows a lottery draw.
 * Start copies the character's open timestamp into freeBoxTimeStap and calls BoxTimeCountDown.
 * While that copy is above 0, BoxTimeCountDown counts it down once per second; otherwise it shows
 * fill progress. _getBox sends the draw request and ShowBox receives the server reply. ShowBox
 * shows the reward texture, and 1.5 s later _showGetItemInfo shows the item and restarts the
 * countdown.
 */
using UnityEngine;

public class UiFreeBoxInfo : BaseUiPanel {
    public GameObject ObjOpenEffect;
    public GameObject ObjReadyEffect;
    public UILabel LabTimeInfo;
    public UISprite SprBox;
    public UISprite SprProgress;
    public GameObject ObjEffTex;
    private int getCount = 0;
    private int itemId = 0;
    /// <summary>
    /// Local copy of the box timer. Each one-second tick takes one off it, and it is read again
    /// from Main.data after every reward.
    /// </summary>
    private int freeBoxTimeStap = 0;
	// Use this for initialization
	void Start () {
        base.Start();
        freeBoxTimeStap = Main.data.character.freeBox2OpenTimestamp;
        BoxTimeCountDown();
	}
    public override void ClickEvent(GameObject obj)
    {
        // Ignores clicks made while two or more fingers touch the screen.
        if (Input.touchCount < 2)
        {
            switch (obj.name)
            {
                case "BtnGetBox":
                    _getBox();
                    break;
                default:
                    break;
            }
        }

    }

    private void _getBox()
    {
        DataCharacter data = Main.data.character;
        // A draw is sent only when the counter equals the total. Otherwise a running timer and an
        // unfilled idle box get different notices, taken from chineseWords entries 12 and 13.
        if (data.freeBox2CurrentNum == data.freeBox2TotalNum)
        {
            ObjReadyEffect.SetActive(false);
            ObjOpenEffect.SetActive(true);
            Main.cmd.lottery.GetLottery(8);
        }
        else if (freeBoxTimeStap > 0)
        {
            Main.tips.AlertNotify(Main.config.chineseWords.GetInfoByIndex(12).info ,1);
        }
        else
        {
            Main.tips.AlertNotify(Main.config.chineseWords.GetInfoByIndex(13).info, 1);

        }
    }

    public void ShowBox(ProtocolClient.SC_RollLottery buff)
    {
        // Only the first reward item is shown, so the reply must hold at least one item.
        getCount = buff.reward.items[0].count;
        itemId = buff.reward.items[0].itemId;

        Main.scene.ui.topBar.SetBarBaseInfo();
        Main.scene.ui.pageShop.UpdateShopBoxItem();
        // The timer is read again after the draw, so the countdown started by _showGetItemInfo
        // uses the new wait.
        freeBoxTimeStap = Main.data.character.freeBox2OpenTimestamp;

        _setEffectTex();
        
        // The delay lets the open effect play before the item popup and the countdown restart.
        Invoke("_showGetItemInfo", 1.5f);

    }

    private void _setEffectTex()
    {
        string texName;
        switch (itemId)
        {
            case DataBag.GOLD_ID:
                texName = "jinbi";
                break;
            case DataBag.EQUIP_SEGMENT_ID:
                texName = "baowusuipian";
                break;
            case DataBag.SKILL_SEGMENT_ID:
                texName = "jinengsuipian";
                break;
            default:
                texName = string.Empty;
                break;
        }

        // An item id with no texture mapping hides the effect object rather than showing a stale
        // texture.
        if (!texName.Equals(string.Empty))
        {
            ObjEffTex.GetComponent<Renderer>().material.mainTexture = Main.netResource.GetImageFromAB(texName);
            ObjEffTex.SetActive(true);
		}
		else 
		{
			ObjEffTex.SetActive(false);
		}
    }

    private void _showGetItemInfo()
    {
        Main.scene.ui.GetItem.SetInfo(itemId, getCount);
        SprBox.gameObject.SetActive(true);
        ObjOpenEffect.SetActive(false);
        BoxTimeCountDown();
    } 

    public void BoxTimeCountDown()
    {
        if (freeBoxTimeStap <= 0)
        {
            DataCharacter data = Main.data.character;
            // A nonzero lastPvpStarCount means stars are still flying in; UiPagePvp._moveFinished
            // clears it and calls this method again. Until then the pending stars are left out of
            // the display and the box collider is disabled. Example: current 3, pending 2, total 5
            // shows 1/5 with fill 0.2.
            if (data.lastPvpStarCount != 0)
            {
                LabTimeInfo.text = string.Format("{0}/{1}", data.freeBox2CurrentNum - data.lastPvpStarCount, data.freeBox2TotalNum);
                SprProgress.fillAmount = (data.freeBox2CurrentNum - data.lastPvpStarCount) * 1.0f / data.freeBox2TotalNum;
                SprBox.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                // Once the counter reaches the total, the box sprite is hidden, the ready effect
                // plays and the label shows language entry 1041.
                bool isReady = data.freeBox2CurrentNum == data.freeBox2TotalNum;
                ObjReadyEffect.SetActive(isReady);
                if (isReady)
                {
                    LabTimeInfo.text = Main.config.language.GetInfoByIndex(1041);
                    SprBox.gameObject.SetActive(false);
                }
                else
                {
                    LabTimeInfo.text = string.Format("{0}/{1}", data.freeBox2CurrentNum, data.freeBox2TotalNum);
                    SprProgress.fillAmount = data.freeBox2CurrentNum * 1.0f / data.freeBox2TotalNum;
                }
            }
        }
        else
        {
            // The timer is decremented before it is formatted, so a stored 10 shows 9 first. When
            // a later tick finds 0 or less, the progress branch takes over and the rescheduling
            // stops.
            LabTimeInfo.text = SystemTools.GetFormatTime(--freeBoxTimeStap, false);
            SprProgress.fillAmount = 0;
            Invoke("BoxTimeCountDown", 1);
        }
    }

    public int GetFreeBoxTime()
    {
        return this.freeBoxTimeStap;
    }
}
