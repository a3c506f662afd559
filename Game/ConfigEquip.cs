/*
 * Loads four equipment tables from XML documents and answers lookups against them: base equipment,
 * suit bonuses, strengthen stats by type and quality, and strengthen costs by template ID and
 * level. SetEquipData replaces language indexes with text from Main.config.language, colours each
 * name by quality, and registers every equipment ID with the goods config. Most lookups return a
 * newly constructed empty object when nothing matches. GetValue and GetValueD choose which stat to
 * show from the equipment type. SetConfig lets outside code reach any loader by name, and Destroy
 * empties all four tables.
 */
using System.Xml;
using System.Collections.Generic;
using System.Globalization;
using System.Collections;
using System.Reflection;
using static DefEquip;

public class ConfigEquip {

    /// <summary>
    /// One entry per item element. The same ID can appear once for each level, and lookups tell
    /// them apart by the pair of ID and level.
    /// </summary>
    private List<EquipData> equipDataList = new List<EquipData> ();
    /// <summary>
    /// Searched in order by GetStrengthenData, and the first entry matching type and quality wins.
    /// </summary>
    private List<EquipStrengthenData> strengthenDataList = new List<EquipStrengthenData> ();
    /// <summary>
    /// Maps a suit ID, stored as a boxed int, to its EquipSuitData. A later item with the same ID
    /// overwrites the earlier one.
    /// </summary>
    private Hashtable suitDataList = new Hashtable ();
    /// <summary>
    /// Groups spend rows by their stencilID. Each list keeps the rows for that template in document
    /// order, one row per upgrade level.
    /// </summary>
    private Dictionary<int, List<EquipStrengthenSpendData>> strengthenSpendList = new Dictionary<int, List<EquipStrengthenSpendData>> ();

    public ConfigEquip () {
        Init ();
    }

    void Init () {

    }

    /// <summary>
    /// Clears all four tables, so every lookup falls back to its empty result until the loaders run
    /// again.
    /// </summary>
    public void Destroy () {
        equipDataList.Clear ();
        strengthenDataList.Clear ();
        suitDataList.Clear ();
        strengthenSpendList.Clear ();
    }

    /// <summary>
    /// Calls the public method named _fun with _data as its arguments, e.g. "SetSuitData" with one
    /// XmlDocument. Unknown names are ignored; mismatched arguments make Invoke throw.
    /// </summary>
    public void SetConfig (string _fun, object[] _data) {
        MethodInfo method = this.GetType ().GetMethod (_fun);
        if (method != null) {
            method.Invoke (this, _data);
        }
    }

