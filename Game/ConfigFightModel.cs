/*
 * Loads battle modes, their timed casting scripts and ranked score tiers from XML documents, with
 * SetConfig picking a loader by its method name. Modes and castings go into two Hashtables keyed
 * by boxed int ID. A later row with the same ID overwrites an earlier one, and because neither
 * loader clears its table and Destroy is empty, IDs from earlier loads stay in place. The mode and
 * casting getters return a new empty object on a miss. The score tiers live in a separate list
 * that must be loaded before any tier lookup.
 */
using System.Xml;
using static DefFightModel;
using System.Collections.Generic;
using System.Reflection;
using System.Collections;

/// <summary>
/// Battle-mode tables keyed by ID, plus the ranked score tiers kept in file order.
/// </summary>
public class ConfigFightModel {

    private List<PvpScoreInfo> pvpScoreInfoList = null;

    /// <summary>
    /// A value type, so every tier returned from the list is a copy, and changing its fields does
    /// not alter the stored tier. up is the inclusive lower score bound and down the inclusive
    /// upper one, as GetStageScoreInfo tests them.
    /// </summary>
    public struct PvpScoreInfo
    {
        public int up;
        public int down;
        public string stageInfo;
        public string bgImage;
        public string headFrame;
        public int curHP;
        public int addPower;
        public int attack;
    }

    /// <summary>
    /// Both tables are keyed by the int ID boxed as an object, so lookups must pass an int; a long
    /// with the same value finds nothing.
    /// </summary>
    private Hashtable fightModelDataTable = new Hashtable();
    private Hashtable fightCastingDataTable = new Hashtable();

    public ConfigFightModel() {
        Init();
    }

    private void Init() {

    }

    public void Destroy() {

    }

    /// <summary>
    /// GetMethod(string) only finds public methods, and the loaders here are public, so a name such
    /// as "SetFightModelData" reaches them. The object array must match that method's single
    /// XmlDocument parameter.
    /// </summary>
    public void SetConfig(string _fun, object[] _data) {
        MethodInfo method = this.GetType().GetMethod(_fun);
        if (method != null) {
            method.Invoke(this, _data);
        }
    }

    public void SetFightModelData(XmlDocument _xmlDoc) {
        if (_xmlDoc != null) {
            XmlNodeList tmpNodeList = _xmlDoc.GetElementsByTagName("item");
            foreach(XmlElement tmpNode in tmpNodeList) {
                string tmpString = string.Empty;
                FightModelData tmpData;
                tmpData = new FightModelData();
                tmpData.ID = int.Parse(tmpNode.GetAttribute("ID"));
                tmpData.gemGroup = int.Parse(tmpNode.GetAttribute("group"));
                tmpData.gemDropType = int.Parse(tmpNode.GetAttribute("gemDropType"));
                tmpData.skillType = int.Parse(tmpNode.GetAttribute("skillType"));

                // skillID is a '-'-joined list of ints. The literal "0" keeps the empty list
                // created here, so every mode has a non-null list.
                tmpData.sikllIDList = new List<int>();
                tmpString = tmpNode.GetAttribute("skillID");
                if (tmpString != "0") {
                    tmpData.sikllIDList = Main.monoTool.CutStringToInt(tmpString, '-');
                }

                // buffID is a single int, unlike the list fields around it.
                tmpData.buffID = int.Parse(tmpNode.GetAttribute("buffID"));
                tmpData.castingIDList = new List<int>();
                // casting is another '-'-joined int list, and "0" again leaves it empty.
                tmpString = tmpNode.GetAttribute("casting");
                if (tmpString != "0") {
                    tmpData.castingIDList = Main.monoTool.CutStringToInt(tmpString, '-');
                }
                // The indexer assigns rather than adds, so a repeated ID replaces the earlier row
                // instead of throwing.
                fightModelDataTable[tmpData.ID] = tmpData;
            }
        }
    }

