/*
	创建时间：	2015/8/21 19:42:50
	功能描述：	DataBlackMarket.cs 
*/
using System.Collections.Generic;
using VALBEZA;

/// <summary>
/// Data black market.
/// </summary>
public class DataBlackMarket
{
    /// <summary>
    /// Refresh cost as last set by SetRefreshPrice; it stays 0 until then.
    /// </summary>
    private int refreshBlackMarketPrice;
    private int refreshFinishTime;
    /// <summary>
    /// Null until SaveMarketData runs, so GetMarketItemInfo returns null before the first save.
    /// </summary>
    private Dictionary<int, BlackMarketItem> marketItemDic;

    public DataBlackMarket()
    {
    }

    public void SaveMarketData(BlackMarketItem[] itemData)
    {
        // A new dictionary replaces the old one, so callers holding the old one keep stale data. A
        // duplicate index throws.
        marketItemDic = new Dictionary<int, BlackMarketItem>();
        for (int i = 0, max = itemData.Length; i < max; i++)
        {
            marketItemDic.Add(itemData[i].index, itemData[i]);
        }
    }

    public void SetRefreshPrice(int price)
    {
        refreshBlackMarketPrice = price;
    }

    public int GetRefreshPrice()
    {
        return refreshBlackMarketPrice;
    }

    /**调整刷新时间*/
    public void SetRefreshFinishTime(int time)
    {
        refreshFinishTime = time;
    }

    /**调整刷新时间*/
    public void RefreshTimeCountDown()
    {
        // Counts down by one per call and stops at 0, so 3 reaches 0 after three calls and stays
        // there.
        if (refreshFinishTime > 0)
        {
            refreshFinishTime--;
        }
    }

    /**商店存储的刷新时间  为了解决回公会或者重进游戏的秒数不能同步问题*/
    public int GetRefreshFinishTime()
    {
        return refreshFinishTime;
    }

    /**获取商店物品索引*/
    public Dictionary<int, BlackMarketItem> GetMarketItemInfo()
    {
        return marketItemDic;
    }

    public void SetMarketItemIsBuy(int itemId)
    {
        // The key is the item's index field, as used in SaveMarketData. Setting type to 1 changes
        // the stored item in place.
        if (marketItemDic.ContainsKey(itemId))
        {
            marketItemDic[itemId].type = 1;
        }
    }
}
