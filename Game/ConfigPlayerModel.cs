/*
 * Loads player icon entries from an XML document into a list and looks them up by resource name. A
 * caller can name SetPlayerIcon as a string in SetConfig, which reflection dispatches with the
 * document as argument. Each item element becomes one IconInfo, and its three text fields are
 * resolved through the language table. Lookups need that load to have run first, since the list is
 * only created there.
 */
using System.Xml;
using System.Reflection;
using System.Collections.Generic;
using static DefPlayerModel;

public class ConfigPlayerModel  {
    private List<IconInfo> iconInfoList;

    public ConfigPlayerModel()
    {
        Init();
    }

    private void Init()
    {
       
    }



    public void Destroy()
    {
     
    }

    public void SetConfig(string _fun, params object[] _data)
    {
        MethodInfo mi = this.GetType().GetMethod(_fun);
        if (mi != null)
            mi.Invoke(this, _data);
    }


    public void SetPlayerIcon(XmlDocument _xmlDoc)
    {
        // The list is rebuilt on each call, so reloading replaces earlier entries, and a null
        // document leaves it empty.
        iconInfoList = new List<IconInfo>();
        if (_xmlDoc != null)
        {
            ConfigLanguage language = Main.config.language;
            int desIndex;
            // 获得属性集合
            XmlNodeList nodes = _xmlDoc.GetElementsByTagName("item");
            foreach (XmlElement node in nodes)
            {
                IconInfo info = new IconInfo();
                info.IconId = int.Parse(node.GetAttribute("index"));
                info.IconResName = node.GetAttribute("name");

                desIndex = int.Parse(node.GetAttribute("des"));
                info.IconName = language.GetInfoByIndex(desIndex);

                desIndex = int.Parse(node.GetAttribute("condesID"));
                info.GetCondition  = language.GetInfoByIndex(desIndex);

                desIndex = int.Parse(node.GetAttribute("expdesID"));
                info.GetExplain = language.GetInfoByIndex(desIndex);

                iconInfoList.Add(info);
            }
        }

    }

    public IconInfo GetIconInfoByName(string iconResName)
    {
        for (int i = 0, cnt = iconInfoList.Count; i < cnt; i++)
        {
            if (iconInfoList[i].IconResName == iconResName)
            {
                return iconInfoList[i];
            }
        }

        // A miss returns a freshly constructed IconInfo rather than null.
        return new IconInfo();
    }


}
