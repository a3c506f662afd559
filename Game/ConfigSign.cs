/*
 * Keeps daily sign-in reward rows loaded from XML and returns the rows for a given month.
 * SetConfig dispatches by public method name, normally to SetSignData, which fills the list.
 * GetSignDataByMonth then filters that list, and Destroy empties it.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

public class ConfigSign {
    private List<DefSign.SignData> signDataList;

    public ConfigSign() {
        signDataList = new List<DefSign.SignData>();
    }

    public void Destroy() {
        signDataList.Clear();
    }

    /// <summary>
    /// Uses the same reflection dispatch as ConfigPVEPlayModel: it finds a public method by name
    /// and does nothing when the name is absent.
    /// </summary>
    public void SetConfig(string fun,object[] data) {
        MethodInfo method = this.GetType().GetMethod(fun);
        if (method != null) {
            method.Invoke(this,data);
        }
    }

    /// <summary>
    /// The list is cleared first, so loading this again replaces the rows. A null document leaves
    /// it empty.
    /// </summary>
    public void SetSignData(XmlDocument xmlDoc) {
        signDataList.Clear();
        if (xmlDoc != null) {
            XmlNodeList xmlNodeList = xmlDoc.GetElementsByTagName("item");
            foreach (XmlElement element in xmlNodeList) {
                DefSign.SignData signData = new DefSign.SignData();
                signData.month = int.Parse(element.GetAttribute("month"));
                signData.day = int.Parse(element.GetAttribute("day"));
                signData.itemId = int.Parse(element.GetAttribute("ID"));
                signData.itemCount = int.Parse(element.GetAttribute("num"));
                // Only the exact value "1" marks a doubled reward; any other value, or a missing
                // attribute, gives false.
                signData.isDouble = element.GetAttribute("ifDouble") == "1";
                // The des attribute is an index into the language table, so the text is resolved
                // once at load time.
                signData.signWord = Main.config.language.GetInfoByIndex(
                        int.Parse(element.GetAttribute("des"))
                    );
                signData.quality = int.Parse(element.GetAttribute("quality"));
                signDataList.Add(signData);
            }
        }
    }

    /// <summary>
    /// Returns a new list in load order that holds the rows whose month matches. The list is empty
    /// when no row matches.
    /// </summary>
    public List<DefSign.SignData> GetSignDataByMonth(int month) {
        List<DefSign.SignData> signData = new List<DefSign.SignData>();
        for(int i=0,count=signDataList.Count;i< count;i++) {
            if (signDataList[i].month == month) {
                signData.Add(signDataList[i]);
            }
        }
        return signData;
    }

}
