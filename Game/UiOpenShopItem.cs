/*
 * Confirmation panel for buying one shop box or a special lottery draw. SetInfo or
 * SetSpecialLottery fills the title, the price or free-item text and the content line. It also
 * sets isConditionFinish: true when the box's item is in the bag, the draw is free or gold covers
 * the price; otherwise the shortfall is stored. Buy then either spends the item or gold and
 * requests the draw, or opens the charge page with the shortfall. A boxId of -1 marks the special
 * lottery path.
 */
using UnityEngine;

public class UiOpenShopItem : BaseUiPanel {
    /// <summary> 需要花费金币类型箱子的类型名称 </summary>
    public GameObject objMoney;
    /// <summary> 免费箱的类型的显示对象 </summary>
    public GameObject objFree;
    /// <summary> Panel的标题 </summary>
    public UILabel labTitle;
    /// <summary> 免费的类型名称 </summary>
    public UILabel labMoneyStr;
    /// <summary> 箱子需要花费的金币数量 </summary>
    public UILabel labMoneyNum;
    /// <summary> 开出物品的类别内容介绍 </summary>
    public UILabel labContent;
    /// <summary> 不同类型的箱子展现的图片 </summary>
    public UISprite sprBox;

    public GameObject[] xiangEffect;

    private int boxId;

    private int boxMoney;
    /// <summary> 玩家是否拥有的金币数量大于等于单次购买需要消耗的数量 </summary>
    private bool isConditionFinish;

    private int needGoldCount; // 由于条件不满足需要消耗的金币数量

    private int m_GoodsId;

    /// <summary>
    /// This private Start hides the base one, so base.Start is called explicitly to keep the base
    /// setup running after the guide check.
    /// </summary>
    private void Start() {
        Main.guide.Check(true);
        base.Start();
    }

    private void OnDisable() {
        base.OnDisable();
        for (int i = 0, length = xiangEffect.Length; i < length; i++) {
            xiangEffect[i].SetActive(false);
        }

        // Re-enables the collider on objMoney's parent that _buyBox turns off, so the panel
        // accepts a purchase the next time it opens.
        objMoney.transform.parent.GetComponent<BoxCollider>().enabled = true;
    }

    public override void ClickEvent(GameObject obj) {
        if (Input.touchCount < 2) {
            Main.sound.PlayBtnAudio();
            switch (obj.name) {
                case "btnClose": // 关闭
                    gameObject.SetActive(false);
                    break;
                case "btnBuy":   // 购买
                    if (isConditionFinish) {
                        _buyBox();
                        Main.guide.Next("btnBuy", false);
                    } else {
                        // Not enough gold: opens the charge page with the shortfall computed in
                        // _setNeedGoldInfo, then closes this panel.
                        Main.scene.ui.GoCharge.ShowGoCharge(gameObject.GetComponent<UIPanel>(), UiGoLocation.GoType.MONEY,needGoldCount);
                        gameObject.SetActive(false);
                    }
                    break;
                default:
                    break;
            }
        }
    }

    private void _buyBox() {
        // Turning the collider off first blocks further clicks until OnDisable restores it.
        objMoney.transform.parent.GetComponent<BoxCollider>().enabled = false;
        if (boxId != -1) {
            // Owning the box's item makes the purchase spend one of it instead of gold; the bag is
            // updated locally before the lottery request is sent.
            if (m_GoodsId != 0) {
                Main.data.bag.AddCount(m_GoodsId, -1);
            } else {
                Main.data.bag.AddGold(-boxMoney);
            }

            Main.scene.ui.topBar.SetBarBaseInfo();
            Main.scene.ui.pageShop.UpdateShopBoxItem();
            Main.cmd.lottery.GetLottery((sbyte)boxId);
        } else {
            // 仙符抽取信息
            Main.cmd.lottery.SpecialLottery();
        }
    }
    
