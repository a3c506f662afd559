/*
 * Shows one item drawn from a lottery box and records it in the player's data. SetInfo takes the
 * head of a reward list and pairs it with a matching segment or soul-stone entry. It fills in the
 * icon, name, quality glow and a hidden card effect, credits the bag, and removes the consumed
 * entries from the caller's list, so the next item is built from what remains. Later calls drive
 * the reveal. SetSegment plays the segment effect and, two seconds later, fades the card to show
 * the counts. ShowItemInfo reveals a shop draw's real icon, and HideItemBySegCount hides items
 * without segments.
 */
using UnityEngine;
using System.Collections.Generic;

public class UiOpenBoxItem : MonoBehaviour {
    /// <summary> 抽到碎片的碎片框背景 </summary>
    public UISprite SprSoulFrame;
    /// <summary> 抽到碎片的ICON对象 </summary>
    public UISprite SprSoul;

    public UISprite sprQuality; // 物品品质框显示动画对象

    public GameObject[] cardEffectObj; // 抽到的物品展现效果

    public UILabel labName;
    public UITexture texImage;

    private GameObject cardEffect; // 物品展现效果实例化对象
    
    public GameObject objSegmentEffect; // 片段飞行动画特效
    public GameObject[] objSkillSegment; // 技能ICON
    public GameObject[] objEquipSegment; // 装备ICON
    public GameObject ObjSegment;

    private int m_SegmentId;
    /// <summary> 获得到的碎片数量 </summary>
    public int SegmentCount;
    private int m_SoulId;
    private int m_SoulCount;

    private Texture texTemp;
    /// <summary>
    /// When the goods config has an entry (ID not 0), its value is added as an owned skill and keys
    /// the new-item flag; otherwise the raw item id keys the flag. Either way the shared new-item
    /// counter goes up by one.
    /// </summary>
    private void _setItemInfo(int itemId) {
        DefGoods.GoodsData gd = Main.config.goods.GetGoodsData(itemId);

        if (gd.ID != 0) {
            // 更新拥有的技能信息
            Main.data.skillData.AddHaveSkill(gd.value, 1);

            // 设置可消除的小红点
            PlayerPrefs.SetString("NewGet:" + gd.value, "True");
        } else {
            // 设置可消除的小红点
            PlayerPrefs.SetString("NewGet:" + itemId, "True");
        }

        _getNewItem(); // 设置获得新物品小红点
    }

    /// <summary>
    /// itemList must hold at least one entry. The pair partner, if found, is removed inside
    /// _getSegSoulInfo and the head is removed here, so each call consumes one or two entries of
    /// the caller's list.
    /// </summary>
    public void SetInfo(UiLottery shopBox, List<VALBEZA.Item> itemList,bool isShop = false) {
        gameObject.SetActive(true);
        _cancelShowSegIcon();
        List<VALBEZA.Item> segSoulInfo = _getSegSoulInfo(itemList);
        _setBaseInfo(segSoulInfo[0], isShop); // 设置技能或者装备相关数据

        if (segSoulInfo.Count == 2) {
            _setSegSoulInfo(segSoulInfo[0], segSoulInfo[1]); // 设置碎片与灵魂石数据
        }

        // 移除当前出现的
        itemList.RemoveAt(0);
    }

    // 设置碎片数量和灵魂石数量
    private void _setSegSoulInfo(VALBEZA.Item item1, VALBEZA.Item item2) {
        // The pair may come in either order: whichever entry carries a segment id becomes the
        // segment and the other becomes the soul stone.
        if (item1.itemId == DataBag.EQUIP_SEGMENT_ID || item1.itemId == DataBag.SKILL_SEGMENT_ID) { // 9000000 技能碎片
            m_SegmentId = item1.itemId;
            SegmentCount = item1.count;
            m_SoulId = item2.itemId;
            m_SoulCount = item2.count;
        } else {
            m_SegmentId = item2.itemId;
            SegmentCount = item2.count;
            m_SoulId = item1.itemId;
            m_SoulCount = item1.count;
        }

        // 更新玩家拥有的碎片和灵魂石数量
        Main.data.bag.AddCount(m_SegmentId, SegmentCount);
        Main.data.bag.AddCount(m_SoulId, m_SoulCount);

        DefGoods.GoodsData gd = Main.config.goods.GetGoodsData(m_SoulId); // 获取灵魂石信息
        SprSoul.spriteName = gd.resID.ToString(); // 灵魂石ico
        SprSoulFrame.spriteName = DataBag.GetSoulFrameByQuality(gd.quality); // 灵魂石背景图
    }

