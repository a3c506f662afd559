/*
 * Holds four shop tables parsed from XML (boxes, charge entries, charge item descriptions and
 * charge rewards) and answers queries over them. SetConfig invokes a public setter by name through
 * reflection. Each setter replaces its list with a new one built from the document's item
 * elements, resolving text indices through the language table. Queries read those lists directly,
 * so the matching setter must run first. GetVipItemList substitutes an empty list and
 * GetChargeRewardList returns null when unloaded. Lookups by id return a placeholder with id -1 on
 * a miss.
 */
using System.Xml;
using System.Reflection;
using static DefShop;
using System.Collections.Generic;

public class ConfigShop {

    private List<ShopData> shopDataList;
    private List<ShopChargeData> shopChargeData;
    private List<VipItemData> shopChargeItemData;
    private List<ShopChargeRewardData> shopChargeRewardData;

    public ConfigShop()
    {
        Init();
    }

    private void Init()
    {
      
    }



    public void Destroy()
    {
    }

    /// <summary>
    /// GetMethod finds a public method with the given name, and an unknown name is silently
    /// ignored. The arguments in _data must match that method's parameters or Invoke throws.
    /// </summary>
    public void SetConfig(string _fun, params object[] _data)
    {
        MethodInfo mi = this.GetType().GetMethod(_fun);
        if (mi != null)
            mi.Invoke(this, _data);
    }


    public void SetShopData(XmlDocument xmlDoc)
    {
        // A missing or non-numeric attribute makes int.Parse throw, leaving the list holding only
        // the items read before it.
        shopDataList = new List<ShopData>();
        ConfigLanguage language = Main.config.language;
        if (xmlDoc != null)
        {
            int desIndex;
            XmlNodeList nodes = xmlDoc.GetElementsByTagName("item");

            foreach (XmlElement node in nodes)
            {
                ShopData shopData = new ShopData();

                shopData.boxId = int.Parse(node.GetAttribute("index"));

                desIndex = int.Parse(node.GetAttribute("des"));
                shopData.boxContent = language.GetInfoByIndex(desIndex);

                // Unlike image, which is stored as raw text, the name attribute is a language
                // index.
                desIndex = int.Parse(node.GetAttribute("name"));
                shopData.boxName = language.GetInfoByIndex(desIndex);

                shopData.boxPrice = int.Parse(node.GetAttribute("price"));

                shopData.boxSprName = node.GetAttribute("image");

                shopData.itemID = int.Parse(node.GetAttribute("itemID"));

                desIndex = int.Parse(node.GetAttribute("desSpeicial"));
                shopData.boxContentSpecial = language.GetInfoByIndex(desIndex);

                shopDataList.Add(shopData);
            }
        }
    }

    public void SetChargeData(XmlDocument xmlDoc)
    {
        shopChargeData = new List<ShopChargeData>();
        ConfigLanguage language = Main.config.language;
        if (xmlDoc != null)
        {
            int desIndex;
            XmlNodeList nodes = xmlDoc.GetElementsByTagName("item");

            foreach (XmlElement node in nodes)
            {
                ShopChargeData chargeData = new ShopChargeData();

                chargeData.chargeId = int.Parse(node.GetAttribute("ID"));

                chargeData.goldCount = int.Parse(node.GetAttribute("gold"));

                chargeData.type = int.Parse(node.GetAttribute("type"));

                // Attribute names differ from field names here: "first" fills addGoldCount and
                // "price0" fills price.
                chargeData.addGoldCount = int.Parse(node.GetAttribute("first"));

                chargeData.price = int.Parse(node.GetAttribute("price0"));

                // payId stays a raw string, and GetChargeDataStr pairs it with price.
                chargeData.payId = node.GetAttribute("pay_ID");

                chargeData.ItemId = int.Parse(node.GetAttribute("itemID"));

                chargeData.ItemCount = int.Parse(node.GetAttribute("num"));

                desIndex = int.Parse(node.GetAttribute("name"));
                chargeData.title = language.GetInfoByIndex(desIndex);

               

                shopChargeData.Add(chargeData);
            }
        }
    }

    public List<ShopChargeData> GetChargeGoldItem()
    {
        List<ShopChargeData> list = new List<ShopChargeData>();
        for (int i = 0; i < shopChargeData.Count; i++)
        {
            // Only types 2 and 6 are kept, in table order; every other type is skipped.
            if (shopChargeData[i].type != 2 && shopChargeData[i].type != 6)
                continue;

            list.Add(shopChargeData[i]);
        }

        return list;
    }

