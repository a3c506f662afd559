/*
 * Loads chat lines from XML, turns each words index into text through Main.config.language, and
 * serves the lines by ID or by type and head icon. SetConfig invokes the loader by name, and the
 * lookups only read chatDataList.
 */
using System.Xml;
using System.Collections.Generic;
using System.Reflection;

using UnityEngine;

///  配置表系统
public class ConfigChat
{
	private List<DefChat.ChatData> chatDataList = new List<DefChat.ChatData> ();

	/// 构造函数	
	public ConfigChat ()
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
		if (method != null) 
		{
			method.Invoke (this, _data);
		}
	}

	/// 保存聊天数据
	/// <param name="_xmlDoc">_xml document.</param>
	public void SaveChatData (XmlDocument _xmlDoc)
	{
		// Cleared even for null input, which leaves no chat lines.
		chatDataList.Clear();
		if(_xmlDoc == null) {
			return ;
		}
		ConfigLanguage _Language=Main.config.language;
		int index = 0;
		XmlNodeList items = _xmlDoc.GetElementsByTagName ("item");	
		foreach(XmlElement item in items) 
		{
			DefChat.ChatData data=new DefChat.ChatData();
			data.ID = int.Parse(item.GetAttribute("ID"));
			data.type = int.Parse(item.GetAttribute("type"));
			data.headIco = int.Parse(item.GetAttribute("headIco"));
			index = int.Parse(item.GetAttribute("words"));
			data.text = _Language.GetInfoByIndex(index);
			data.image = item.GetAttribute("image");
			
			chatDataList.Add(data);
		}
	}

	/// <summary>
	/// 通过type类型和头像ID获取聊天列表
	/// </summary>
	/// <returns>The chat list by head icon.</returns>
	/// <param name="_type">_type.</param>
	/// <param name="_headIco">_head ico.</param>
	public List<DefChat.ChatData> GetChatDataList(int _type, int _headIco)
	{
		// 1为默认战斗回合对话、2为异兽波次加载时对话
		if(_type == 1 || _type == 2)
		{
			// Types 1 and 2 are filtered: a line with headIco 0 matches every requested head,
			// otherwise its headIco must equal _headIco. For example, lines (type 1, head 0), (1,
			// 5) and (1, 7) asked for with (1, 5) return the first two.
			List<DefChat.ChatData> list = new List<DefChat.ChatData>();
			for(int i=0;i<chatDataList.Count;i++)
			{
				if(chatDataList[i].type==_type)
				{
					if(chatDataList[i].headIco!=0)
					{
						if(chatDataList[i].headIco != _headIco)
						{
							continue;
						}
					}
					list.Add(chatDataList[i]);
				}
			}
			return list;
		}

		// Any other type gets the whole internal list, unfiltered and not copied.
		return chatDataList;
	}

	/// <summary>
	/// Gets the chat data.
	/// </summary>
	/// <returns>The chat data.</returns>
	/// <param name="_ID">_I.</param>
	public DefChat.ChatData GetChatData(int _ID)
	{
		for(int i=0;i<chatDataList.Count;i++)
		{
			if(chatDataList[i].ID==_ID)
			{
				return chatDataList[i];
			}
		}
		// A blank record means no line has _ID.
		DefChat.ChatData data=new DefChat.ChatData();
		
		return data;
	}

}
