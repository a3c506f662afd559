/*
 * Plain data shapes for a fight mode. A FightModelData points to a gem group, a drop type, a skill
 * source and a list of casting IDs. Each FightModeCasting pairs condition entries with casting
 * entries, and each entry is a function name held as text with its integer parameters.
 */
using UnityEngine;
using System.Collections.Generic;
using VALBEZA;

public class DefFightModel
{
    public DefFightModel()
    {
    }

    public struct FightModeCasting
    {
        public int ID;
        public int time;
        public int totalCount;
        public int count;
        public List<FightModeCastingData> conditionList;
        public List<FightModeCastingData> castingList;
    }

    public struct FightModeCastingData
    {
        public string functionName;
        public List<int> praList;
    }

    public struct FightModelData
    {
        public int ID;
        public int gemGroup;
        public int gemDropType;
        public int skillType;
        public List<int> sikllIDList;
        public int buffID;
        public List<int> castingIDList;
    }

    /// <summary>
    /// SKILL_TYPE_ and TIME_TYPE_ are bare int codes; the structs keep plain ints, so any other
    /// value still fits.
    /// </summary>
    public const int SKILL_TYPE_PLAYER = 1;
    public const int SKILL_TYPE_CONFIG = 2;
    public const int SKILL_TYPE_NULL = 3;

    public const int TIME_TYPE_ROUND_OVER = 1;
    public const int TIME_TYPE_CREATE_GEM = 2;
    public const int TIME_TYPE_GEM_DEL = 3;

    
}
