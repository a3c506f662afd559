/*
 * Loads the gem-puzzle configuration from XML into four Hashtables, with SetConfig passing each
 * document to a loader chosen by name. Gem behaviour and drop groups are keyed by int ID. Match
 * rules are keyed by their raw comma-joined gem text, and start layouts by map id. No loader
 * clears its table, so rows with a repeated key replace older ones and other keys from earlier
 * loads remain. The getters handle misses differently: the ID lookups cast whatever the indexer
 * gives, the type-and-state lookup returns an entry with ID 0, CheckDeleteData returns false, and
 * GetStartData returns null.
 */
using System.Xml;
using static DefGem;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Collections;

/// <summary>
/// Puzzle gem tables: per-gem behaviour, drop groups, match rules keyed by gem sequence, and
/// starting board layouts keyed by map id.
/// </summary>
public class ConfigGem {
    /// <summary>
    /// Keyed by boxed int ID. The type-and-state overload of GetGemCastingData also scans all of
    /// its values.
    /// </summary>
    private Hashtable gemCasetingDataTable = new Hashtable();
    private Hashtable gemGroupDataTable = new Hashtable();
    /// <summary>
    /// Keyed by string, not int: the exact item text of each rule row.
    /// </summary>
    private Hashtable gemDeleteDataList = new Hashtable();
    /// <summary>
    /// Keyed by int map id. Each value is the whole List&lt;GemStartData&gt; for that map.
    /// </summary>
    private Hashtable gemStartDataList = new Hashtable();

    public ConfigGem() {
        Init();
    }

    private void Init() {

    }

    public void Destroy() {

    }

    /// <summary>
    /// GetMethod(string) throws AmbiguousMatchException for an overloaded name, and
    /// GetGemCastingData has two overloads here. Only names with a single public method, such as
    /// the Set loaders, can be dispatched this way.
    /// </summary>
    public void SetConfig(string _fun, object[] _data) {
        MethodInfo method = this.GetType().GetMethod(_fun);
        if (method != null) {
            method.Invoke(this, _data);
        }
    }

