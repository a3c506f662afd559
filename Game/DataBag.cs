/*
 * Keeps the player's bag as item records keyed by item id. The bag is rebuilt whole from server
 * BagItem arrays and adjusted by AddCount and SetGold, which take a template from goods config for
 * ids not yet held. A separate map gives frame names for a fixed set of currency and key ids.
 * Static helpers map soul ids and qualities to types and frame names.
 */
using System;
using System.Collections.Generic;
using VALBEZA;

/*
	创建时间：	2015/2/3 12:32:22
	功能描述：	背包数据
*/

public class DataBag
{
    public const int GOLD_ID = 210002;
    public const int SKILL_SEGMENT_ID = 8000000;
    public const int EQUIP_SEGMENT_ID = 9000000;
    public const int SPECIAL_LOTTERY_KEY_ID = 210012;
    public const int VIP_ID = 210004;
    public const int ALL_POWERFUL_SOUL = 210013; //全能之魂

    /// <summary>
    /// Filled once by the static constructor: seven consecutive ids plus SPECIAL_LOTTERY_KEY_ID.
    /// </summary>
    public static readonly List<int> KEYS_List_ID;//宝箱列表
    /// <summary>
    /// Maps item ids to frame names and is filled only through SetGoodsQuality.
    /// </summary>
    private Dictionary<int, string> goods_quality = new Dictionary<int, string>();

    static DataBag()
	{
        List<int> list = new List<int>();
        list.Add(210005);
        list.Add(210006);
        list.Add(210007);
        list.Add(210008);
        list.Add(210009);
        list.Add(210010);
        list.Add(210011);
        list.Add(SPECIAL_LOTTERY_KEY_ID);
        KEYS_List_ID = list;
	}

	public const int ITEM_FULL_LEVEL = 5;
	private Dictionary<int, DefGoods.GoodsData> goodsDic = new Dictionary<int, DefGoods.GoodsData>();
	public DataBag()
	{
	}
	public void Destroy()
	{
	}

    public bool IsFreeSpecialLottery()
    {
        // True whenever at least one special lottery key is in the bag.
        int count = GetCount(SPECIAL_LOTTERY_KEY_ID);
        if (count == 0)
        {
            return false;
        }
        return true;
    }

    public void SetGoodsQuality(int itemId, int qualityId)
    {
        // Only the listed key, gold, segment, VIP and soul ids are stored; other ids are ignored.
        // Dictionary.Add throws if the same id is registered twice.
        if (KEYS_List_ID.Contains(itemId) || itemId == GOLD_ID || itemId == SKILL_SEGMENT_ID || itemId == EQUIP_SEGMENT_ID 
            || itemId == VIP_ID || itemId == ALL_POWERFUL_SOUL)
        {
            goods_quality.Add(itemId, _getGoodsFrameNameByQualityId(qualityId));
        }
    }

    private string _getGoodsFrameNameByQualityId(int qualityId)
    {
        switch (qualityId)
        {
            case 2:
                return "lvsewupingkuang";
            case 3:
                return "lansewupingkuang";
            case 4:
                return "zisewupingkuang";
            // Any quality other than 2 or 3 gets the same frame name as quality 4.
            default:
                return "zisewupingkuang";
        }
    }

    public string GetGoodsFrame(int itemId)
    {
        // Throws KeyNotFoundException for an id that SetGoodsQuality never stored.
        return goods_quality[itemId];
    }
    /// <summary>
    /// 清空原有数据，重新保存背包数据
    /// </summary>
    /// <param name="bagData"></param>
	public void SaveBagData(BagItem[] bagData)
	{
		// Gold is read before the clear and written back afterwards, so the earlier gold count
		// survives the rebuild. It also overrides any gold entry inside bagData.
		int gold = GetGoldCount();
		goodsDic.Clear();
		for(int i=0, max=bagData.Length; i<max; i++)
		{
			DefGoods.GoodsData _data = new DefGoods.GoodsData();
			_data.ID = bagData[i].itemId;
			_data.bagIndex = bagData[i].bagIndex;
			_data.count  = bagData[i].count;
			// A duplicate itemId in bagData makes Add throw.
			goodsDic.Add(_data.ID, _data);
		}
		SetGold(gold);
        if (Main.scene.loading != null)
        {
            // Reports the finished bag load to the loading screen, if one is active.
            Main.scene.loading.CountCmd();
        }
	}
	/// <summary>
	/// 通过id获取物品
	/// </summary>
	/// <param name="id">Identifier.</param>
	public DefGoods.GoodsData GetDataById(int id)
	{
		if(goodsDic.ContainsKey(id))
		{
			return goodsDic[id];
		}
		// A missing id yields a new empty record, not null.
		return new DefGoods.GoodsData();
	}
	/// <summary>
	/// 获取物品数量
	/// </summary>
	/// <returns>The count.</returns>
	/// <param name="itemId">Item identifier.</param>
	public int GetCount(int itemId)
	{
		if(goodsDic.ContainsKey(itemId))
		{
			return goodsDic[itemId].count;
		}
		return 0;
	}
	/// <summary>
	/// 累加物品数量 背包没有则添加
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="addCount">Add count.</param>
	public void AddCount(int id, int addCount)
	{
		DefGoods.GoodsData data;
		if(goodsDic.ContainsKey(id))
		{
			data = goodsDic[id];
			data.count += addCount;
			// The changed record is written back so the dictionary holds the new count.
			goodsDic[id] = data;
		}
		else
		{
			// An item not yet in the bag starts from its goods config entry, with count set to
			// addCount.
			data = Main.config.goods.GetGoodsData(id);
			data.count = addCount;
			goodsDic.Add(id, data);
		}
	}
	/// <summary>
	/// 设置金币数量
	/// </summary>
	public void SetGold(int goldCount)
	{
		DefGoods.GoodsData data;
		if(goodsDic.ContainsKey(GOLD_ID))
		{
			data = goodsDic[GOLD_ID];
			data.count = goldCount;
			goodsDic[GOLD_ID] = data;
		}
		else
		{
			data = Main.config.goods.GetGoodsData(GOLD_ID);
			data.count = goldCount;
			goodsDic.Add(GOLD_ID, data);
		}
	}
	/// <summary>
	/// 增加金币数量
	/// </summary>
	public void AddGold(int addCount)
	{
		AddCount(GOLD_ID, addCount);
	}
	/// <summary>
	/// 获取金币数量
	/// </summary>
	/// <returns>The gold count.</returns>
	public int GetGoldCount()
	{
		return GetCount(GOLD_ID);
	}

    /////////////////////////////////////////////////原武魂功能
    public static int GetSoulType(int itemId)
    {
        // Both bounds are exclusive: 5000001 gives 1, while 5000000 and 6000000 give -1.
        if (itemId > 5000000 && itemId < 6000000)
            return 1;
        if (itemId > 6000000 && itemId < 7000000)
            return 2;
        return -1;
    }

    public static string GetSoulFrameByQuality(int quality)
    {
        string str = string.Empty;
        if (quality == 3)
            str = "lansehun";
        else if (quality == 4)
            str = "zisehun";
        else
            str = "putonghun";
        // Quality 3 and 4 have their own frames; every other value gets the default frame.
        return str;
    }
}