    /// <summary>
    /// m_SegmentId is set only by _setSegSoulInfo, so a SetInfo call without a pair leaves the
    /// value from an earlier pair in place.
    /// </summary>
    public GameObject GetSegObj() {
        if (m_SegmentId != 0) {
            return ObjSegment;
        }

        return null;
    }

    /// <summary> 获得灵魂石ico对象 </summary>
    /// <returns></returns>
    public GameObject GetSoulObj() {
        if (m_SegmentId == DataBag.EQUIP_SEGMENT_ID || m_SegmentId == DataBag.SKILL_SEGMENT_ID) {
            return SprSoul.transform.parent.gameObject;
        }

        return null;
    }

    private void _setBaseInfo(VALBEZA.Item item, bool isShop) {
        // A skillid of 0 marks a whole item identified by itemId; otherwise skillid is the id used
        // for the config lookups below.
        int itemId = item.skillid == 0 ? item.itemId : item.skillid; // 如果碎片的skill为0，说明获得的是一个完整的物品

        // 0 技能  1 装备
        int quality = 0;
        string spr;
        string str;
        int index; // (0普通，1白色，2紫色)
        if (item.skillid == 0) { // 如果碎片的skill为0，说明获得的是一个完整的物品
            _setItemInfo(itemId); // 设置物品相关的信息
        }

        // itemType 0 reads the skill through its goods entry; any other type reads equipment data
        // with a second argument of 1.
        if (item.itemType == 0) {
            DefGoods.GoodsData goodsData = Main.config.goods.GetGoodsData(itemId);
            DefSkill.SkillData skillData = Main.config.skill.GetSkillData(goodsData.value);
            quality = skillData.quality;
            spr = skillData.icoID;
            str = skillData.name;
        } else {
            DefEquip.EquipData equipData = Main.config.equip.GetEquipData(itemId, 1);
            quality = equipData.quality;
            spr = equipData.ico;
            str = equipData.name;
        }

        // 商店获得物品的时候显示白色背景，然后再抽到界面后显示ICON
        if (!isShop) {
            texImage.mainTexture = Main.netResource.GetImageFromAB(spr);
        } else {
            texImage.mainTexture = Main.netResource.GetImageFromAB("whiteBg");
        }
        
        SprSoul.gameObject.SetActive(false);
        SprSoulFrame.gameObject.SetActive(false);
        ObjSegment.gameObject.SetActive(false);

        // Quality 2 gets the white look with no glow and no card effect. Quality 4 gets the
        // zifaguang glow and effect index 2. Any other quality gets the lanfaguang glow and effect
        // index 0.
        if (quality == 2) {
            index = 1;
            sprQuality.gameObject.SetActive(false); // 设置白色品质特效不激活，不执行点击时间
        } else if (quality == 4) {
            index = 2;
            sprQuality.gameObject.SetActive(true);
            sprQuality.spriteName = "zifaguang";
        } else {
            index = 0;
            sprQuality.gameObject.SetActive(true);
            sprQuality.spriteName = "lanfaguang";
        }
        sprQuality.MakePixelPerfect();
        labName.text = str;

        // 如果是白色的话卡片特效不展现
        if (quality != 2) {
            // The effect is created inactive as a child of this item; SetSegment keeps it hidden
            // when the segment effect plays.
            cardEffect = Instantiate(cardEffectObj[index]);
            cardEffect.transform.parent = transform;
            cardEffect.transform.localPosition = transform.localPosition;
            cardEffect.SetActive(false);
        }

        // 设置商店抽中
        if (isShop) {
            // For shop draws the real icon is kept in texTemp while the white background shows;
            // ShowItemInfo later swaps it in and shows the name and glow again.
            texTemp = Main.netResource.GetImageFromAB(spr);
            labName.gameObject.SetActive(false);
            sprQuality.enabled = false;
        }
    }