    public string GetChargeDataStr()
    {
        string str = string.Empty;

        for (int i = 0, cnt = shopChargeData.Count; i < cnt; i++)
        {
            // Each entry becomes payId:￥price, with a separator appended unless it is the last.
            // For entries (a,6),(b,30),(a,6), "a:￥6|" and "b:￥30|" are appended. The final "a:￥6"
            // is already a substring and is skipped, leaving "a:￥6|b:￥30|".
            string tmpStr = string.Format("{0}:￥{1}",
                shopChargeData[i].payId,
                shopChargeData[i].price);

            if (i != cnt - 1)
                tmpStr += "|";

            if (!str.Contains(tmpStr))
                str += tmpStr;

        }

        // A trailing separator remains only when the final entry was skipped as a duplicate, and
        // this removes it, giving "a:￥6|b:￥30" in the example. An empty table yields an empty
        // string.
        if (str.EndsWith("|"))
            str = str.Substring(0, str.Length - 1);

        return str;
    }

    public void SetChargeItemData(XmlDocument xmlDoc)
    {
        shopChargeItemData = new List<VipItemData>();
        if (xmlDoc != null)
        {
            int desIndex;
            // 获得属性集合
            XmlNodeList nodes = xmlDoc.GetElementsByTagName("item");
            foreach (XmlElement node in nodes)
            {
                VipItemData itemData = new VipItemData();
                itemData.itemId = int.Parse(node.GetAttribute("ID"));

                itemData.itemIcon = node.GetAttribute("icon");

                desIndex = int.Parse(node.GetAttribute("desID"));
                // The language table is read through Main.config for each item here rather than
                // cached before the loop as in the other setters.
                itemData.itemDes = Main.config.language.GetInfoByIndex(desIndex);

                shopChargeItemData.Add(itemData);
            }
        }
    }

    public void SetChargeRewardData(XmlDocument xmlDoc)
    {
        shopChargeRewardData = new List<ShopChargeRewardData>();
        if (xmlDoc != null)
        {
    
            // 获得属性集合
            XmlNodeList nodes = xmlDoc.GetElementsByTagName("item");
            foreach (XmlElement node in nodes)
            {
                ShopChargeRewardData itemData = new ShopChargeRewardData();
                // The key attribute fills itemId, while itemID and itemNum describe the granted
                // object and its count.
                itemData.itemId = int.Parse(node.GetAttribute("key"));

                itemData.needNum = int.Parse(node.GetAttribute("needNum"));

                itemData.getObjId = int.Parse(node.GetAttribute("itemID"));

                itemData.getObjCount = int.Parse(node.GetAttribute("itemNum"));


                shopChargeRewardData.Add(itemData);
            }
        }
    }

    public List<ShopChargeRewardData> GetChargeRewardList()
    {
        // Returns the stored list itself, so changes made by callers affect later reads. It is
        // null until SetChargeRewardData has run.
        return shopChargeRewardData;
    }

    /// <summary>
    /// 通过充值ID获得数据
    /// </summary>
    /// <param name="chargeId"></param>
    /// <returns></returns>
    public ShopChargeData GetChargeDataById(int chargeId)
    {
        // A linear search returns the first match, so any later entry with the same id is never
        // found.
        for (int i = 0, cnt = shopChargeData.Count; i < cnt; i++)
        {
            if (shopChargeData[i].chargeId == chargeId)
            {
                return shopChargeData[i];
            }
        }

        // A miss returns a new entry whose chargeId of -1 marks it as not found.
        return new ShopChargeData { chargeId = -1}; ;
    }

    /// <summary>
    /// 通过充值类型获得数据
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public List<ShopChargeData> GetChargeDataByType(int type)
    {
        // Collects every entry of the given type in table order, and an unmatched type gives an
        // empty list.
        List<ShopChargeData> list = new List<ShopChargeData>();
        for (int i = 0, cnt = shopChargeData.Count; i < cnt; i++)
        {
            if (shopChargeData[i].type == type)
            {
                list.Add(shopChargeData[i]);
            }
        }

        return list;

    }




    /// <summary>
    /// 通过宝箱ID获得数据
    /// </summary>
    /// <param name="boxId"></param>
    /// <returns></returns>
    public ShopData GetDataById(int boxId)
    {
        for (int i = 0, cnt = shopDataList.Count; i < cnt; i++)
        {
            if (shopDataList[i].boxId == boxId)
            {
                return shopDataList[i];
            }
        }

        // A boxId of -1 marks a missing box.
        return new ShopData { boxId = -1 }; ;
    }

    /// <summary>
    /// 获得vip模块的item信息
    /// </summary>
    /// <returns></returns>
    public List<VipItemData> GetVipItemList()
    {
        // Lazily creates an empty list so callers never receive null, even before
        // SetChargeItemData runs.
        if (shopChargeItemData == null)
            shopChargeItemData = new List<VipItemData>();
        return shopChargeItemData;
    }




}
