/*
 * Holds special PVE play-mode settings that are parsed from XML and kept in two dictionaries keyed
 * by ID. Type 1 entries are offensive tactic data and type 2 entries are defensive tactic data. A
 * loader calls SetConfig with a public method name such as SetModelData. That method reads the
 * info element for the ID and type, then hands every item element to the matching private parser.
 * Game code later queries by ID through the IsHave and Get methods.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

//特殊模式配置表
public class ConfigPVEPlayModel
{
    /// <summary>
    /// Type 1 records by ID. Loading the same ID again overwrites the stored entry.
    /// </summary>
    private Dictionary<int, DefPVEPlayModel.ZFData> zfDataList = new Dictionary<int, DefPVEPlayModel.ZFData>();
    private Dictionary<int, DefPVEPlayModel.LDData> ldDataList = new Dictionary<int, DefPVEPlayModel.LDData>();

    public ConfigPVEPlayModel() { Init(); }

    private void Init() { }

    public void Destroy() { }

    /// <summary>
    /// Looks up a public instance method by name through reflection and invokes it with _data as
    /// its arguments, so _data must match that method's parameters. An unknown name does nothing.
    /// Private parsers such as SetZFData cannot be reached this way.
    /// </summary>
    public void SetConfig(string _fun, object[] _data)
    {
        MethodInfo method = this.GetType().GetMethod(_fun);
        if (method != null)
            method.Invoke(this, _data);
    }

    //战法数据
    public void SetModelData(XmlDocument _xmlDoc)
    {
        int id = 0;
        int type = 0;
        XmlNodeList xmlInfo = _xmlDoc.GetElementsByTagName("info");
        // If several info elements exist, the last one's id and type win. With no info element,
        // type stays 0 and nothing is stored.
        foreach (XmlElement element in xmlInfo)
        {
            id = int.Parse(element.GetAttribute("id"));
            type = int.Parse(element.GetAttribute("type"));
        }

        XmlNodeList xmlNodeList = _xmlDoc.GetElementsByTagName("item");
        // Any type other than 1 or 2 is ignored, and the item list is discarded.
        if (type == 1)
        {
            SetZFData(id, xmlNodeList);
        }else if(type == 2)
        {
            SetLDData(id, xmlNodeList);
        }
    }

    /// <summary>
    /// Only types 1 and 2 are known; any other value returns false.
    /// </summary>
    public bool IsHaveData(int _ID, int _type)
    {
        if (_type == 1)
            return IsHaveZFData(_ID);
        else if (_type == 2)
            return IsHaveLDData(_ID);
        return false;
    }

    //主动攻击战法
    private void SetZFData(int _ID,XmlNodeList _nodeList)
    {
        DefPVEPlayModel.ZFData zfData = new DefPVEPlayModel.ZFData();
        zfData.ID = _ID;
        zfData.type = 1;
        zfData.infoList = new List<DefPVEPlayModel.ZFInfo>();
        foreach (XmlElement element in _nodeList)
        {
            DefPVEPlayModel.ZFInfo zfInfo = new DefPVEPlayModel.ZFInfo();
            zfInfo.count = int.Parse(element.GetAttribute("count"));
            zfInfo.skillID = int.Parse(element.GetAttribute("skill"));
            zfInfo.index = int.Parse(element.GetAttribute("index"));
            zfInfo.posList = new List<Vector2>();

            // The grid attribute holds x,y pairs joined by '-'. For example, "1,2-3,4" gives the
            // positions (1,2) and (3,4), and each pair needs at least two numbers.
            List<string> mList = Main.monoTool.CutString(element.GetAttribute("grid"), '-');
            for (int i = 0; i < mList.Count; i++)
            {
                List<int> itemList = Main.monoTool.CutStringToInt(mList[i], ',');
                Vector2 vector = new Vector2();
                vector.x = itemList[0];
                vector.y = itemList[1];
                zfInfo.posList.Add(vector);
            }
            zfData.infoList.Add(zfInfo);
        }

        zfDataList[_ID] = zfData;
    }

    /// <summary>
    /// A missing ID yields a new record with ID 0 rather than null, so callers can test ID or call
    /// IsHaveZFData first.
    /// </summary>
    public DefPVEPlayModel.ZFData GetZFData(int _ID)
    {
        DefPVEPlayModel.ZFData zfData = new DefPVEPlayModel.ZFData();
        zfData.ID = 0;
        if (zfDataList.ContainsKey(_ID))
        {
            return zfDataList[_ID];
        }
        return zfData;
    }
    public bool IsHaveZFData(int _ID)
    {
        return zfDataList.ContainsKey(_ID);
    }

    //防守战法
    private void SetLDData(int _ID, XmlNodeList _nodeList)
    {
        DefPVEPlayModel.LDData ldData = new DefPVEPlayModel.LDData();
        ldData.ID = _ID;
        ldData.type = 2;
        ldData.infoList = new List<DefPVEPlayModel.LDInfo>();
        foreach (XmlElement element in _nodeList)
        {
            string str = string.Empty;
            DefPVEPlayModel.LDInfo ldInfo = new DefPVEPlayModel.LDInfo();
            ldInfo.castingList = new List<DefPVEPlayModel.LDCasting>();
            ldInfo.index = int.Parse(element.GetAttribute("index"));
            ldInfo.target = int.Parse(element.GetAttribute("target"));
            ldInfo.type = int.Parse(element.GetAttribute("type"));

            ldInfo.startRound = int.Parse(element.GetAttribute("startRound"));
            ldInfo.continuedRound = int.Parse(element.GetAttribute("continuedRound"));
            ldInfo.intervalRound = int.Parse(element.GetAttribute("intervalRound"));

            ldInfo.castingType = int.Parse(element.GetAttribute("castingType"));
            //施放行为
            ldInfo.castingList = new List<DefPVEPlayModel.LDCasting>();
            str = element.GetAttribute("castingList");
            // The value "0" means there are no casting actions. Otherwise, entries take the form
            // name(args) and are joined by '-'.
            if (str != "0")
            {
                List<string> castingList = Main.monoTool.CutString(str, '-');
                if (castingList != null)
                {
                    for (int i = 0, cnt = castingList.Count; i < cnt; i++)
                    {
                        int keyIndex = castingList[i].IndexOf('(');
                        string function = castingList[i].Substring(0, keyIndex);
                        // Takes the text between '(' and the last character, which is dropped as
                        // the closing bracket. For "Heal(3,5)", length 9 and keyIndex 4 give the
                        // function "Heal" and Substring(5, 3) = "3,5".
                        string par = castingList[i].Substring(keyIndex + 1, castingList[i].Length - 2 - keyIndex);
                        DefPVEPlayModel.LDCasting casting = new DefPVEPlayModel.LDCasting();
                        casting.function = function;
                        casting.parList = Main.monoTool.CutStringToInt(par, ',');
                        ldInfo.castingList.Add(casting);
                    }
                }
            }

            ldInfo.conditionList = new List<DefPVEPlayModel.LDCondition>();
            str = element.GetAttribute("conditionList");
            // Conditions use the same format as castingList: either "0" or name(args) entries
            // joined by '-'.
            if (str != "0")
            {
                List<string> conditionList = Main.monoTool.CutString(str, '-');
                if (conditionList != null)
                {
                    for (int i = 0, cnt = conditionList.Count; i < cnt; i++)
                    {
                        int keyIndex = conditionList[i].IndexOf('(');
                        string function = conditionList[i].Substring(0, keyIndex);
                        string par = conditionList[i].Substring(keyIndex + 1, conditionList[i].Length - 2 - keyIndex);
                        DefPVEPlayModel.LDCondition condition = new DefPVEPlayModel.LDCondition();
                        condition.function = function;
                        condition.parList = Main.monoTool.CutStringToInt(par, ',');
                        ldInfo.conditionList.Add(condition);
                    }
                }
            }

            ldData.infoList.Add(ldInfo);
        }

        ldDataList[_ID] = ldData;
    }

    /// <summary>
    /// As with GetZFData, an unknown ID returns a new record with ID 0 instead of null.
    /// </summary>
    public DefPVEPlayModel.LDData GetLDData(int _ID)
    {
        DefPVEPlayModel.LDData ldData = new DefPVEPlayModel.LDData();
        ldData.ID = 0;
        if (ldDataList.ContainsKey(_ID))
        {
            return ldDataList[_ID];
        }
        return ldData;
    }

    public bool IsHaveLDData(int _ID)
    {
        return ldDataList.ContainsKey(_ID);
    }
}
