using UnityEngine;
using VALBEZA;

/// <summary>
/// Item definitions. type takes one of the ITEM_TYPE_* values.
/// </summary>
public class DefGoods
{
    public const int ITEM_TYPE_GOODS = 1;
    public const int ITEM_TYPE_EQUIP = 2;

    /// <summary>
    /// pID is a string ID, separate from the int config ID.
    /// </summary>
    public struct GoodsData
    {        
        public string pID;
        public int bagIndex;
        /// <summary>
        ///数量
        /// </summary>
        public int count;     
        /// <summary>
        /// count is expected to stay between 0 and maxCount.
        /// </summary>
        public int maxCount;
        public int ID;
        /// <summary>
        /// bagIndex is a bag slot, while index is a separate ordering value.
        /// </summary>
        public int index;
        /// <summary>
        /// 物品图片ID
        /// </summary>
        public int resID;
        public string name;
        public string des;
        public int type;
        public int useLevel;
        public int maxLevel;
        public int vipLevel;
        /// <summary>
        /// 职业
        /// </summary>
        public sbyte career;
        public int quality;
        /// <summary>
        /// value is read according to useType.
        /// </summary>
        public int useType;
        public int value;
        public int silver;
        public int gold;
        public int getVip;
        public int vipTime;
        /// <summary>
        /// 品质特效
        /// </summary>
        public int effect;
        /// <summary>
        /// ui is an integer UI code.
        /// </summary>
        public int ui;

        /// <summary>
        /// 道具介绍信息
        /// </summary>
        public string DesInfo;
    }

    /// <summary>
    /// 装备的升级信息
    /// </summary>
    public struct ObjUpgradeData
    {
        /// <summary>
        /// 物品ID
        /// </summary>
        public int Id;
        /// <summary>
        /// 物品等级
        /// </summary>
        public int level;
        /// <summary>
        /// 升级消耗的物品ID
        /// </summary>
        public int pointItemID;
        /// <summary>
        /// 升级消耗的物品ID
        /// </summary>
        public int comuseItem;
        /// <summary>
        /// 物品个数
        /// </summary>
        public int num;
        /// <summary>
        /// 升级介绍
        /// </summary>
        public string des;
    }
}
