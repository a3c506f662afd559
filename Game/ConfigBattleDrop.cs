/*
 * Loads battle drop config from XML and answers lookups by drop id. SetConfig calls a loader by
 * method name through reflection, and SetBattleDropData fills two stores from each "item" element:
 * a list of BattleDropData and a Hashtable of raw int arrays. GetDropData searches the list, and
 * GetBattleDropData reads the Hashtable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

public class ConfigBattleDrop
{
    /// <summary>
    /// Maps drop ID to an int[6] laid out as {ID, pID0, pID1, pID2, pID3, pID4}.
    /// </summary>
    Hashtable stageDropTable = new Hashtable();
    List<DefBattleDrop.BattleDropData> battleDropDataList = new List<DefBattleDrop.BattleDropData>();
    public ConfigBattleDrop()
    {
        Init();
    }
    void Init()
    {
    }

    public void Destroy()
    {

    }
    /// <summary>
    /// 通用读数据之后进行数据加工的通用接口
    /// </summary>
    /// <param name="_fun"></param>
    /// <param name="_data"></param>
    public void SetConfig(string _fun, object[] _data)
    {
        // Only public methods are found. An unknown name is ignored, and _data must match the
        // target's parameters or Invoke throws.
        MethodInfo fun = this.GetType().GetMethod(_fun);
        if (fun != null)
        {
            fun.Invoke(this, _data);
        }
    }
    #region//BattleDrop.xml
    public void SetBattleDropData(XmlDocument _xmlDoc)
    {
        // Only the list is cleared. The Hashtable keeps entries from earlier loads whose IDs are
        // missing from the new document.
        battleDropDataList.Clear();
        if (_xmlDoc != null)
        {
            XmlNodeList xmlElements = _xmlDoc.GetElementsByTagName("item");
            foreach (XmlElement xml in xmlElements)
            {
                DefBattleDrop.BattleDropData battleDropData = new DefBattleDrop.BattleDropData();
                battleDropData.dropId = int.Parse(xml.GetAttribute("ID"));
                battleDropData.dropName = xml.GetAttribute("name");
                battleDropData.dropDetailList = new List<DefBattleDrop.DropDetail>();
                
                // Each item yields exactly one detail, with its item from pID0 and its count from
                // the "xxxx" attribute.
                DefBattleDrop.DropDetail tempDetail = new DefBattleDrop.DropDetail();
                tempDetail.dropItemId = int.Parse(xml.GetAttribute("pID0"));
                tempDetail.dropCount = int.Parse(xml.GetAttribute("xxxx"));
                battleDropData.dropDetailList.Add(tempDetail);
                battleDropDataList.Add(battleDropData);
                #region//old
                string temp = string.Empty;
                int[] list = new int[] { int.Parse(xml.GetAttribute("ID")),
                                        int.Parse(xml.GetAttribute("pID0")),
                                        int.Parse(xml.GetAttribute("pID1")),
                                        int.Parse(xml.GetAttribute("pID2")),
                                        int.Parse(xml.GetAttribute("pID3")),
                                        int.Parse(xml.GetAttribute("pID4"))};            
                // A repeated ID overwrites the table entry, but both items stay in the list, where
                // GetDropData returns the first.
                stageDropTable[list[0]] = list;

                #endregion
            }
        }
    }
    #endregion

    public int[] GetBattleDropData(int _ID)
    {

        // An unknown ID gives null, because the Hashtable returns null and casting null to int[]
        // succeeds.
        int[] dropData = (int[])stageDropTable[_ID];
        return dropData;

    }

    public DefBattleDrop.BattleDropData GetDropData(int dropId)
    {
        for(int i=0,length = battleDropDataList.Count;i<length;i++)
        {
            if(battleDropDataList[i].dropId == dropId)
            {
                return battleDropDataList[i];
            }
        }
        // When no ID matches, the caller gets a freshly constructed BattleDropData instead of
        // null.
        return new DefBattleDrop.BattleDropData();
    }
}
