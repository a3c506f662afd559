/*
 * Loads invite reward rows from XML into a list, resolving each description index through the
 * language table, and hands that list out. SetInvite is reached by name through SetConfig and
 * replaces the list on each call. GetInviteData returns the list object itself, so a caller
 * holding an old reference does not see a reload.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

public class ConfigInvite
{
	private List<DefInvite.InviteData> inviteDataList;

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

	public void SetInvite(XmlDocument xmlDoc)
	{
		// The list is created even when xmlDoc is null, so after any call GetInviteData returns an
		// empty list rather than null. Before the first call it is null.
		this.inviteDataList = new List<DefInvite.InviteData>();
		ConfigLanguage language = Main.config.language;
		if (xmlDoc != null)
		{
			XmlNodeList xmlNodeList = xmlDoc.GetElementsByTagName("item");
			foreach (XmlElement xmlElement in xmlNodeList)
			{
				DefInvite.InviteData inviteData = new DefInvite.InviteData();
				inviteData.id = int.Parse(xmlElement.GetAttribute("ID"));
				inviteData.type = int.Parse(xmlElement.GetAttribute("type"));
				inviteData.type_par = int.Parse(xmlElement.GetAttribute("type_par"));
				inviteData.need_num = int.Parse(xmlElement.GetAttribute("need_num"));
				inviteData.itemID = int.Parse(xmlElement.GetAttribute("itemID"));
				inviteData.itemNum = int.Parse(xmlElement.GetAttribute("itemNum"));
				int num = int.Parse(xmlElement.GetAttribute("des_ID"));
				inviteData.inviteInfo = language.GetInfoByIndex(num);
				this.inviteDataList.Add(inviteData);
			}
		}
	}

	public List<DefInvite.InviteData> GetInviteData()
	{
		return this.inviteDataList;
	}
}
