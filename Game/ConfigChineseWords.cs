/*
 * Builds an index-to-text table from XML, turning each info index into text through
 * Main.config.language, and looks entries up by their own index. SetConfig reaches the loader by
 * name.
 */
using System.Xml;
using System.Collections.Generic;
using System.Reflection;

using UnityEngine;

///  配置表系统
public class ConfigChineseWords
{
	private List<DefChineseWords.ChineseWords> infoList = new List<DefChineseWords.ChineseWords> ();

	/// 构造函数	
	public ConfigChineseWords ()
	{
		// 初始化
		Init ();
	}
	
	/// 初始化
	private void Init ()
	{
		
	}

	/// 销毁
	public void Destroy ()
	{
		
	}

	/// 配置设置函数
	/// <param name="_fun">_fun.</param>
	/// <param name="_data">_data.</param>
	public void SetConfig (string _fun, object[] _data)
	{
		MethodInfo method = GetType ().GetMethod (_fun);
		if (method != null) {
			method.Invoke (this, _data);
		}
	}

	/// <summary>
	/// Sets the chinese data.用来保存数据
	/// </summary>
	/// <param name="xmlDoc">Xml document.</param>
	public void SetChineseWordsData (XmlDocument xmlDoc)
	{
		// Cleared first, so a null document leaves the table empty.
		infoList.Clear();
		int index = 0;
		ConfigLanguage _Language=Main.config.language;
		if (xmlDoc != null) 
		{
			XmlNodeList list = xmlDoc.GetElementsByTagName ("item");
			foreach(XmlElement item in list) 
			{
				DefChineseWords.ChineseWords chinese=new DefChineseWords.ChineseWords();
				// index is the key that GetInfoByIndex searches; info is only an index into the
				// language table.
				chinese.index = int.Parse(item.GetAttribute("index"));
				index = int.Parse(item.GetAttribute("info"));
				chinese.info = _Language.GetInfoByIndex(index);
				infoList.Add(chinese);
			}
			
		}

	}
	
	/// 通过ID查看数据
	public DefChineseWords.ChineseWords GetInfoByIndex(int index)
	{
		for (int i=0; i<infoList.Count; i++) 
		{
			if(infoList[i].index == index)
			{
				return infoList[i];
			}
		}

		// An index of -1 marks a miss, so check it before using info.
		DefChineseWords.ChineseWords word = new DefChineseWords.ChineseWords ();
		word.index = -1;
		return word;
	}

}
