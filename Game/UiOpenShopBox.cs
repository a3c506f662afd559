/*
 * Hosts the result view of a shop box opening: type 7 routes the reward to the special lottery
 * view, and any other type starts the normal card coroutine with the reward items. Start turns the
 * shop page's effects off and OnDisable turns them back on. Destruction re-runs the guide check,
 * requests fresh character and equipment-bag data, and rechecks the special lottery unlock.
 */
using UnityEngine;

public class UiOpenShopBox : MonoBehaviour {
    /// <summary> 普通商店打开的物品信息 </summary>
    public UiShopLottery ShopLottery;
    /// <summary> 特殊仙符商店打开的物品信息 </summary>
    public UiSpecialLotteryItems SpecialLottery;

    public UIEventListener backListener;

    private void Start() {
        Main.scene.ui.pageShop.SetEffectStatus(false);
    }

    private void OnDisable() {
       Main.scene.ui.pageShop.SetEffectStatus(true);
    }

    public void SetInfo(sbyte type, VALBEZA.Reward reward) {
        if (type == 7) { // 特殊仙符抽取
            SpecialLottery.gameObject.SetActive(true);
            ShopLottery.gameObject.SetActive(false);
            SpecialLottery.SetInfo(this, reward);
        } else { // 每日、银色、金色宝箱
            SpecialLottery.gameObject.SetActive(false);
            ShopLottery.gameObject.SetActive(true);
            StartCoroutine(ShopLottery.SetCardEffect(type, reward.items));
        }
    }

    private void OnDestroy() {
        Main.guide.Check(true);
        Main.cmd.character.GetCharacterData();
        Main.cmd.equip.GetEquipBag();

        Main.scene.ui.pageShop.specialLottery.CheckUnlockSpecialLottery();
    }
}
