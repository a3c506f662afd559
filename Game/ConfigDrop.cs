/*
 * Reads drop records from XML into a Hashtable keyed by ID and answers queries by ID, including
 * the battles each drop is tied to. Loading adds to the table without clearing it, so repeated
 * loads merge, and a later record replaces an earlier one with the same ID.
 */
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using UnityEngine;

///  配置表系统
public class ConfigDrop
{
	private Hashtable dropDataList = new Hashtable ();

	/// 构造函数	
	public ConfigDrop ()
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

	/// 设置掉落数据
	/// <param name="_xmlDoc">_xml document.</param>
	public void SetDropData (XmlDocument _xmlDoc)
	{
		XmlNodeList items = _xmlDoc.GetElementsByTagName ("item");
		foreach (XmlElement item in items) {
			
			string _attribute=string.Empty;
			List<int> _list = new List<int>();
			DefDrop.DropData _data=new DefDrop.DropData();
			_data.ID = int.Parse(item.GetAttribute("ID"));
			_data.type  = int.Parse(item.GetAttribute("type"));
			_data.des  = item.GetAttribute("des");
			_data.battleIDList = new List<int>();
			
			// A value of "0" keeps the empty battle list; otherwise the list is CutStringToInt's
			// result with '-' as the separator, used only when it is not null.
			_attribute = item.GetAttribute("battle");
			if(_attribute != "0")
			{
				_list = Main.monoTool.CutStringToInt(_attribute,'-');
				if(_list != null) {
					_data.battleIDList = _list;
				}
			}
			// Keys are boxed ints, which matches the int lookups in GetDropData and
			// GetDropBattleList.
			dropDataList[_data.ID] = _data;
		}
	}
	
	/// 获取掉落条件
	/// <returns>The drop data.</returns>
	/// <param name="_ID">_I.</param>
	public DefDrop.DropData GetDropData (int _ID)
	{
		DefDrop.DropData _data=new DefDrop.DropData();
		if(dropDataList.ContainsKey(_ID)) {
			return (DefDrop.DropData)dropDataList[_ID];
		}
		return _data;
	}

	/// 获取可掉落战斗ID集合
	/// <returns>The drop battle list.</returns>
	/// <param name="_ID">_I.</param>
	public List<int> GetDropBattleList(int _ID)
	{
		// Returns null for an unknown ID, whereas GetDropData returns a blank record.
		if(dropDataList.ContainsKey(_ID)) {
			return ((DefDrop.DropData)dropDataList[_ID]).battleIDList;
		}
		return null;
	}

}
