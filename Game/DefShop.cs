using UnityEngine;
using VALBEZA;

/// <summary>
/// Shop, VIP and top-up records.
/// </summary>
public class DefShop
{
    public DefShop()
    {
    }
    public struct ShopData
    {
        /// <summary>
        /// 礼包ID
        /// </summary>
        public int boxId;
        /// <summary>
        /// 礼包名称
        /// </summary>
        public string boxName;
        /// <summary>
        /// The name of the sprite shown for this gift box.
        /// </summary>
        public string boxSprName;
        /// <summary>
        /// 礼包价格
        /// </summary>
        public int boxPrice;
        /// <summary>
        /// 礼包内容
        /// </summary>
        public string boxContent;
        /// <summary>
        /// 礼包内容
        /// </summary>
        public string boxContentSpecial;
        /// <summary>
        /// 物品ID
        /// </summary>
        public int itemID;
    }

    public struct VipItemData
    {
        /// <summary>
        /// 礼包ID
        /// </summary>
        public int itemId;
        /// <summary>
        /// 贴图名称
        /// </summary>
        public string itemIcon;
        /// <summary>
        /// 礼包内容
        /// </summary>
        public string itemDes;
    }

    /// <summary>
    /// The total gold from a top-up is goldCount plus addGoldCount. For example, 60 plus 6 gives
    /// 66.
    /// </summary>
    public struct ShopChargeData
    {
        /// <summary>
        /// 礼包ID
        /// </summary>
        public int chargeId;
        /// <summary>
        /// 黄金个数
        /// </summary>
        public int goldCount;
        /// <summary>
        /// 类型
        /// </summary>
        public int type;
        /// <summary>
        /// 礼包价格
        /// </summary>
        public int price;
        /// <summary>
        /// 标题
        /// </summary>
        public string title;
        /// <summary>
        /// 额外获得的金钱数
        /// </summary>
        public int addGoldCount;

        /// <summary>
        /// 支付ID
        /// </summary>
        public string payId;
        /// <summary>
        /// 奖励的道具ID
        /// </summary>
        public int ItemId;
        /// <summary>
        /// 奖励道具的个数
        /// </summary>
        public int ItemCount;
    }

    /// <summary>
    /// Reaching needNum of itemId grants getObjCount of getObjId.
    /// </summary>
    public struct ShopChargeRewardData
    {
        /// <summary>
        /// 礼包ID
        /// </summary>
        public int itemId;
        /// <summary>
        /// 需要的数量
        /// </summary>
        public int needNum;
        /// <summary>
        /// 获得的物品ID
        /// </summary>
        public int getObjId;
        /// <summary>
        /// 获得的物品个数
        /// </summary>
        public int getObjCount;
    }
}
