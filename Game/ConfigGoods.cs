/*
 * Loads item definitions and upgrade rows from XML and answers lookups by item ID. SetGoodsData
 * and SetUpgrade are reached through SetConfig by name, and each call rebuilds its list. Loading
 * goods also resolves name and description text through the language table, colours the name by
 * quality, pushes each quality into the bag data, and registers each ID in an index table with
 * type 1. The language and colour configs must be loaded before goods. SetUpgrade must run before
 * GetPointItemData or GetPointItemId, which use upgradeList directly.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

public class ConfigGoods
{
	private List<DefGoods.GoodsData> goodsDataList = new List<DefGoods.GoodsData>();

	private List<DefGoods.ObjUpgradeData> upgradeList;

	/// <summary>
	/// Maps item ID to a type code as boxed ints. The first registration of an ID wins.
	/// </summary>
	private Hashtable AllItemIndexTable = new Hashtable();

	public ConfigGoods()
	{
		this.Init();
	}

	private void Init()
	{
	}

	public void Destroy()
	{
	}

	public void SetConfig(string _fun, object[] _data)
	{
		MethodInfo method = base.GetType().GetMethod(_fun);
		if (method != null)
		{
			method.Invoke(this, _data);
		}
	}

	public void SetGoodsData(XmlDocument _xmlDoc)
	{
		// Only the list is cleared. AllItemIndexTable keeps IDs from earlier loads with their
		// first type.
		this.goodsDataList.Clear();
		if (_xmlDoc != null)
		{
			ConfigLanguage language = Main.config.language;
			XmlNodeList xmlNodeList = _xmlDoc.GetElementsByTagName("item");
			foreach (XmlElement xmlElement in xmlNodeList)
			{
				DefGoods.GoodsData goodsData = new DefGoods.GoodsData();
				goodsData.ID = int.Parse(xmlElement.GetAttribute("ID"));
				goodsData.des = xmlElement.GetAttribute("des");
				goodsData.resID = int.Parse(xmlElement.GetAttribute("resID"));
				goodsData.index = int.Parse(xmlElement.GetAttribute("index"));
				goodsData.type = int.Parse(xmlElement.GetAttribute("type"));
				goodsData.quality = int.Parse(xmlElement.GetAttribute("quality"));
				int num = int.Parse(xmlElement.GetAttribute("name"));
				string infoByIndex = language.GetInfoByIndex(num);
				// The displayed name is the language text passed through the colour config for
				// this quality.
				goodsData.name = Main.config.color.GetColorByQuality(infoByIndex, goodsData.quality);
				goodsData.vipLevel = int.Parse(xmlElement.GetAttribute("vipLevel"));
				goodsData.useType = int.Parse(xmlElement.GetAttribute("useType"));
				goodsData.value = int.Parse(xmlElement.GetAttribute("value"));
				goodsData.maxCount = int.Parse(xmlElement.GetAttribute("count"));
				goodsData.gold = int.Parse(xmlElement.GetAttribute("gold"));
				goodsData.getVip = int.Parse(xmlElement.GetAttribute("getVip"));
				goodsData.vipTime = int.Parse(xmlElement.GetAttribute("vipTime"));
				goodsData.effect = int.Parse(xmlElement.GetAttribute("effect"));
				goodsData.ui = int.Parse(xmlElement.GetAttribute("ui"));
				// Side effect: the bag data learns each item's quality while goods load.
				Main.data.bag.SetGoodsQuality(goodsData.ID, goodsData.quality);
				num = int.Parse(xmlElement.GetAttribute("desInfo"));
				goodsData.DesInfo = language.GetInfoByIndex(num);
				this.goodsDataList.Add(goodsData);
				this.AddItemIndex(goodsData.ID, 1);
			}
		}
	}

	public void AddItemIndex(int _ID, int _type)
	{
		// Duplicates are ignored. After AddItemIndex(5, 1), a later AddItemIndex(5, 2) leaves 5
		// mapped to 1.
		if (!this.AllItemIndexTable.ContainsKey(_ID))
		{
			this.AllItemIndexTable.Add(_ID, _type);
		}
	}

	public int CheckItemType(int _ID)
	{
		if (this.AllItemIndexTable.ContainsKey(_ID))
		{
			return (int)this.AllItemIndexTable[_ID];
		}
		// 0 means the ID was never registered.
		return 0;
	}

	public DefGoods.GoodsData GetGoodsData(int _ID)
	{
		// When no ID matches, the caller gets this newly constructed GoodsData. With duplicate
		// IDs, the first in file order is returned.
		DefGoods.GoodsData result = new DefGoods.GoodsData();
		if (this.goodsDataList != null)
		{
			for (int i = 0; i < this.goodsDataList.Count; i++)
			{
				if (this.goodsDataList[i].ID == _ID)
				{
					return this.goodsDataList[i];
				}
			}
		}
		return result;
	}

	public void SetUpgrade(XmlDocument xmlDoc)
	{
		this.upgradeList = new List<DefGoods.ObjUpgradeData>();
		XmlNodeList xmlNodeList = xmlDoc.GetElementsByTagName("item");
		foreach (XmlElement xmlElement in xmlNodeList)
		{
			DefGoods.ObjUpgradeData objUpgradeData = new DefGoods.ObjUpgradeData();
			objUpgradeData.Id = int.Parse(xmlElement.GetAttribute("ID"));
			objUpgradeData.level = int.Parse(xmlElement.GetAttribute("level"));
			objUpgradeData.pointItemID = int.Parse(xmlElement.GetAttribute("pointItemID"));
			objUpgradeData.comuseItem = int.Parse(xmlElement.GetAttribute("comuseItem"));
			objUpgradeData.num = int.Parse(xmlElement.GetAttribute("num"));
			int num = int.Parse(xmlElement.GetAttribute("desID"));
			string text = Main.config.language.GetInfoByIndex(num);
			// A language entry whose text is exactly "0" is stored as empty.
			text = ((!(text == "0")) ? text : string.Empty);
			objUpgradeData.des = text;
			this.upgradeList.Add(objUpgradeData);
		}
	}

	public DefGoods.ObjUpgradeData GetPointItemData(int itemId, int itemLevel)
	{
		// A level above 5, or exactly 1, is looked up as 5. For example, 7→5 and 1→5, while 3
		// stays 3 and 0 stays 0.
		if (itemLevel > 5 || itemLevel == 1)
		{
			itemLevel = 5;
		}
		for (int i = 0; i < this.upgradeList.Count; i++)
		{
			if (this.upgradeList[i].Id == itemId && this.upgradeList[i].level == itemLevel)
			{
				return this.upgradeList[i];
			}
		}
		// Returns the type's default when no row has both this Id and the adjusted level.
		return default(DefGoods.ObjUpgradeData);
	}

	public int GetPointItemId(int itemId)
	{
		// Returns the pointItemID of the first row with this Id, whatever its level.
		for (int i = 0; i < this.upgradeList.Count; i++)
		{
			if (this.upgradeList[i].Id == itemId)
			{
				return this.upgradeList[i].pointItemID;
			}
		}
		return 0;
	}
}