    public void SetGemCastingData(XmlDocument _xmlDoc) {
        if (_xmlDoc != null) {
            XmlNodeList tmpNodeList = _xmlDoc.GetElementsByTagName("item");
            foreach (XmlElement tmpNode in tmpNodeList) {
                string tmpString = string.Empty;
                List<string> tmpList;
                GemCastingData tmpData;
                tmpData = new GemCastingData();
                tmpData.ID = int.Parse(tmpNode.GetAttribute("ID"));
                tmpData.type = int.Parse(tmpNode.GetAttribute("type"));
                tmpData.name = tmpNode.GetAttribute("name");

                // The res attribute is stored as an int in resID.
                tmpData.resID = int.Parse(tmpNode.GetAttribute("res"));

                tmpData.state = int.Parse(tmpNode.GetAttribute("state"));
                tmpData.delType = int.Parse(tmpNode.GetAttribute("delType"));
                tmpData.delValue = int.Parse(tmpNode.GetAttribute("delValue"));
                tmpData.downType = int.Parse(tmpNode.GetAttribute("down"));
                tmpData.reset = int.Parse(tmpNode.GetAttribute("reset"));

                // roundDelType is a '-'-joined int list. "0" keeps the empty list.
                tmpData.roundDelTypeList = new List<int>();
                tmpString = tmpNode.GetAttribute("roundDelType");
                if (tmpString != "0") {
                    tmpData.roundDelTypeList = Main.monoTool.CutStringToInt(tmpString, '-');
                }
                tmpData.threeFunList = new List<GemCastingFunData>();
                // Type 8 gems store plain integers in the four func attributes, not function
                // lists. For them only the threeFunList is created, and the other three lists stay
                // unset.
                if (tmpData.type != 8) {
                    // Each entry looks like name(params), and the params are read as ints. For
                    // example "swap(1,2)" has its '(' at index 4, giving fun "swap" and par
                    // Substring(5, 9-2-4) = "1,2".
                    tmpString = tmpNode.GetAttribute("threeFunc");
                    if (tmpString != "0") {
                        tmpList = Main.monoTool.CutString(tmpString, '-');
                        if (tmpList != null) {
                            for (int i = 0; i < tmpList.Count; i++) {
                                int leftIndex = tmpList[i].IndexOf('(');
                                string fun = tmpList[i].Substring(0, leftIndex);
                                string par = tmpList[i].Substring(leftIndex + 1, tmpList[i].Length - 2 - leftIndex);
                                GemCastingFunData tmpCasting;
                                tmpCasting = new GemCastingFunData();
                                tmpCasting.fun = fun;
                                tmpCasting.parList = Main.monoTool.CutStringToInt(par, ',');
                                tmpData.threeFunList.Add(tmpCasting);
                            }
                        }
                    }

                    tmpData.fourFunList = new List<GemCastingFunData>();
                    // The attribute is read as "foreFunc", both here and in the type 8 branch, so
                    // the XML must use that spelling for the four-gem function list.
                    tmpString = tmpNode.GetAttribute("foreFunc");
                    if (tmpString != "0") {
                        tmpList = Main.monoTool.CutString(tmpString, '-');
                        if (tmpList != null) {
                            for (int i = 0; i < tmpList.Count; i++) {
                                int leftIndex = tmpList[i].IndexOf('(');
                                string fun = tmpList[i].Substring(0, leftIndex);
                                string par = tmpList[i].Substring(leftIndex + 1, tmpList[i].Length - 2 - leftIndex);
                                GemCastingFunData tmpCasting;
                                tmpCasting = new GemCastingFunData();
                                tmpCasting.fun = fun;
                                tmpCasting.parList = Main.monoTool.CutStringToInt(par, ',');
                                tmpData.fourFunList.Add(tmpCasting);
                            }
                        }
                    }

                    tmpData.fiveFunList = new List<GemCastingFunData>();
                    tmpString = tmpNode.GetAttribute("fiveFunc");
                    if (tmpString != "0") {
                        tmpList = Main.monoTool.CutString(tmpString, '-');
                        if (tmpList != null) {
                            for (int i = 0; i < tmpList.Count; i++) {
                                int leftIndex = tmpList[i].IndexOf('(');
                                string fun = tmpList[i].Substring(0, leftIndex);
                                string par = tmpList[i].Substring(leftIndex + 1, tmpList[i].Length - 2 - leftIndex);
                                GemCastingFunData tmpCasting;
                                tmpCasting = new GemCastingFunData();
                                tmpCasting.fun = fun;
                                tmpCasting.parList = Main.monoTool.CutStringToInt(par, ',');
                                tmpData.fiveFunList.Add(tmpCasting);
                            }
                        }
                    }

                    // oneFunList is parsed last, but it follows the same format and "0" rule as
                    // the other three lists.
                    tmpData.oneFunList = new List<GemCastingFunData>();
                    tmpString = tmpNode.GetAttribute("oneFunc");
                    if (tmpString != "0") {
                        tmpList = Main.monoTool.CutString(tmpString, '-');
                        if (tmpList != null) {
                            for (int i = 0; i < tmpList.Count; i++) {
                                int leftIndex = tmpList[i].IndexOf('(');
                                string fun = tmpList[i].Substring(0, leftIndex);
                                string par = tmpList[i].Substring(leftIndex + 1, tmpList[i].Length - 2 - leftIndex);
                                GemCastingFunData tmpCasting;
                                tmpCasting = new GemCastingFunData();
                                tmpCasting.fun = fun;
                                tmpCasting.parList = Main.monoTool.CutStringToInt(par, ',');
                                tmpData.oneFunList.Add(tmpCasting);
                            }
                        }
                    }
                }
                else {
                    // Each of the four attributes must be a plain integer here. "0" is a valid
                    // value in this branch rather than an empty marker, and function text such as
                    // "swap(1,2)" throws FormatException.
                    tmpData.onePar = int.Parse(tmpNode.GetAttribute("oneFunc"));
                    tmpData.threePar = int.Parse(tmpNode.GetAttribute("threeFunc"));
                    tmpData.fourPar = int.Parse(tmpNode.GetAttribute("foreFunc"));
                    tmpData.fivePar = int.Parse(tmpNode.GetAttribute("fiveFunc"));
                }
                // Stored by ID with overwrite, after whichever branch filled the function data.
                gemCasetingDataTable[tmpData.ID] = tmpData;
            }
        }
    }

