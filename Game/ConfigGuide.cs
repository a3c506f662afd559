/*
 * Loads tutorial guide steps and loading tips from XML. Guide steps go into a dictionary keyed by
 * ID, and lastID tracks the largest ID seen. That dictionary is never cleared, so a later load
 * adds to or overwrites earlier entries. Tips are kept in a list, and GetRandomTips draws one at
 * random from group 1 or group 2. Text attributes hold language-table indexes, so the language
 * config must be loaded first.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using UnityEngine;

public class ConfigGuide
{
	/// <summary>
	/// 0 means no guide step has been loaded.
	/// </summary>
	private int lastID = 0;

	private Dictionary<int, DefGuide.GuideData> guideDataList = new Dictionary<int, DefGuide.GuideData>();

	private List<DefGuide.TipsData> tipsDataList = new List<DefGuide.TipsData>();

	public ConfigGuide()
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

	public void SetGuideData(XmlDocument _xmlDoc)
	{
		if (_xmlDoc != null)
		{
			ConfigLanguage language = Main.config.language;
			XmlNodeList xmlNodeList = _xmlDoc.GetElementsByTagName("item");
			foreach (XmlElement xmlElement in xmlNodeList)
			{
				DefGuide.GuideData guideData = new DefGuide.GuideData();
				string text = string.Empty;
				List<string> list = new List<string>();
				guideData.ID = int.Parse(xmlElement.GetAttribute("ID"));
				guideData.type = int.Parse(xmlElement.GetAttribute("type"));
				guideData.connectID = int.Parse(xmlElement.GetAttribute("connectID"));
				guideData.offsetX = int.Parse(xmlElement.GetAttribute("offsetX"));
				guideData.offsetY = int.Parse(xmlElement.GetAttribute("offsetY"));
				guideData.page = int.Parse(xmlElement.GetAttribute("page"));
				guideData.targetName = xmlElement.GetAttribute("target");
				guideData.desTipLocation = int.Parse(xmlElement.GetAttribute("tipLocation"));
				int num = int.Parse(xmlElement.GetAttribute("tipDes"));
				// A tipDes index of 0 is stored as the text "0" rather than looked up, which would
				// give an empty string.
				if (num == 0)
				{
					guideData.tipDes = num.ToString();
				}
				else
				{
					guideData.tipDes = language.GetInfoByIndex(num);
				}
				guideData.relinkType = int.Parse(xmlElement.GetAttribute("relinkType"));
				guideData.relinkValue = int.Parse(xmlElement.GetAttribute("relinkValue"));
				guideData.round = int.Parse(xmlElement.GetAttribute("roundType"));
				num = int.Parse(xmlElement.GetAttribute("tipsDes"));
				guideData.tips = language.GetInfoByIndex(num);
				guideData.tipPicName = xmlElement.GetAttribute("tipPic");
				guideData.moveTargetList = new List<Vector2>();
				text = xmlElement.GetAttribute("moveTarget");
				// "0" means no points. Otherwise points are separated by '-' and each is "x,y".
				// For example, "100,200-300,50" gives (100,200) and (300,50). Each point needs two
				// integers, or the indexing below throws.
				if (text != "0")
				{
					list = Main.monoTool.CutString(text, '-');
					for (int i = 0; i < list.Count; i++)
					{
						List<int> point = Main.monoTool.CutStringToInt(list[i], ',');
						Vector2 pos = new Vector2(point[0], point[1]);
						guideData.moveTargetList.Add(pos);
					}
				}
				guideData.gemList = new List<Vector2>();
				text = xmlElement.GetAttribute("gemList");
				if (text != "0")
				{
					list = Main.monoTool.CutString(text, '-');
					for (int j = 0; j < list.Count; j++)
					{
						List<int> point = Main.monoTool.CutStringToInt(list[j], ',');
						Vector2 pos = new Vector2(point[0], point[1]);
						guideData.gemList.Add(pos);
					}
				}
				// A repeated ID replaces the earlier step.
				this.guideDataList[guideData.ID] = guideData;
				// Together these branches keep the largest ID. For example, IDs 3, 9, 5 leave
				// lastID at 9.
				if (this.lastID == 0)
				{
					this.lastID = guideData.ID;
				}
				else if (guideData.ID > this.lastID)
				{
					this.lastID = guideData.ID;
				}
			}
		}
	}

	/// <summary>
	/// Replaces tipsDataList on each call. The tip ID comes from the "num" attribute.
	/// </summary>
	public void SetTipsData(XmlDocument _xmlDoc)
	{
		this.tipsDataList.Clear();
		if (_xmlDoc != null)
		{
			ConfigLanguage language = Main.config.language;
			XmlNodeList xmlNodeList = _xmlDoc.GetElementsByTagName("item");
			foreach (XmlElement xmlElement in xmlNodeList)
			{
				DefGuide.TipsData tipsData = new DefGuide.TipsData();
				string text = string.Empty;
				List<string> list = new List<string>();
				tipsData.ID = int.Parse(xmlElement.GetAttribute("num"));
				tipsData.group = int.Parse(xmlElement.GetAttribute("group"));
				int num = int.Parse(xmlElement.GetAttribute("des"));
				tipsData.des = language.GetInfoByIndex(num);
				this.tipsDataList.Add(tipsData);
			}
		}
	}

	public DefGuide.GuideData GetGuideData(int _ID)
	{
		// A missing ID returns a new GuideData with ID 0, which callers can test for.
		DefGuide.GuideData result = new DefGuide.GuideData();
		result.ID = 0;
		if (this.guideDataList.ContainsKey(_ID))
		{
			return this.guideDataList[_ID];
		}
		return result;
	}

	public int GetLastID()
	{
		return this.lastID;
	}

	public DefGuide.TipsData GetRandomTips(bool isMatch)
	{
		// isMatch selects group 1; otherwise group 2 is used.
		List<DefGuide.TipsData> list = new List<DefGuide.TipsData>();
		if (isMatch)
		{
			for (int i = 0; i < this.tipsDataList.Count; i++)
			{
				if (this.tipsDataList[i].group == 1)
				{
					list.Add(this.tipsDataList[i]);
				}
			}
		}
		else
		{
			for (int j = 0; j < this.tipsDataList.Count; j++)
			{
				if (this.tipsDataList[j].group == 2)
				{
					list.Add(this.tipsDataList[j]);
				}
			}
		}
		// The int overload of Random.Range excludes the upper bound, so the index falls in
		// 0..Count-1. The chosen group must hold at least one tip; with none, Range returns 0 and
		// the indexer throws.
		return list[Random.Range(0, list.Count)];
	}
}