    /// <summary>
    /// Any missing or non-numeric numeric attribute makes int.Parse throw, which stops the load
    /// partway and leaves only the items already added.
    /// </summary>
    public void SetEquipData (XmlDocument _xmlDoc) {
        equipDataList.Clear ();
        if (_xmlDoc != null) {
            int index;
            ConfigLanguage configLanguage = Main.config.language;
            XmlNodeList tmpNodeList = _xmlDoc.GetElementsByTagName ("item");
            foreach (XmlElement tmpNode in tmpNodeList) {
                string tmpString = string.Empty;
                List<string> tmpList;
                EquipData tmpData;
                tmpData = new EquipData ();
                tmpData.level = int.Parse (tmpNode.GetAttribute ("level"));
                tmpData.ifGet = int.Parse (tmpNode.GetAttribute ("ifGet"));
                tmpData.ID = int.Parse (tmpNode.GetAttribute ("ID"));
                // Text fields such as des, name, qualityDes, typeDes and itemDes hold indexes into
                // the language table, not text, and the index variable is reused for each of them.
                index = int.Parse (tmpNode.GetAttribute ("des"));
                tmpData.des = configLanguage.GetInfoByIndex (index);
                tmpData.vip = int.Parse (tmpNode.GetAttribute ("vip"));
                tmpData.type = int.Parse (tmpNode.GetAttribute ("type"));
                tmpData.quality = int.Parse (tmpNode.GetAttribute ("quality"));
                index = int.Parse (tmpNode.GetAttribute ("name"));
                // The name is looked up after quality is parsed because the colour depends on
                // quality.
                tmpData.name = Main.config.color.GetColorByQuality (configLanguage.GetInfoByIndex (index), tmpData.quality);
                tmpData.sellGold = int.Parse (tmpNode.GetAttribute ("sellGold"));
                tmpData.atk = int.Parse (tmpNode.GetAttribute ("atk"));
                tmpData.hp = int.Parse (tmpNode.GetAttribute ("hp"));
                tmpData.ico = tmpNode.GetAttribute ("ico");
                tmpData.isCompose = int.Parse (tmpNode.GetAttribute ("isCompose"));
                tmpData.equipItemId = int.Parse (tmpNode.GetAttribute ("EquipItemID"));

                tmpData.buffIDList = new List<int> ();
                index = int.Parse (tmpNode.GetAttribute ("qualityDes"));
                tmpData.qualityDes = configLanguage.GetInfoByIndex (index);
                index = int.Parse (tmpNode.GetAttribute ("typeDes"));
                tmpData.typeDes = configLanguage.GetInfoByIndex (index);
                index = int.Parse (tmpNode.GetAttribute ("itemDes"));
                tmpData.itemDes = configLanguage.GetInfoByIndex (index);

                tmpData.orderIndex = int.Parse (tmpNode.GetAttribute ("index"));

                // Buff IDs are joined with '-', e.g. "101-102" gives the buff IDs 101 and 102. "0"
                // means none and leaves the list empty.
                tmpString = tmpNode.GetAttribute ("buffID");
                if (tmpString != "0") {
                    tmpList = Main.monoTool.CutString (tmpString, '-');
                    if (tmpList != null) {
                        for (int i = 0; i < tmpList.Count; i++) {
                            tmpData.buffIDList.Add (int.Parse (tmpList [i]));
                        }
                    }
                }

                // 推荐材料
                tmpData.recommendId = int.Parse (tmpNode.GetAttribute ("linkID"));

                equipDataList.Add (tmpData);
                // Each loaded item, including each extra level of the same ID, is passed to the
                // goods config with the value 2.
                Main.config.goods.AddItemIndex (tmpData.ID, 2);
            }
        }
    }

    /// <summary>
    /// Unlike the other loaders, this one does not clear its table first, so loading twice keeps
    /// suits that appear only in the first document.
    /// </summary>
    public void SetSuitData (XmlDocument _xmlDoc) {

        if (_xmlDoc != null) {
            XmlNodeList tmpNodeList = _xmlDoc.GetElementsByTagName ("item");
            foreach (XmlElement tmpNode in tmpNodeList) {
                EquipSuitData tmpData;
                tmpData = new EquipSuitData ();

                // The ID attribute here is lower-case "id", unlike the "ID" used by the equipment
                // and effect tables.
                tmpData.ID = int.Parse (tmpNode.GetAttribute ("id"));
                tmpData.weapon = int.Parse (tmpNode.GetAttribute ("weapon"));
                tmpData.head = int.Parse (tmpNode.GetAttribute ("head"));
                tmpData.shoes = int.Parse (tmpNode.GetAttribute ("shoes"));
                tmpData.cloth = int.Parse (tmpNode.GetAttribute ("cloth"));
                tmpData.des2 = tmpNode.GetAttribute ("des2");
                tmpData.value2 = int.Parse (tmpNode.GetAttribute ("value2"));
                tmpData.valueType2 = int.Parse (tmpNode.GetAttribute ("valueType2"));
                tmpData.addType2 = int.Parse (tmpNode.GetAttribute ("addType2"));
                tmpData.buffID2 = int.Parse (tmpNode.GetAttribute ("buffID2"));
                tmpData.buffTarget2 = int.Parse (tmpNode.GetAttribute ("buffTarget2"));

                tmpData.des3 = tmpNode.GetAttribute ("des3");
                tmpData.value3 = int.Parse (tmpNode.GetAttribute ("value3"));
                tmpData.valueType3 = int.Parse (tmpNode.GetAttribute ("valueType3"));
                tmpData.addType3 = int.Parse (tmpNode.GetAttribute ("addType3"));
                tmpData.buffID3 = int.Parse (tmpNode.GetAttribute ("buffID3"));
                tmpData.buffTarget3 = int.Parse (tmpNode.GetAttribute ("buffTarget3"));

                tmpData.des4 = tmpNode.GetAttribute ("des4");
                tmpData.value4 = int.Parse (tmpNode.GetAttribute ("value4"));
                tmpData.valueType4 = int.Parse (tmpNode.GetAttribute ("valueType4"));
                tmpData.addType4 = int.Parse (tmpNode.GetAttribute ("addType4"));
                tmpData.buffID4 = int.Parse (tmpNode.GetAttribute ("buffID4"));
                tmpData.buffTarget4 = int.Parse (tmpNode.GetAttribute ("buffTarget4"));

                suitDataList [tmpData.ID] = tmpData;
            }
        }
    }