    public void SetInfo(int boxId) {
        gameObject.SetActive(true);
        this.boxId = boxId;
        DefShop.ShopData sd = Main.config.shop.GetDataById(boxId);
        labTitle.text = sd.boxName;
        // Any count of the box's item makes the box free, and isConditionFinish is then true
        // whatever the gold balance.
        if (Main.data.bag.GetCount(sd.itemID) > 0) { // 如果背包里面存在该物品
            objFree.SetActive(true);
            objMoney.SetActive(false);

            // 物品信息
            DefGoods.GoodsData gd = Main.data.bag.GetDataById(sd.itemID);
            gd = Main.config.goods.GetGoodsData(gd.ID);
            string str = Main.config.language.GetInfoByIndex(30081); // 每

            labMoneyStr.text = string.Format("{0}1{1}",gd.name,str);
            m_GoodsId = sd.itemID;
            isConditionFinish = true;
        } else {
            objMoney.SetActive(true);
            objFree.SetActive(false);
            labMoneyNum.text = sd.boxPrice.ToString();
            labMoneyStr.text = string.Empty;
            boxMoney = sd.boxPrice;

            m_GoodsId = 0;

            _setNeedGoldInfo(sd.boxPrice);
        }
        // Boxes 1 and 4 show the special text when the lottery count is 1; otherwise they format
        // the count minus one into boxContent, e.g. skillLotCount 3 on box 1 formats 2. Boxes 2
        // and 5 use the normal text only once the count exceeds 4.
        if (boxId == 1 || boxId == 4) {
            int unlockNum = (boxId == 1 ? Main.data.character.skillLotCount - 1 : Main.data.character.equipLotCount - 1);
            if (unlockNum == 0) {
                labContent.text = sd.boxContentSpecial;
            } else {
                labContent.text = string.Format(sd.boxContent, unlockNum);
            }
        } else if (boxId == 2 || boxId == 5) {
            int maxNum = (boxId == 2 ? Main.data.character.skillLotCount : Main.data.character.equipLotCount);
            if (maxNum > 4) {
                labContent.text = sd.boxContent;
            } else {
                labContent.text = sd.boxContentSpecial;
            }
        } else {
            labContent.text = sd.boxContent;
        }

        _setBoxEffectByName(sd.boxSprName); // 设置箱子ICON
    }

    private void _setNeedGoldInfo(int needGold) { // 设置需要消耗的金币信息
        // The shortfall is the price minus current gold. Price 300 with 120 gold gives 180, red
        // price text, and buy then leads to the charge page. Zero or less uses the normal colors.
        int diff = needGold - Main.data.bag.GetGoldCount();
        if (diff > 0) {
            labMoneyNum.color = new Color(246f / 255, 16f / 255, 16f/255);
            labMoneyNum.effectColor = new Color(53f / 255, 16f / 255, 16f / 255);

            needGoldCount = diff;
            isConditionFinish = false;
        } else {
            labMoneyNum.color = new Color(255f / 255, 252f / 255, 163f/255);
            labMoneyNum.effectColor = Color.black;
            isConditionFinish = true;
        }
    }

    // 设置特效根据不同名称设置不同动效
    private void _setBoxEffectByName(string boxName) { 
        // Only turns the matching effect on; OnDisable turns all of them off, so a box shown later
        // does not leave the previous effect visible.
        switch (boxName) {
            case "muxiang": // 木箱子
                xiangEffect[0].SetActive(true);
                break;
            case "yingxiang":   // 银箱子
                xiangEffect[1].SetActive(true);
                break;
            case "jingxiang":   // 金箱子
                xiangEffect[2].SetActive(true);
                break;
            case "jinnang1bi":  // 特殊仙符1单抽
                xiangEffect[3].SetActive(true);
                break;
            case "jinnang2bi":  // 特殊仙符2连抽
                xiangEffect[4].SetActive(true);
                break;
            case "jinnang3bi":  // 特殊仙符3连抽
                xiangEffect[5].SetActive(true);
                break;
            default:
                break;
        }
    }

    /// <summary> 设置特殊仙符抽取 </summary>
    /// <param name="needGoldCount"> 需要消耗的金币数量 </param>
    /// <param name="isFree"> 是不是免费抽取 </param>
    public void SetSpecialLottery(int needGoldCount,bool isFree = false) {
        gameObject.SetActive(true);
        // -1 makes _buyBox send the special lottery request instead of the box lottery.
        boxId = -1;
        ConfigLanguage lang = Main.config.language;
        labTitle.text = lang.GetInfoByIndex(39122); // 特殊仙符
        if (isFree) {
            isConditionFinish = true;
            objFree.SetActive(true);
            objMoney.SetActive(false);

            DefGoods.GoodsData gd = Main.config.goods.GetGoodsData(210012);
            labMoneyStr.text =  SystemTools.GetStr(gd.name); // 免费
            labContent.text = lang.GetInfoByIndex(39133); // 消耗品加速道具x1

        } else {
            labMoneyNum.text = needGoldCount.ToString();
            objMoney.SetActive(true);
            objFree.SetActive(false);

            _setNeedGoldInfo(needGoldCount);
            labContent.text = lang.GetInfoByIndex(39123); // 消耗品加速道具
        }
    }
}