    public void SetGemGroupData(XmlDocument _xmlDoc) {
        if (_xmlDoc != null) {
            XmlNodeList tmpNodeList = _xmlDoc.GetElementsByTagName("item");
            foreach (XmlElement tmpNode in tmpNodeList) {
                GemGroupData tmpData;
                tmpData = new GemGroupData();
                tmpData.ID = int.Parse(tmpNode.GetAttribute("ID"));
                tmpData.destroy = int.Parse(tmpNode.GetAttribute("destroy"));
                // gem is '-'-joined ints and drop is '-'-joined floats. Neither has a "0" check,
                // so they are passed to the splitter as written.
                tmpData.gemList = Main.monoTool.CutStringToInt(tmpNode.GetAttribute("gem"), '-');
                tmpData.dropList = Main.monoTool.CutStringToFloat(tmpNode.GetAttribute("drop"), '-');
                // The three params are parsed with the invariant culture, so they need a dot as
                // the decimal separator on any device.
                tmpData.param1 = float.Parse(tmpNode.GetAttribute("param1"), CultureInfo.InvariantCulture);
                tmpData.param2 = float.Parse(tmpNode.GetAttribute("param2"), CultureInfo.InvariantCulture);
                tmpData.param3 = float.Parse(tmpNode.GetAttribute("param3"), CultureInfo.InvariantCulture);
                // The drop weights are normalised to shares, e.g. weights 1 and 3 give 0.25 and
                // 0.75. If the weights sum to 0, each share becomes NaN, because float division by
                // zero does not throw.
                for (int j = 0; j < tmpData.dropList.Count; j++) {
                    tmpData.dropSum += tmpData.dropList[j];
                }

                tmpData.dropPercentList = new List<float>();
                for (int k = 0; k < tmpData.dropList.Count; k++) {
                    tmpData.dropPercentList.Add(tmpData.dropList[k] / tmpData.dropSum);
                }

                // Replaces any earlier group with the same ID.
                gemGroupDataTable[tmpData.ID] = tmpData;
            }
        }
    }

    public void SetGemDeleteData(XmlDocument _xmlDoc) {
        if (_xmlDoc != null) {
            XmlNodeList tmpNodeList = _xmlDoc.GetElementsByTagName("item");
            foreach (XmlElement tmpNode in tmpNodeList) {
                string tmpString = string.Empty;
                GemDelData tmpData;
                tmpData = new GemDelData();
                tmpData.type = int.Parse(tmpNode.GetAttribute("destype"));
                tmpData.gemTypeList = new List<int>();
                // The item text is split on ',' rather than '-', matching the comma-joined key
                // that CheckDeleteData builds from a gem list.
                tmpString = tmpNode.GetAttribute("item");
                if (tmpString != "0") {
                    tmpData.gemTypeList = Main.monoTool.CutStringToInt(tmpString, ',');
                }
                // Rules are keyed by the raw item text, such as "1,2,3", which has to match the
                // string CheckDeleteData builds. Under "0" the rule's gem list is empty.
                gemDeleteDataList[tmpString] = tmpData;
            }
        }
    }

    public void SetGemStartData(XmlDocument _xmlDoc) {
        if (_xmlDoc != null) {
            int tmpMapID = 0;
            // Only the last id element counts as the map id. With none, the layout is stored under
            // map 0, and a later file with the same id replaces it.
            XmlNodeList tmpIDNodeList = _xmlDoc.GetElementsByTagName("id");
            foreach (XmlElement tmpNode in tmpIDNodeList) {
                tmpMapID = int.Parse(tmpNode.GetAttribute("id"));
            }

            // A fresh list is built on each call, so two files with the same map id are not
            // merged; the later one replaces the earlier layout.
            List<GemStartData> tmpStartDataList = new List<GemStartData>();
            XmlNodeList tmpNodeList = _xmlDoc.GetElementsByTagName("item");
            foreach (XmlElement tmpNode in tmpNodeList) {
                GemStartData tmpData;
                tmpData = new GemStartData();
                // Each item describes one board cell: its type, id, column and row.
                tmpData.type = int.Parse(tmpNode.GetAttribute("type"));
                tmpData.id = int.Parse(tmpNode.GetAttribute("id"));
                tmpData.col = int.Parse(tmpNode.GetAttribute("col"));
                tmpData.row = int.Parse(tmpNode.GetAttribute("row"));
                tmpStartDataList.Add(tmpData);
            }
            gemStartDataList[tmpMapID] = tmpStartDataList;
        }
    }