    public void SetFightModelCastingData(XmlDocument _xmlDoc) {
        if (_xmlDoc != null) {
            XmlNodeList tmpNodeList = _xmlDoc.GetElementsByTagName("item");
            foreach (XmlElement tmpNode in tmpNodeList) {
                string tmpString = string.Empty;
                List<string> tmpList;

                FightModeCasting tmpData;
                tmpData = new FightModeCasting();
                tmpData.ID = int.Parse(tmpNode.GetAttribute("ID"));
                // time and count are parsed as ints, so a decimal value in either attribute throws
                // FormatException.
                tmpData.time = int.Parse(tmpNode.GetAttribute("time"));
                tmpData.totalCount = int.Parse(tmpNode.GetAttribute("count"));
                tmpData.conditionList = new List<FightModeCastingData>();
                tmpData.castingList = new List<FightModeCastingData>();

                // "0" means no conditions. Entries are '-'-joined, and one without '(' makes
                // Substring throw, because IndexOf returns -1.
                tmpString = tmpNode.GetAttribute("condition");
                if (tmpString != "0") {
                    tmpList = Main.monoTool.CutString(tmpString, '-');
                    if (tmpList != null) {
                        for (int i = 0; i < tmpList.Count; i++) {
                            int leftIndex = tmpList[i].IndexOf('(');
                            string fun = tmpList[i].Substring(0, leftIndex);
                            // The condition and casting entries use the same name(params) format
                            // as the effect table, but their parameters are read as ints.
                            string par = tmpList[i].Substring(leftIndex+1, tmpList[i].Length-2 -leftIndex);
                            FightModeCastingData tmpCondition;
                            tmpCondition = new FightModeCastingData();
                            tmpCondition.functionName = fun;
                            tmpCondition.praList = Main.monoTool.CutStringToInt(par, ',');
                            tmpData.conditionList.Add(tmpCondition);
                        }
                    }
                }

                tmpString = tmpNode.GetAttribute("casting");
                if (tmpString != "0") {
                    tmpList = Main.monoTool.CutString(tmpString, '-');
                    if (tmpList != null) {
                        for (int i = 0; i < tmpList.Count; i++) {
                            int leftIndex = tmpList[i].IndexOf('(');
                            string fun = tmpList[i].Substring(0, leftIndex);
                            string par = tmpList[i].Substring(leftIndex+1, tmpList[i].Length-2 -leftIndex);
                            FightModeCastingData tmpCasting;
                            tmpCasting = new FightModeCastingData();
                            tmpCasting.functionName = fun;
                            tmpCasting.praList = Main.monoTool.CutStringToInt(par, ',');
                            tmpData.castingList.Add(tmpCasting);
                        }
                    }
                }
                // Same overwrite-by-ID rule as the mode table.
                fightCastingDataTable[tmpData.ID] = tmpData;
            }
        }
    }

    /// <summary>
    /// Each load replaces the tier list. Until this method runs, the list is null and
    /// GetStageScoreInfo throws.
    /// </summary>
    public void SetPlayerScoreInfo(XmlDocument xmlDoc)
    {
        // A null document leaves the previous tier list untouched, whether that is null or an
        // earlier load.
        if (xmlDoc != null)
        {
            pvpScoreInfoList = new List<PvpScoreInfo>();

            XmlNodeList tmpNodeList = xmlDoc.GetElementsByTagName("item");
            foreach (XmlElement tmpNode in tmpNodeList)
            {
                PvpScoreInfo tmpData;
                tmpData = new PvpScoreInfo();

                tmpData.up = int.Parse(tmpNode.GetAttribute("up"));
                tmpData.down = int.Parse(tmpNode.GetAttribute("down"));
                // The name attribute is an integer index into the language table, and the resolved
                // text is what gets stored.
                tmpData.stageInfo = Main.config.language.GetInfoByIndex(int.Parse(tmpNode.GetAttribute("name")));
                tmpData.bgImage = tmpNode.GetAttribute("bgImage");
                tmpData.headFrame = tmpNode.GetAttribute("headFrame");
                tmpData.addPower = int.Parse(tmpNode.GetAttribute("AddPower"));
                // The stored HP is 4000 minus MinHP, e.g. a MinHP of 500 gives a curHP of 3500.
                // Attack is fixed at 100 for every tier, whatever the XML holds.
                tmpData.curHP = 4000 - int.Parse(tmpNode.GetAttribute("MinHP"));
                tmpData.attack = 100;

                pvpScoreInfoList.Add(tmpData);
            }
        }
    }


    /// <summary>
    /// Both bounds are inclusive and the first matching tier wins, so overlapping ranges resolve by
    /// file order. A score outside every range returns a placeholder whose stageInfo holds an error
    /// text.
    /// </summary>
    public PvpScoreInfo GetStageScoreInfo(int score)
    {
        for (int i = 0, count = pvpScoreInfoList.Count; i < count; i++)
        {
            // Example with tiers [0..999] and [1000..1999] in that order: a score of 1000 fails
            // the first test and returns the second tier. A score of -5 matches neither.
            if (score >= pvpScoreInfoList[i].up && score <= pvpScoreInfoList[i].down)
            {
                return pvpScoreInfoList[i];
            }
        }
        // All other fields keep their defaults, so curHP, attack and addPower are 0 and bgImage
        // and headFrame are null.
        return new PvpScoreInfo { stageInfo = "pvp积分重置表错误" };
    }



    /// <summary>
    /// 获取战斗模式数据
    /// </summary>
    /// <returns>The fight model data.</returns>
    public FightModelData GetFightModelData(int _ID) {
        // Returns an empty FightModelData, not null, when the ID is missing.
        if (fightModelDataTable.ContainsKey(_ID)) {
            return (FightModelData)fightModelDataTable[_ID];
        }
        return new FightModelData();
    }

    /// <summary>
    /// 获取战斗模式施法数据
    /// </summary>
    /// <returns>The fight model casting data.</returns>
    public FightModeCasting GetFightModelCastingData(int _ID) {
        // Same pattern as the mode lookup: the stored entry if the ID is present, otherwise a new
        // FightModeCasting.
        if (fightCastingDataTable.ContainsKey(_ID)) {
            return (FightModeCasting)fightCastingDataTable[_ID];
        }
        return new FightModeCasting();
    }
}
