/*
 * Keeps a list of compose records read from XML and finds one by its ID or by its composeID.
 * SetConfig calls SetComposeData by name, which clears and refills the list.
 */
using System.Xml;
using System.Collections.Generic;
using System.Reflection;

using UnityEngine;

///  配置表系统
public class ConfigCompose
{
	private List<DefCompose.ComposeData> composeDataList = new List<DefCompose.ComposeData> ();

	/// 构造函数	
	public ConfigCompose ()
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

	/// 设置合成信息
	public void SetComposeData(XmlDocument _xmlDoc)
	{
		// Null input clears the list and stops.
		composeDataList.Clear();
		if(_xmlDoc == null) {
			return ;
		}

		XmlNodeList items = _xmlDoc.GetElementsByTagName ("item");	
		foreach(XmlElement item in items) {
			DefCompose.ComposeData composeData=new DefCompose.ComposeData();
			composeData.ID = int.Parse(item.GetAttribute("ID"));
			composeData.composeID = int.Parse(item.GetAttribute("composeID"));
			composeData.num = int.Parse(item.GetAttribute("num"));
			composeDataList.Add(composeData);
		}
		
	}

	/// 通过ID获得一个合成数据
	/// <returns>The compose data.</returns>
	/// <param name="_ID">_I.</param>
	public DefCompose.ComposeData GetComposeData(int _ID)
	{
		// Both lookups return the first match, or a default-constructed record when none matches,
		// so a repeated ID hides the later rows.
		DefCompose.ComposeData data=new DefCompose.ComposeData();
		if (composeDataList != null) {
			for(int i=0;i<composeDataList.Count;i++){
				if(composeDataList[i].ID == _ID){
					return composeDataList[i];
				}
			}
		}
		return data;
	}


	
	/// 通过ID获得一个合成数据
	/// <returns>The compose data.</returns>
	/// <param name="_composeID">_compose I.</param>
	public DefCompose.ComposeData GetComposeDataByComposeID(int _composeID)
	{
		// Searches composeID instead of ID; several rows may share a composeID, and only the first
		// in document order is returned.
		DefCompose.ComposeData data=new DefCompose.ComposeData();
		if (composeDataList != null) {
			for(int i=0;i<composeDataList.Count;i++){
				if(composeDataList[i].composeID == _composeID){
					return composeDataList[i];
				}
			}
		}
		return data;
	}


}