    /// <summary>
    /// Strengthen values are read with a dot as the decimal separator whatever the culture, while
    /// the whole-number fields use int.Parse.
    /// </summary>
    public void SetStrengthenData (XmlDocument _xmlDoc) {
        strengthenDataList.Clear ();
        if (_xmlDoc != null) {
            XmlNodeList tmpNodeList = _xmlDoc.GetElementsByTagName ("item");
            foreach (XmlElement tmpNode in tmpNodeList) {
                EquipStrengthenData tmpData;
                tmpData = new EquipStrengthenData ();
                tmpData.quality = int.Parse (tmpNode.GetAttribute ("quality"));
                tmpData.type = int.Parse (tmpNode.GetAttribute ("type"));
                tmpData.silver = int.Parse (tmpNode.GetAttribute ("silver"));
                tmpData.gold = int.Parse (tmpNode.GetAttribute ("gold"));
                tmpData.count = int.Parse (tmpNode.GetAttribute ("count"));
                tmpData.atk = float.Parse (tmpNode.GetAttribute ("atk"), CultureInfo.InvariantCulture);
                tmpData.hp = float.Parse (tmpNode.GetAttribute ("hp"), CultureInfo.InvariantCulture);
                tmpData.morale = float.Parse (tmpNode.GetAttribute ("morale"), CultureInfo.InvariantCulture);
                tmpData.doubleHit = float.Parse (tmpNode.GetAttribute ("doubleHit"), CultureInfo.InvariantCulture);
                strengthenDataList.Add (tmpData);
            }
        }
    }

    public void SetStrengthenSpendData (XmlDocument _xmlDoc) {
        strengthenSpendList.Clear ();
        if (_xmlDoc != null) {
            XmlNodeList tmpNodeList = _xmlDoc.GetElementsByTagName ("item");
            foreach (XmlElement tmpNode in tmpNodeList) {
                EquipStrengthenSpendData tmpData;
                tmpData = new EquipStrengthenSpendData ();
                // The template ID comes from "stencilID" and the level from the "update"
                // attribute.
                tmpData.ID = int.Parse (tmpNode.GetAttribute ("stencilID"));
                tmpData.level = int.Parse (tmpNode.GetAttribute ("update"));
                tmpData.silver = int.Parse (tmpNode.GetAttribute ("silver"));
                // The first row for an ID creates its list, and later rows with that ID are
                // appended to it.
                if (!strengthenSpendList.ContainsKey (tmpData.ID)) {
                    List<EquipStrengthenSpendData> tmpList = new List<EquipStrengthenSpendData> ();
                    tmpList.Add (tmpData);
                    strengthenSpendList.Add (tmpData.ID, tmpList);
                } else {
                    strengthenSpendList [tmpData.ID].Add (tmpData);
                }

            }
        }
    }

