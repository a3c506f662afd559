/*
 * Loads the skill table from XML into memory and answers lookups by skill id, level, item id, name
 * and unlock value. SetSkillData reads each item element, turns language indexes into text, tints
 * the name by quality and splits the dash-separated action strings into lists of function names
 * with integer parameters. Each row goes into the full list, and rows whose type is not 4 also go
 * into a separate player list. It reads Main.config.language, Main.config.color and Main.monoTool
 * while loading, so those must be set up before it runs. Lookups scan the lists in load order and
 * return the first match; a miss gives a record with skillID 0, an empty string or 0.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

public class ConfigSkill {
    /// <summary>
    /// Holds every row in load order, with one row per level of the same skill id. Lookups that
    /// ignore level return whichever level was loaded first.
    /// </summary>
    private List<DefSkill.SkillData> skillDataList = new List<DefSkill.SkillData>();

    //职业主角技能列表
    private List<DefSkill.SkillData> playerSkillDataList = new List<DefSkill.SkillData>();

    /// <summary>
    /// Both lists are created by their field initializers, so lookups work before any data is
    /// loaded and simply find nothing.
    /// </summary>
    public ConfigSkill() { Init(); }

    private void Init() { }

    /// <summary>
    /// Only the full list is cleared. The player list keeps its rows until SetSkillData runs again,
    /// so GetSkillDataById and GetPlayerSkillList can still return rows after this.
    /// </summary>
    public void Destroy() {
        skillDataList.Clear();
    }

    public void SetConfig(string _fun, object[] _data)
    {
        // GetMethod looks up public methods by exact name, and an unknown name is skipped
        // silently. A name shared by overloads, such as GetSkillData or GetSkillIcon, makes
        // GetMethod throw AmbiguousMatchException. The data array must match the target's
        // parameters, for example a single XmlDocument for SetSkillData.
        MethodInfo method = this.GetType().GetMethod(_fun);
        if (method != null)
            method.Invoke(this, _data);
    }

    public void SetSkillData(XmlDocument _xmlDoc)
    {
        // Both the full list and the player list are cleared on reload.
        this.skillDataList.Clear();
        this.playerSkillDataList.Clear();
        if (_xmlDoc != null)
        {
            // Reused for each attribute that holds an index into the language table.
            var index = 0;
            ConfigLanguage language = Main.config.language;
            XmlNodeList xmlnodeList = _xmlDoc.GetElementsByTagName("item");
            foreach (XmlElement element in xmlnodeList)
            {
                string str = string.Empty;
                DefSkill.SkillData skillData = new DefSkill.SkillData();
                // GetAttribute returns an empty string for a missing attribute, and int.Parse
                // throws on it. One bad row stops the load part-way, and the rows read before it
                // stay in the lists.
                skillData.skillID = int.Parse(element.GetAttribute("ID"));
                skillData.level = int.Parse(element.GetAttribute("level"));
                skillData.icoID = element.GetAttribute("icon");
                skillData.type = int.Parse(element.GetAttribute("type"));
                // Parsed as sbyte, so the value must lie in -128 to 127 or the parse throws.
                skillData.career = sbyte.Parse(element.GetAttribute("career"));
                skillData.quality = int.Parse(element.GetAttribute("quality"));

                // The name attribute holds a language index, not the text itself.
                index = int.Parse(element.GetAttribute("name"));
                skillData.name = language.GetInfoByIndex(index);
                // The name is tinted by quality at load time, so any lookup by name must use the
                // coloured string.
                skillData.name = Main.config.color.GetColorByQuality(skillData.name, skillData.quality);

                index = int.Parse(element.GetAttribute("des"));
                skillData.des = language.GetInfoByIndex(index);

                index = int.Parse(element.GetAttribute("des2"));
                skillData.des2 = language.GetInfoByIndex(index);

                skillData.cd = int.Parse(element.GetAttribute("cd"));
                skillData.unlock = int.Parse(element.GetAttribute("unlock"));

                skillData.green = int.Parse(element.GetAttribute("green"));
                skillData.red = int.Parse(element.GetAttribute("red"));
                skillData.yellow = int.Parse(element.GetAttribute("yellow"));
                skillData.blue = int.Parse(element.GetAttribute("blue"));
                skillData.purple = int.Parse(element.GetAttribute("purple"));

                skillData.isImmediate = int.Parse(element.GetAttribute("immediate"));
                skillData.isTirggerBuff = int.Parse(element.GetAttribute("ifTactics"));
                skillData.haveMagic = int.Parse(element.GetAttribute("magic"));
                skillData.effectID = int.Parse(element.GetAttribute("effectID"));
                skillData.round = int.Parse(element.GetAttribute("round"));
                skillData.aiScore = int.Parse(element.GetAttribute("point"));

                //物品
                skillData.goodsID = int.Parse(element.GetAttribute("goodsID"));
                //合成道具(锻造炉合成,mono配置表有skillItemId,两者相同)
                skillData.skillItemId = int.Parse(element.GetAttribute("skillItemID"));
                skillData.isCompose = int.Parse(element.GetAttribute("isCompose"));

                skillData.skillSign = int.Parse(element.GetAttribute("skillSign"));
                skillData.skillType = int.Parse(element.GetAttribute("skillType"));

                index = int.Parse(element.GetAttribute("skillTypeDes"));
                skillData.skillTypeDes = language.GetInfoByIndex(index);

                // The raw strings are kept here as well as being parsed into allowConditionList
                // and skillProcessList below.
                skillData.allowCondition = element.GetAttribute("allowCondition");
                skillData.skillXYProcess = element.GetAttribute("skillXYProcess");

                skillData.isShowSkillName = int.Parse(element.GetAttribute("isShowSkillName"));

                index = int.Parse(element.GetAttribute("qualityDes"));
                skillData.qualityDes = language.GetInfoByIndex(index);

                //跟技能值
                str = element.GetAttribute("roundValue");
                // Up to five values separated by '-', read by position as red, blue, yellow,
                // green, purple; for example "3-0-2" sets red to 3 and yellow to 2. A part that is
                // "0" or past the fifth leaves its field unchanged.
                if (str != "0")
                {
                    // CutString splits on '-', and the null check skips the whole attribute if it
                    // returns null.
                    List<string> roundValueList = Main.monoTool.CutString(str, '-');
                    if (roundValueList != null)
                    {
                        for (var i = 0; i < roundValueList.Count; i++)
                        {
                            if (roundValueList[i] != "0")
                            {
                                if (i == 0)
                                {
                                    skillData.roundRed = int.Parse(roundValueList[i]);
                                }
                                else if (i == 1)
                                {
                                    skillData.roundBlue = int.Parse(roundValueList[i]);
                                }
                                else if (i == 2)
                                {
                                    skillData.roundYellow = int.Parse(roundValueList[i]);
                                }
                                else if (i == 3)
                                {
                                    skillData.roundGreen = int.Parse(roundValueList[i]);
                                }
                                else if (i == 4)
                                {
                                    skillData.roundPurple = int.Parse(roundValueList[i]);
                                }
                            }
                        }
                    }
                }

                //技能行为列表
                skillData.castingList = new List<DefSkill.SkillCasting>();
                // Entries are written as name(params) and joined by '-'. A value of "0" means none
                // and leaves the list empty.
                str = element.GetAttribute("casting");
                if (str != "0")
                {
                    List<string> castingList = Main.monoTool.CutString(str, '-');
                    if (castingList != null)
                    {
                        for (int i = 0, cnt = castingList.Count; i < cnt; i++)
                        {
                            // An entry with no '(' gives -1 here, and Substring(0, -1) throws.
                            int keyIndex = castingList[i].IndexOf('(');
                            string function = castingList[i].Substring(0, keyIndex);
                            // Takes the text between '(' and the last character, which is assumed
                            // to be ')'. For "hit(1,2)" the length is 8 and keyIndex is 3, so this
                            // is Substring(4, 3) = "1,2".
                            string par = castingList[i].Substring(keyIndex + 1, castingList[i].Length - 2 - keyIndex);
                            DefSkill.SkillCasting casting = new DefSkill.SkillCasting();
                            casting.function = function;
                            // CutStringToInt splits on ',' and gives the integer parameters, here
                            // 1 and 2.
                            casting.parList = Main.monoTool.CutStringToInt(par, ',');
                            skillData.castingList.Add(casting);
                        }
                    }
                }

                //无效行为
                skillData.invalidList = new List<DefSkill.SkillInvalid>();
                // Each entry is written as name(target,params...); for example "f(g,1,2)" gives
                // the target function "g" and the params 1 and 2. The parameters must contain a
                // comma, or IndexOf returns -1 and Substring throws.
                str = element.GetAttribute("invalid");
                if (str != "0")
                {
                    List<string> castingList = Main.monoTool.CutString(str, '-');
                    if (castingList != null)
                    {
                        for (int i = 0, cnt = castingList.Count; i < cnt; i++)
                        {
                            int keyIndex = castingList[i].IndexOf('(');
                            string function = castingList[i].Substring(0, keyIndex);
                            string par = castingList[i].Substring(keyIndex + 1, castingList[i].Length - 2 - keyIndex);
                            DefSkill.SkillInvalid casting = new DefSkill.SkillInvalid();
                            casting.function = function;
                            keyIndex = par.IndexOf(',');
                            casting.targetFunction = par.Substring(0, keyIndex);
                            // Takes everything after the first comma. For par "g,1,2", keyIndex is
                            // 1, so this is Substring(2, 5 - 1 - 1) = "1,2".
                            casting.parList = Main.monoTool.CutStringToInt(par.Substring(keyIndex + 1, par.Length - 1 - keyIndex), ',');
                            skillData.invalidList.Add(casting);
                        }
                    }
                }

                //技能允许条件列表（施放行为）
                skillData.allowConditionList = new List<DefSkill.SkillCasting>();
                // The same dash and bracket format as casting, parsed the same way.
                str = element.GetAttribute("allowCondition");
                if (!str.Equals("0"))
                {
                    List<string> castingList = Main.monoTool.CutString(str, '-');
                    if (castingList != null)
                    {
                        for (int i = 0, cnt = castingList.Count; i < cnt; i++)
                        {
                            int keyIndex = castingList[i].IndexOf("(");
                            string function = castingList[i].Substring(0, keyIndex);
                            string par = castingList[i].Substring(keyIndex + 1, castingList[i].Length - 2 - keyIndex);
                            DefSkill.SkillCasting casting = new DefSkill.SkillCasting();
                            casting.function = function;
                            casting.parList = Main.monoTool.CutStringToInt(par, ',');
                            skillData.allowConditionList.Add(casting);
                        }
                    }
                }

                //技能施放过程
                skillData.skillProcessList = new List<DefSkill.SkillCasting>();
                // Parsed in the same format as casting, into the process list.
                str = element.GetAttribute("skillXYProcess");
                if (!str.Equals("0"))
                {
                    List<string> castingList = Main.monoTool.CutString(str, '-');
                    if (castingList != null)
                    {
                        for (int i = 0, cnt = castingList.Count; i < cnt; i++)
                        {
                            int keyIndex = castingList[i].IndexOf("(");
                            string function = castingList[i].Substring(0, keyIndex);
                            string par = castingList[i].Substring(keyIndex + 1, castingList[i].Length - 2 - keyIndex);
                            DefSkill.SkillCasting casting = new DefSkill.SkillCasting();
                            casting.function = function;
                            casting.parList = Main.monoTool.CutStringToInt(par, ',');
                            skillData.skillProcessList.Add(casting);
                        }
                    }
                }

                // Read from the index attribute, which is not the local variable of the same name.
                skillData.orderIndex = int.Parse(element.GetAttribute("index"));

                skillData.recommendId = int.Parse(element.GetAttribute("linkID"));

                //填入职业技能
                if (skillData.type != 4)
                {
                    playerSkillDataList.Add(skillData);
                }

                // Every row reaches the full list, whatever its type.
                skillDataList.Add(skillData);

            }
        }
    }

    /// <summary>
    /// Returns the first row with a matching id, which is whichever level loaded first. On a miss
    /// it returns a new record with skillID 0.
    /// </summary>
    public DefSkill.SkillData GetSkillData(int _skillID)
    {
        DefSkill.SkillData skillData = new DefSkill.SkillData();
        if (skillDataList != null)
        {
            for (int i = 0; i < skillDataList.Count; i++)
            {
                if (skillDataList[i].skillID == _skillID)
                {
                    // The level is not checked. If level 1 was loaded before level 2, this returns
                    // level 1.
                    return skillDataList[i];
                }
            }
        }
        skillData.skillID = 0;
        return skillData;
    }

    //获取下一级数据
    public DefSkill.SkillData GetNextLevelSkillData(DefSkill.SkillData skillData) {
        // Level 5 is treated as the top level, so this returns the default record; a missing next
        // level gives a record with skillID 0.
        if(skillData.level == DataBag.ITEM_FULL_LEVEL) {
            return default(DefSkill.SkillData);
        }
        // Asks for the row one level up; for example, level 3 looks up level 4 of the same id.
        return GetSkillData(skillData.skillID,skillData.level + 1);;
    }

    /// <summary>
    /// Both the id and the level must match, and the first such row in load order is returned.
    /// </summary>
    public DefSkill.SkillData GetSkillData(int _skillID,int _level)
    {
        // Level 0 is read as level 1.
        if (_level == 0) _level = 1;
        DefSkill.SkillData skillData = new DefSkill.SkillData();
        if (skillDataList != null)
        {
            for (int i = 0; i < skillDataList.Count; i++)
            {
                if (skillDataList[i].skillID == _skillID)
                {
                    if (skillDataList[i].level == _level)
                        return skillDataList[i];
                }
            }
        }
        skillData.skillID = 0;
        // This result is thrown away; on a miss the method still returns the record with skillID
        // 0.
        GetSkillData(_skillID);
        return skillData;
    }

    //获取100技能等级
    public string GetSkillLevel(int level)
    {
        // Matches on the unlock field and returns that row's name, with its quality colour, not a
        // level number. The first matching row wins, and a miss gives an empty string.
        for (int i = 0; i < skillDataList.Count; i++)
        {
            if (skillDataList[i].unlock == level)
            {
                return skillDataList[i].name;
            }
        }
        return string.Empty;
    }

    //通过技能id获取技能道具id,技能的等级一样
    public int GetSkillComposeItemId(int id) {
        // Returns the first row with the id, at any level. A miss, or a row whose skillItemID was
        // 0, gives 0.
        for(int i=0,count=skillDataList.Count;i < count;i++) {
            if (skillDataList[i].skillID == id) {
                return skillDataList[i].skillItemId;
            }
        }
        return 0;
    }

    //通过技能道具编号获取技能编号
    public int GetSkillIdByItemId(int itemid)
    {
        // Goes through the compose table and matches skillItemId against the compose record's ID.
        DefCompose.ComposeData composeData = Main.config.compose.GetComposeDataByComposeID(itemid);
        // The skill's skillItemId is compared with the compose record's ID rather than with
        // itemid, so the item is first mapped through the compose table.
        for (int i = 0; i < skillDataList.Count; i++)
        {
            if(skillDataList[i].skillItemId == composeData.ID)
            {
                return skillDataList[i].skillID;
            }
        }
        return 0;
    }

    //通过物品ID获取技能ID,物品表里面技能格子的物品ID
    public int GetSkillIdByItem(int itemid)
    {
        // Unlike GetSkillIdByItemId, this compares itemid straight against skillItemId without
        // going through the compose table.
        for (int i = 0; i < skillDataList.Count; i++)
        {
            if (skillDataList[i].skillItemId == itemid)
            {
                return skillDataList[i].skillID;
            }
        }
        return 0;
    }

    /// <summary>
    /// The name must include the quality colouring that was applied at load time.
    /// </summary>
    public string GetSkillIcon(string name)
    {
        for (int i = 0; i < skillDataList.Count; i++)
        {
            // The comparison is an exact, case-sensitive string match.
            if (skillDataList[i].name == name)
            {
                return skillDataList[i].icoID;
            }
        }
        return string.Empty;
    }

    public string GetSkillIcon(int id)
    {
        for (int i = 0; i < skillDataList.Count; i++)
        {
            // Returns the icon of the first row with the id, whatever its level.
            if (skillDataList[i].skillID == id)
            {
                return skillDataList[i].icoID;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns the live internal list, so a caller that changes it changes the loaded data.
    /// </summary>
    public List<DefSkill.SkillData> GetSkillList(){
        return skillDataList;    
    }

    /// <summary>
    /// Searches only player skills. On a miss it returns a default record, so the caller should
    /// check skillID.
    /// </summary>
    public DefSkill.SkillData GetSkillDataById(int skillId, int level = 1)
    {
        DefSkill.SkillData skillData = new DefSkill.SkillData();
        for (int i = 0, count = playerSkillDataList.Count; i < count; i++)
        {
            if (playerSkillDataList[i].skillID == skillId)
            {
                // The level defaults to 1, so a call with only an id finds the level 1 row of a
                // player skill.
                if (playerSkillDataList[i].level == level)
                {
                    skillData = playerSkillDataList[i];
                    break;
                }
            }
        }
        return skillData;
    }

    public List<DefSkill.SkillData> GetPlayerSkillList(int level = 1)
    {
        // Builds a new list of player-list rows at the given level, in load order. With one row
        // per level for each id, that is one entry per skill; a level with no rows gives an empty
        // list.
        List<DefSkill.SkillData> list = new List<DefSkill.SkillData>();
        for (int i = 0, count = playerSkillDataList.Count; i < count; i++)
        {
            if (playerSkillDataList[i].level == level)
            {
                list.Add(playerSkillDataList[i]);
            }
        }
        return list;
    }

    //获取即时性技能ID列表
    public List<int> GetImmediateSkillIDList()
    {
        List<int> skillIDList = new List<int>();
        for (int i = 0; i < skillDataList.Count; i++)
        {
            // An immediate value of exactly 2 marks a skill as immediate. One id is added per
            // matching row, so a skill with several matching levels appears more than once.
            if (skillDataList[i].isImmediate == 2)
            {
                skillIDList.Add(skillDataList[i].skillID);
            }
        }
        return skillIDList;
    }
}