    /// <summary> 获取碎片和灵魂石信息 </summary>
    private List<VALBEZA.Item> _getSegSoulInfo(List<VALBEZA.Item> itemList) {
        List<VALBEZA.Item> list = new List<VALBEZA.Item>();
        VALBEZA.Item firstItem = itemList[0];
        list.Add(firstItem);
        
        // Only segment or soul entries (non-zero skillid) are paired. A segment head takes the
        // first later non-segment entry with the same skillid; any other head takes the first
        // later segment with it. Example: [segment skill 7, item 3, soul skill 7] yields [segment,
        // soul] and leaves [segment, item 3].
        if (firstItem.skillid != 0) {
            if (firstItem.itemId == DataBag.EQUIP_SEGMENT_ID || firstItem.itemId == DataBag.SKILL_SEGMENT_ID) {
                for (int i = 1; i < itemList.Count; i++) {
                    if (itemList[i].skillid == firstItem.skillid &&
                        itemList[i].itemId != DataBag.EQUIP_SEGMENT_ID &&
                        itemList[i].itemId != DataBag.SKILL_SEGMENT_ID) {
                        list.Add(itemList[i]);
                        // The break right after means the shifted indices are never revisited.
                        itemList.RemoveAt(i);
                        break;
                    }
                }
            } else {
                for (int i = 1; i < itemList.Count; i++) {
                    if (itemList[i].skillid == firstItem.skillid) {
                        if (itemList[i].itemId == DataBag.EQUIP_SEGMENT_ID ||
                            itemList[i].itemId == DataBag.SKILL_SEGMENT_ID) {
                            list.Add(itemList[i]);
                            itemList.RemoveAt(i);
                            break;
                        }
                    }
                }
            }
        }

        return list;
    }

    public void ShowItemInfo() {
        labName.gameObject.SetActive(true);
        texImage.mainTexture = texTemp;
        sprQuality.enabled = true;
    }

    // 获得某物品添加获得的小红点信息
    private void _getNewItem() {
        int num = PlayerPrefs.GetInt("NewGetCount", 0);
        PlayerPrefs.SetInt("NewGetCount", num + 1);

        Main.scene.ui.NewItemFlag();
    }

    // 0 无  1 神  2 魔
    public int GetSegmentType() {
        if (m_SegmentId == DataBag.SKILL_SEGMENT_ID) {
            return 1;
        }

        if (m_SegmentId == DataBag.EQUIP_SEGMENT_ID) {
            return 2;
        }

        return 0;
    }

    // 设置碎片动画
    public void SetSegment() {
        // Nothing happens when no segments were received; otherwise the segment effect is added as
        // a fresh child, and two seconds later the card fades and the counts appear.
        if (SegmentCount != 0) {
            GameObject go = NGUITools.AddChild(gameObject, objSegmentEffect);
            go.SetActive(true);
            if (cardEffect != null) {
                cardEffect.SetActive(false);
            }
            Invoke("_waitTimeShowSegIcon", 2f);
        }
    }

    private void _waitTimeShowSegIcon() {
        sprQuality.enabled = false;
        _addTweenAlpha(texImage.gameObject,1,0,1);
        _addTweenAlpha(labName.gameObject, 1, 0, 1);

        SprSoulFrame.gameObject.SetActive(true);
        if (m_SegmentId != 0) {
            ObjSegment.SetActive(true);
            ObjSegment.GetComponent<UISprite>().spriteName = m_SegmentId.ToString();
            ObjSegment.transform.GetComponentInChildren<UILabel>().text = string.Format("[b]{0}[-]",SegmentCount);
        }
        SprSoul.gameObject.SetActive(true);
        SprSoul.transform.GetComponentInChildren<UILabel>().text = string.Format("[b]{0}[-]", m_SoulCount);
    }

    private void _cancelShowSegIcon() {
        texImage.alpha = 1;
        labName.alpha = 1;
        for (int i = 0; i < objSkillSegment.Length; i++) {
            UISprite obj = objSkillSegment[i].GetComponent<UISprite>();
            obj.alpha = 0.01f;
        }
        for (int i = 0; i < objEquipSegment.Length; i++) {
            UISprite obj = objEquipSegment[i].GetComponent<UISprite>();
            obj.alpha = 0.01f;
        }
    }

    private void _addTweenAlpha(GameObject obj,float from,float to,float duration) {
        TweenAlpha ta = obj.GetComponent<TweenAlpha>();
        if (ta == null) {
            ta = obj.AddComponent<TweenAlpha>();
        }
        ta.from = from;
        ta.to = to;
        ta.duration = duration;
        ta.enabled = true;
    }

    public void HideNameLabel() {
        labName.gameObject.SetActive(false);
    }

    // 当抽出来的碎片数量为0，就不进行动画的播放，直接隐藏掉该物品
    public void HideItemBySegCount() { 
        if (SegmentCount == 0) {
            gameObject.SetActive(false);
        }
    }
}
