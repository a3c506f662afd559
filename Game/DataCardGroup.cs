/*
 * Joins server card-group entries with their shop charge config into a list sorted by id. That
 * list then supports lookups, icon lists and filtering out bought entries. SaveInfo must run
 * before any other method, because infoList is null until then. RemoveItemById does not delete
 * anything; it marks an entry bought, which GetNotByGroupInfo then leaves out.
 */
using System;
using System.Collections.Generic;
using VALBEZA;

/// <summary>
/// 卡牌组合数据
/// </summary>
public class DataCardGroup
{
    /// <summary>
    /// A baseInfo.type equal to this marks an entry as bought.
    /// </summary>
    private const int ITEM_BUY = 1;

    private List<CardGroupInfo> infoList;

    public DataCardGroup()
    { 
    
    }

    public void SaveInfo(GoldRewardInfo[] infoArray)
    {
        infoList = new List<CardGroupInfo>();
        for (int i = 0; i < infoArray.Length; i++)
        {
            // Title and payId come from shop config for the same id; the rest comes from the
            // server entry.
            DefShop.ShopChargeData originalInfo = Main.config.shop.GetChargeDataById(infoArray[i].id);
            CardGroupInfo info = new CardGroupInfo();
            info.baseInfo = infoArray[i];
            info.itemName = originalInfo.title;
            info.itemId = infoArray[i].id;
            info.payId = originalInfo.payId;
            infoList.Add(info);
        }
        // Sorted ascending by itemId, so ids 3, 1, 2 are stored as 1, 2, 3.
        infoList.Sort(delegate(CardGroupInfo x, CardGroupInfo y)
        {
            return x.itemId.CompareTo(y.itemId);
        });
    }
    /// <summary>
    /// 根据id获取组合信息
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public CardGroupInfo GetInfoById(int index)
    {
        CardGroupInfo info = new CardGroupInfo();
        // When no entry matches, the returned value has itemId -1 and empty other fields.
        info.itemId = -1;
        for (int i = 0, count = infoList.Count; i < count; i++)
        {
            if (infoList[i].itemId == index)
            {
                info = infoList[i];
                break;
            }
        }
        return info;
    }

    public string[] GetAllIconArray()
    {
        List<string> list = new List<string>();
        for (int i = 0; i < infoList.Count; i++)
        {
            // The icon list takes the server entry's name field, in sorted id order.
            list.Add(infoList[i].baseInfo.name);
        }
        return list.ToArray();
    }

    public List<CardGroupInfo> GetNotByGroupInfo()
    {
        List<CardGroupInfo> list = new List<CardGroupInfo>();
        for (int i = 0; i < infoList.Count; i++)
        {
            if (infoList[i].baseInfo.type != ITEM_BUY)
            {
                list.Add(infoList[i]);
            }
        }
        
        return list;
    }

    public void RemoveItemById(int id)
    {
        for (int i = 0; i < infoList.Count; i++)
        {
            if (infoList[i].itemId == id)
            {
                // Sets the shared baseInfo's type to ITEM_BUY, so the entry stays in the list but
                // is left out by GetNotByGroupInfo.
                infoList[i].baseInfo.type = 1;
                break;
            }
        }
    }

    public bool IsCardGroupItem(int buyId)
    {
        for (int i = 0; i < infoList.Count; i++)
        {
            if (infoList[i].itemId == buyId)
            {
                return true;
            }
        }
        return false;
    }

    public struct CardGroupInfo
    {
        public GoldRewardInfo baseInfo;
        public string itemName;
        public int itemId;
        public string payId;
    }
}