    /// <summary>
    /// 获取宝石数据
    /// </summary>
    /// <returns>The gem casting data.</returns>
    public GemCastingData GetGemCastingData(int _ID) {
        // The Hashtable indexer gives null on a miss. A struct cast from that null would throw,
        // while a class cast just returns null.
        GemCastingData tmpData = (GemCastingData)gemCasetingDataTable[_ID];
        return tmpData;
    }

    /// <summary>
    /// The entry of gem type _type in binding state _state (the lowest ID if several); ID 0 if none.
    /// </summary>
    public GemCastingData GetGemCastingData(int _type, int _state) {
        GemCastingData found = new GemCastingData();
        foreach (GemCastingData tmpData in gemCasetingDataTable.Values) {
            // Hashtable enumeration order is not fixed, so keeping the lowest matching ID makes
            // the result independent of that order. Example: if entries 12 and 7 both match, 12
            // may be seen first and replace the ID-0 start, and 7 then replaces 12 because 7 < 12.
            if (tmpData.type == _type && tmpData.state == _state && (found.ID == 0 || tmpData.ID < found.ID)) found = tmpData;
        }
        return found;
    }

    /// <summary>
    /// 获取组合数据
    /// </summary>
    /// <param name="_gID">The group ID.</param>
    public GemGroupData GetGroupData(int _gID) {
        // Looks up the group by boxed int ID. On a miss the indexer gives null, and the cast
        // behaves as described for GetGemCastingData.
        GemGroupData _data = (GemGroupData)gemGroupDataTable[_gID];
        return _data;
    }

    /// <summary>
    /// Fewer than three gems never matches. The list is joined with commas in order, so the gem
    /// order has to match the table. The destroy type is used as bit flags: any shared bit with the
    /// rule's type is enough.
    /// </summary>
    public bool CheckDeleteData(int _destroyType, List<int> _gemTypeList) {
        if (_gemTypeList != null) {
            if (_gemTypeList.Count < 3) {
                return false;
            }
            // Builds the lookup key by joining the gems with commas and no spaces. For example
            // [2,5,2] becomes "2,5,2", which only finds a rule whose item attribute is exactly
            // that text.
            string tmpID = string.Empty;
            for (int i = 0; i < _gemTypeList.Count; i++) {
                tmpID += _gemTypeList[i].ToString();
                if (i != _gemTypeList.Count - 1) {
                    tmpID += ",";
                }
            }
            bool tempB = true;
            if (gemDeleteDataList.ContainsKey(tmpID)) {
                GemDelData tmpData = (GemDelData)gemDeleteDataList[tmpID];
                // Example: a _destroyType of 3 has bits 1 and 2, so a rule of type 2 passes (3 & 2
                // = 2) and a rule of type 4 fails (3 & 4 = 0).
                if ((_destroyType & tmpData.type) > 0) {
                    // The rule was stored under the same comma-joined text, so its list normally
                    // holds the same numbers. This loop re-checks each position and stops at the
                    // first difference.
                    for (int i = 0; i < _gemTypeList.Count; i++) {
                        if (_gemTypeList[i] != tmpData.gemTypeList[i]) {
                            tempB = false;
                            break;
                        }
                    }
                    if (tempB) {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The value is cast to List&lt;GemStartData&gt;, a class, so a map id with no layout returns
    /// null rather than throwing.
    /// </summary>
    public List<GemStartData> GetStartData(int _ID) {
        List<GemStartData> _data = (List<GemStartData>)gemStartDataList[_ID];
        return _data;
    }

}