    /// <summary>
    /// Level defaults to 1, so a call with only an ID returns the first-level entry. If no entry
    /// matches both ID and level, a new empty EquipData is returned.
    /// </summary>
    public 	EquipData GetEquipData (int id, int level = 1) {
        EquipData resultData = new EquipData ();

        for (int i = 0; i < equipDataList.Count; i++) {
			if (equipDataList[i].ID == id) {
                if (equipDataList[i].level == level)
                {
                    resultData = equipDataList[i];
                    break;
                }
			}
		}
		
        return resultData;
    }

    /// <summary>
    /// Ignores level and returns the icon of the first entry with this ID, or an empty string when
    /// there is none.
    /// </summary>
    public string GetEquipIcon(int _ID) {
        for (int i = 0; i < equipDataList.Count; i++) {
            if (equipDataList[i].ID == _ID) {
                return equipDataList[i].ico;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Builds a new list holding every entry at the given level (1 by default), in load order.
    /// Changing the returned list does not change the table.
    /// </summary>
    public List<EquipData> GetEquipDataList (int level = 1) {
        List<EquipData> resultList = new List<EquipData> ();
        for (int i = 0, count = equipDataList.Count; i < count; i++) {
            if (equipDataList[i].level == level)
            {
                resultList.Add(equipDataList[i]);
            }
            
        }

        return resultList;
    }

    /// <summary>
    /// Returns the first row whose type and quality both match, otherwise a new empty
    /// EquipStrengthenData.
    /// </summary>
    public EquipStrengthenData GetStrengthenData (int _type, int _quality) {
        EquipStrengthenData resultData;
        resultData = new EquipStrengthenData ();
        for (int i = 0; i < strengthenDataList.Count; i++) {
            if (strengthenDataList[i].type == _type) {
                if (strengthenDataList[i].quality == _quality) {
                    return strengthenDataList[i];
                }
            }
        }
        return resultData;
    }

    /// <summary>
    /// Returns an empty EquipStrengthenData when the ID has no rows or none of its rows has the
    /// requested level.
    /// </summary>
    public EquipStrengthenSpendData GetStrengthenSpendData (int _ID, int _level) {
        EquipStrengthenSpendData resultData = new EquipStrengthenSpendData ();
        if (strengthenSpendList.ContainsKey (_ID)) {
            for (int i = 0; i < strengthenSpendList[_ID].Count; i++) {
                if (strengthenSpendList[_ID][i].level == _level) {
                    return strengthenSpendList[_ID][i];
                }
            }
        }
        return resultData;
    }

    /// <summary>
    /// Picks the stat to display from the equipment type: 1 attack, 2 hp, 3 doubleHit, 4 morale.
    /// Any other type gives an empty string.
    /// </summary>
    public string GetValue (EquipData _data) {
        if (_data.type == 1) {
            return _data.atk.ToString ();
        } else if (_data.type == 3) {
            // doubleHit is shown as a percentage with two decimals, so 0.125 becomes "12.50".
            return (_data.doubleHit * 100f).ToString ("f2");
        } else if (_data.type == 4) {
            return _data.morale.ToString ();
        } else if (_data.type == 2) {
            return _data.hp.ToString ();
        }
        return string.Empty;
    }

    /// <summary>
    /// Same mapping as GetValue, but it reads the d-prefixed fields of EquipData.
    /// </summary>
    public string GetValueD (EquipData _data) {
        if (_data.type == 1) {
            return _data.dAtk.ToString ();
        } else if (_data.type == 3) {
            return (_data.dDoubleHit * 100).ToString ("f2");
        } else if (_data.type == 4) {
            return _data.dMorale.ToString ();
        } else if (_data.type == 2) {
            return _data.dHp.ToString ();
        }
        return string.Empty;
    }

    public EquipSuitData GetSuitData (int _suitID) {
        EquipSuitData result = new EquipSuitData ();
        if (suitDataList.ContainsKey (_suitID)) {
            // The Hashtable stores values as object, so the entry is cast back to EquipSuitData.
            return (EquipSuitData) suitDataList [_suitID];
        }
        return result;
    }
}
