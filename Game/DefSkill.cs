/*
 * Skill definitions. SkillData gathers one skill record's text, cooldown, unlock value, colour
 * costs and per-round colour values. It also holds several rule lists built from SkillCasting or
 * SkillInvalid entries, and each entry names a function with integer parameters. The constants
 * below give codes for round checks, skill kinds, targets, magic and listing filters.
 */
using UnityEngine;
using System.Collections.Generic;
using VALBEZA;

public class DefSkill
{
    public DefSkill()
    {
    }

    public struct SkillData
    {
        /// <summary>
        /// 技能ID 
        /// </summary>
        public int skillID;
        public int level;
        /// <summary>
        /// 图标名字
        /// </summary>
        public string icoID;
        /// <summary>
        /// 技能类型1普通技能2武功
        /// </summary>
        public int type;
        /// <summary>
        /// 职业
        /// </summary>
        public sbyte career;
        public string name;
        public string des;
        public string des2;
        public int cd;
        public int unlock;
        /// <summary>
        /// There is one int per energy colour, ordered green, red, yellow, blue, purple. That
        /// differs from the red, blue, yellow, green, purple order of FightPlayerData's energy
        /// fields, so match colours by name, not by position.
        /// </summary>
        public int green;
        public int red;
        public int yellow;
        public int blue;
        public int purple;
        public int isImmediate;
        public int isTirggerBuff;
        public string readyType;
        public string casting;
        public int effectID;
        /// <summary>
        /// haveMagic is an int. HAVE_MAGIC is 1 and NOT_HAVE_MAGIC is 2, so 0 matches neither code.
        /// </summary>
        public int haveMagic;
        public int round;
        /// <summary>
        /// The round colour fields follow the red, blue, yellow, green, purple order, unlike the
        /// cost fields above.
        /// </summary>
        public int roundRed;
        public int roundBlue;
        public int roundYellow;
        public int roundGreen;
        public int roundPurple;
        public List<SkillCasting> castingList;
        public List<SkillInvalid> invalidList;
        public int aiScore;
        public int goodsID;
        public int skillItemId;
        public int isCompose;
        /// <summary>
        /// 技能的标签：0，正常的技能，1手动技能，2.自动技能，3.特殊技能
        /// </summary>
        public int skillSign;
        /// <summary>
        /// 技能的类型：0.血0神魔盏的技能，1.蛊冢---神魔盏的技能
        /// </summary>
        public int skillType;
        /// <summary>
        /// 技能类型的描述
        /// </summary>
        public string skillTypeDes;
        /// <summary>
        /// allowCondition and skillXYProcess are text fields. Each sits beside a SkillCasting list
        /// (allowConditionList and skillProcessList), and both lists have the same
        /// function-and-parameters shape as castingList.
        /// </summary>
        public string allowCondition;
        public List<SkillCasting> allowConditionList;
        /// <summary>
        /// x,y, f,s:解析
        /// </summary>
        public string skillXYProcess;
        public List<SkillCasting> skillProcessList;
        /// <summary>
        /// 品质 1白 2蓝 3紫 4橙
        /// </summary>
        public int quality;
        public string qualityDes;
        //如果是特殊技能，强制把名字显示出来
        public int isShowSkillName;
        public int orderIndex;
        /// <summary>
        /// 推荐技能的ID
        /// </summary>
        public int recommendId;
    }

    public struct SkillCasting
    {
        public string function;
        public List<int> parList;
    }

    /// <summary>
    /// SkillInvalid extends the function-and-parameters shape with targetFunction, so one entry
    /// names two functions.
    /// </summary>
    public struct SkillInvalid
    {
        public string function;
        public string targetFunction;
        public List<int> parList;
    }

    public const int ROUND_NOT_CHECK = 1;
    public const int ROUND_NOT_OVER = 2;
    public const int ROUND_CHECK = 3;

    public const int TYPE_CAREER = 1;
    public const int TYPE_GENERAL = 2;
    /// <summary>
    /// 神魔盏技能
    /// </summary>
    public const int TYPE_LEGEND = 3;
    /// <summary>
    /// TARGET_ codes run from 0 to 4, with 0 for all; 3 and 4 are the BE_ forms of 1 and 2.
    /// </summary>
    public const int TARGET_ALL = 0;
    /// <summary>
    /// 对自己使用
    /// </summary>
    public const int TARGET_MY = 1;
    /// <summary>
    /// 对敌人使用
    /// </summary>
    public const int TARGET_ENEMY = 2;
    public const int TARGET_BE_MY = 3;
    public const int TARGET_BE_ENEMY = 4;

    public const int HAVE_MAGIC = 1;
    public const int NOT_HAVE_MAGIC = 2;

    /// <summary>
    /// SHOW_TYPE_ values are 0, 1, 2 and 4; 3 is skipped.
    /// </summary>
    public const int SHOW_TYPE_ALL = 0;
    public const int SHOW_TYPE_UNLOCK = 1;
    public const int SHOW_TYPE_LOCK = 2;
    public const int SHOW_TYPE_NPC = 4;
}
