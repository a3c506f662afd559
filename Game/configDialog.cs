/*
 * Groups dialog lines from XML by their groupid string and hands out a group's lines in document
 * order. SetConfig reaches SetDialogData by name. Nothing clears equipDataTable, so loading again
 * appends lines to existing groups rather than replacing them.
 */
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using UnityEngine;

///  配置表系统
public class ConfigDialog
{
	//  对话数据
	private Hashtable equipDataTable = new Hashtable ();

	/// 构造函数	
	public ConfigDialog ()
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
	/// Sets the dialog data.
	/// </summary>
	/// <param name="_xmlDoc">_xml document.</param>
	public void SetDialogData(XmlDocument _xmlDoc)
	{
		if(_xmlDoc == null) {
			return ;
		}
		XmlNodeList items = _xmlDoc.GetElementsByTagName ("item");	
		ConfigLanguage _Language = Main.config.language;
		foreach(XmlElement item in items) {
			
			string _attribute=string.Empty;
			DefDialog.DialogData _dialogData = new DefDialog.DialogData();

			// groupid is kept as text, so "01" and "1" form different groups.
			_dialogData.gID = item.GetAttribute("groupid");
			_dialogData.order = int.Parse(item.GetAttribute("order"));
			_dialogData.pos = int.Parse(item.GetAttribute("pos"));
			_dialogData.roleID = item.GetAttribute("roleid");
			_dialogData.roleName = item.GetAttribute("rolename");
			_dialogData.content = item.GetAttribute("content");
			_dialogData.emoji = item.GetAttribute("emoji");
            _dialogData.effect = item.GetAttribute("effect");
            // effecttime, effectloop, bgmtime, bgmloop and imgpos must be integers; a missing one
            // makes int.Parse throw and ends the load, keeping the lines already added.
            _dialogData.effectTime = int.Parse(item.GetAttribute("effecttime"));
            _dialogData.effectLoop = int.Parse(item.GetAttribute("effectloop"));
            _dialogData.bgm = item.GetAttribute("bgm");
            _dialogData.bgmTime = int.Parse(item.GetAttribute("bgmtime"));
            _dialogData.bgmLoop = int.Parse(item.GetAttribute("bgmloop"));
			_dialogData.imgID = item.GetAttribute("imgid");
			_dialogData.imgPos = int.Parse(item.GetAttribute("imgpos"));
			// The fresh list is used only when the group is new; otherwise the line joins the
			// stored list, which is ordered by document position, not by the order attribute.
			List<DefDialog.DialogData> list = new List<DefDialog.DialogData> ();
			list.Add (_dialogData);
			if (equipDataTable.ContainsKey (_dialogData.gID) == true) {
				((List<DefDialog.DialogData>)equipDataTable [_dialogData.gID]).Add (_dialogData);
			} else {
				equipDataTable.Add (_dialogData.gID, list);
			}
		}
	}
	
	/// <summary>
	/// Gets the dialog data.
	/// </summary>
	/// <returns>The dialog data.</returns>
	/// <param name="_gID">_g I.</param>
	public List<DefDialog.DialogData> GetDialogData (string _gID)
	{
		// The Hashtable indexer yields null for an unknown key, so an unknown group returns null;
		// a known group returns the stored list itself.
		List<DefDialog.DialogData> dataList = ((List<DefDialog.DialogData>)equipDataTable [_gID]);
		return dataList;
	}
}
