/*
 * Shows obtained items one at a time. SetInfo stores an id-to-count dictionary and shows its first
 * entry. _setBaseInfo displays that entry, adds it to the bag and schedules _clickHide after 1
 * second; _clickHide removes that id and floats the item up for 0.3 seconds. _hidePanel then shows
 * the next entry, or clears Main.scene.ui.GetItem once the dictionary is empty.
 */
using System.Collections.Generic;
using VALBEZA;
using UnityEngine;

public class UiGetItem : MonoBehaviour
{
    public UILabel LabGetItemInfo;
    public UISprite SprGetItem;
    public UISprite SprSoulFrame;
    public GameObject ObjItem;
    private Dictionary<int, int> dicItems;
    private int itemId;

    public GameObject ObjEffect;

    /// <summary>
    /// 设置物品信息
    /// </summary>
    /// <param name="itemId">物品ID</param>
    /// <param name="getCount">获得数量</param>
    private void _setBaseInfo(int itemId, int getCount)
    {
        ObjEffect.SetActive(true);
        // The item object appears 0.05 seconds after the effect.
        Invoke("_showItem", 0.05f);
        this.itemId = itemId;
        //非碎片
        if (DataBag.GetSoulType(itemId) == -1)
        {
            // Items that are not fragments use their id as the sprite name.
            SprGetItem.spriteName = itemId.ToString();
            SprGetItem.MakePixelPerfect();
            SprGetItem.gameObject.SetActive(true);
            SprSoulFrame.gameObject.SetActive(false);
        }
        //碎片
        else
        {
            // Fragments show a frame chosen by quality, with the goods' resID as the inner sprite.
            DefGoods.GoodsData itemData = Main.config.goods.GetGoodsData(itemId);
            SprSoulFrame.spriteName = DataBag.GetSoulFrameByQuality(itemData.quality);
            var spr = MonoTool.GetGameObjectByName(SprSoulFrame.gameObject, "SprSoul").GetComponent<UISprite>();
            spr.spriteName = itemData.resID.ToString();
            spr.MakePixelPerfect();
            SprGetItem.gameObject.SetActive(false);
            SprSoulFrame.gameObject.SetActive(true);
        }
        //说明
        LabGetItemInfo.text = Main.config.language.GetInfoByIndex(39116) + getCount;
        //数据处理
        Main.data.bag.AddCount(itemId, getCount);
        //放宝箱的东西
        if (DataBag.KEYS_List_ID.Contains(itemId))
        {
            // Key items refresh the shop box display; all other items refresh the top bar and the
            // skill list.
            Main.scene.ui.pageShop.UpdateShopBoxItem();
        }
        else
        {
            Main.scene.ui.topBar.SetBarBaseInfo();
            Main.scene.ui.pageSkill.skillList.UpdateUi();
        }
        Invoke("_clickHide", 1f);
    }

    private void _showItem()
    {
        ObjItem.SetActive(true);
    }

    public void SetInfo(int itemId, int getCount)
    {
        // Wraps a single item so both entry points share the same queue.
        Dictionary<int, int> dicItems = new Dictionary<int, int>();
        dicItems.Add(itemId, getCount);
        this.SetInfo(dicItems);
    }
    /// <summary>
    /// 设置获得物品的信息
    /// </summary>
    /// <param name="dicItems">物品及个数</param>
    public void SetInfo(Dictionary<int, int> dicItems)
    {
        gameObject.SetActive(true);
        this.dicItems = dicItems;
        List<int> itemIdList = new List<int>(dicItems.Keys);
        // The dictionary must hold at least one entry; the first key in enumeration order is shown
        // first.
        int itemId = itemIdList[0];
        _setBaseInfo(itemId, dicItems[itemId]);
    }

    private void _clickHide()
    {
        // Removing the shown id is what advances the queue for _hidePanel.
        dicItems.Remove(itemId);
        ObjEffect.SetActive(false);
        // A new TweenPosition is added for each item, and _hidePanel destroys it before showing
        // the next one.
        TweenPosition tweenPos = ObjItem.AddComponent<TweenPosition>();
        tweenPos.from = ObjItem.transform.localPosition;
        tweenPos.to = new Vector3(tweenPos.from.x, tweenPos.from.y + 50, 0);
        tweenPos.duration = 0.3f;
        Invoke("_hidePanel", tweenPos.duration);
    }

    private void _hidePanel()
    {
        if (dicItems != null && dicItems.Count != 0)
        {
            this.ObjItem.SetActive(false);
            // Resets the position so each item's rise starts from zero.
            ObjItem.transform.localPosition = Vector3.zero;
            TweenPosition tweenPos = this.ObjItem.GetComponent<TweenPosition>();
            Destroy(tweenPos);
            List<int> itemIdList = new List<int>(dicItems.Keys);
            int itemId = itemIdList[0];
            _setBaseInfo(itemId, dicItems[itemId]);
        }
        else
        {
            Main.scene.ui.GetItem = null;
        }
    }
}
