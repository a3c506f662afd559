/*
 * Loads buff definitions and buff casting rules from XML and serves lookups by ID. SetConfig calls
 * a loader by method name through reflection, and each loader clears its list and then adds one
 * entry per "item" element. The round, condition and casting attributes share one encoding,
 * "func(a,b)-func2(c)", which is split on '-' into entries and then into a function name and an
 * int parameter list; the value "0" means none. Lookups are linear scans that return the first
 * match or a default object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

public class ConfigBuff
{
 #region//buffData,buffCastingData,
    /// <summary>
    /// Filled by SetBuffData and searched by GetBuffData in load order.
    /// </summary>
    private List<DefBuff.BuffData> buffDataList = new List<DefBuff.BuffData>();
    private List<DefBuff.BuffCasting> buffCastingList = new List<DefBuff.BuffCasting>();

    
    #endregion
    public ConfigBuff()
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
        // Only public methods are found. Unknown names are ignored, and _data must match the
        // parameter list or Invoke throws.
        MethodInfo fun = this.GetType().GetMethod(_fun);
        if (fun != null)
        {
            fun.Invoke(this, _data);
        }
    }
    public void SetBuffData(XmlDocument _xmlDoc)
    {
        buffDataList.Clear();
        if (_xmlDoc != null)
        {
            // The name and desMini attributes are language indices resolved through
            // ConfigLanguage; des is stored as raw text.
            ConfigLanguage language = Main.config.language;
            int languageTemp;
            XmlNodeList list = _xmlDoc.GetElementsByTagName("item");
            foreach (XmlElement xml in list)
            {
                string temp = string.Empty;
                DefBuff.BuffData buffData = new DefBuff.BuffData();
                buffData.ID = int.Parse(xml.GetAttribute("ID"));
                languageTemp = int.Parse(xml.GetAttribute("name"));
                buffData.name =language.GetInfoByIndex(languageTemp);
                buffData.des = xml.GetAttribute("des");
                languageTemp = int.Parse(xml.GetAttribute("desMini"));
                buffData.miniDes = language.GetInfoByIndex(languageTemp);
                buffData.type = int.Parse(xml.GetAttribute("type"));
                buffData.isCanDispel = int.Parse(xml.GetAttribute("ifCancel"));
                buffData.icoType = int.Parse(xml.GetAttribute("icoType"));
                buffData.icoID = int.Parse(xml.GetAttribute("icoID"));
                buffData.max = int.Parse(xml.GetAttribute("max"));
                buffData.over = int.Parse(xml.GetAttribute("over"));
                buffData.castingDelay = int.Parse(xml.GetAttribute("castingDelay"));
                buffData.roundDelay = int.Parse(xml.GetAttribute("roundDelay"));
                buffData.round = new List<DefBuff.BuffCastingData>();
                temp = xml.GetAttribute("round");
                // A value of "0" leaves round as an empty list rather than null.
                if (temp != "0")
                {
                    List<string> roundList = Main.monoTool.CutString(temp, '-');
                    if (roundList != null)
                    {
                        for (int i = 0; i < roundList.Count; i++)
                        {
                            // For "Heal(10,20)", the '(' is at index 4, so the function is "Heal"
                            // and par is Substring(5, 11-2-4 = 5) = "10,20". The trailing ')' is
                            // dropped. An entry without '(' makes IndexOf return -1, and Substring
                            // then throws.
                            int index = roundList[i].IndexOf('(');
                            string function = roundList[i].Substring(0, index);
                            string par = roundList[i].Substring(index + 1, roundList[i].Length - 2 - index);
                            DefBuff.BuffCastingData buffCastingData = new DefBuff.BuffCastingData();
                            buffCastingData.function = function;
                            buffCastingData.parList = Main.monoTool.CutStringToInt(par, ',');
                            buffData.round.Add(buffCastingData);
                        }
                    }
                }
                // This starts empty and is replaced by the parsed IDs unless effect is "0".
                buffData.castingIDList = new List<int>();
                temp = xml.GetAttribute("effect");
                if (temp != "0")
                {
                    buffData.castingIDList = Main.monoTool.CutStringToInt(temp, '-');
                }
                buffDataList.Add(buffData);
            }
        }
    }
    public void SetBuffCastingData(XmlDocument _xmlDoc)
    { 
        // Reloading replaces every casting rule, so earlier data does not survive a second load.
        this.buffCastingList.Clear();
        if (_xmlDoc != null)
        { 
            XmlNodeList list = _xmlDoc.GetElementsByTagName("item");
            foreach (XmlElement xml in list)
            {
                string temp = string.Empty;
                DefBuff.BuffCasting buffCasting = new DefBuff.BuffCasting();
                buffCasting.ID = int.Parse(xml.GetAttribute("ID"));
                buffCasting.time = int.Parse(xml.GetAttribute("time"));
                buffCasting.rate = int.Parse(xml.GetAttribute("rate"));
                buffCasting.typeShow = xml.GetAttribute("typeShow");
                buffCasting.desID = xml.GetAttribute("desID");
                buffCasting.conditionList = new List<DefBuff.BuffCastingData>();
                temp = xml.GetAttribute("condition");
                if (temp != "0")
                {
                    // Conditions use the same "func(a,b)" split as buff rounds.
                    List<string> roundList = Main.monoTool.CutString(temp, '-');
                    if (roundList != null)
                    {
                        for (int i = 0; i < roundList.Count; i++)
                        {
                            int index = roundList[i].IndexOf('(');
                            string function = roundList[i].Substring(0, index);
                            string par = roundList[i].Substring(index + 1, roundList[i].Length - 2 - index);
                            DefBuff.BuffCastingData data = new DefBuff.BuffCastingData();
                            data.function = function;
                            data.parList = Main.monoTool.CutStringToInt(par, ',');
                            buffCasting.conditionList.Add(data);
                        }
                    }
                }
                buffCasting.castingList = new List<DefBuff.BuffCastingData>();
                // Casting entries are parsed the same way and stored separately from the
                // conditions.
                temp = xml.GetAttribute("casting");
                if (temp != "0")
                {
                    List<string> roundList = Main.monoTool.CutString(temp, '-');
                    if (roundList != null)
                    {
                        for (int i = 0; i < roundList.Count; i++)
                        {
                            int index = roundList[i].IndexOf('(');
                            string function = roundList[i].Substring(0, index);
                            string par = roundList[i].Substring(index + 1, roundList[i].Length - 2 - index);
                            DefBuff.BuffCastingData data = new DefBuff.BuffCastingData();
                            data.function = function;
                            data.parList = Main.monoTool.CutStringToInt(par, ',');
                            buffCasting.castingList.Add(data);
                        }
                    }
                }
                this.buffCastingList.Add(buffCasting);
            }
        }
    }
    public DefBuff.BuffData GetBuffData(int _buffID)
    {
        DefBuff.BuffData buff = new DefBuff.BuffData();
        // When nothing matches, a buff with ID 0 is returned, so callers can test ID == 0 instead
        // of null.
        buff.ID = 0;
        if (buffDataList != null)
        {
            for (int i = 0; i < buffDataList.Count; i++)
            {
                if (buffDataList[i].ID == _buffID)
                {
                    return buffDataList[i];
                }
            }
        }
        return buff;
    }
    public DefBuff.BuffCasting GetBuffCastingData(int _ID)
    {
        // When nothing matches, the caller gets a freshly constructed BuffCasting whose ID is
        // never set here.
        DefBuff.BuffCasting buffCasting = new DefBuff.BuffCasting();
        if (buffCastingList != null)
        {
            for (int i = 0; i < buffCastingList.Count; i++)
            {
                if (buffCastingList[i].ID == _ID)
                {
                    return buffCastingList[i];
                }
            }
        }
        return buffCasting;
    }
}
