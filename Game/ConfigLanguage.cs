/*
 * Holds the localized string table keyed by numeric index. It is loaded once from XML and queried
 * by the other config classes to turn text IDs into strings.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using UnityEngine;

public class ConfigLanguage
{
	private Dictionary<int, string> infoDic = new Dictionary<int, string>();

	public ConfigLanguage()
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

	public void SetLanguage(XmlDocument xmlDoc)
	{
		// Once the table holds entries, later loads are ignored, so the first non-empty load wins.
		if (this.infoDic.Count != 0)
		{
			return;
		}
		if (xmlDoc != null)
		{
			XmlNodeList xmlNodeList = xmlDoc.GetElementsByTagName("item");
			foreach (XmlElement xmlElement in xmlNodeList)
			{
				int num = int.Parse(xmlElement.GetAttribute("index"));
				string text = xmlElement.GetAttribute("words");
				if (this.infoDic.ContainsKey(num))
				{
					// A duplicate index is logged, and then Add throws, which stops the rest of
					// the load.
					Debug.LogError(num);
				}
				this.infoDic.Add(num, text);
			}
		}
	}

	public string GetInfoByIndex(int index)
	{
		// Index 0 gives an empty string. An unknown index gives a fixed message followed by the
		// number, so callers never get null.
		if (index != 0)
		{
			if (this.infoDic.ContainsKey(index))
			{
				return this.infoDic[index];
			}
			return "不存在此字符串：" + index;
		}
		else
		{
			return string.Empty;
		}
	}
}
