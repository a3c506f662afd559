/*
 * Constants and records for two PvE play modes, ZF and LD. A ZFData holds ZFInfo entries, and each
 * of those is a skill ID with Vector2 board positions. An LDData holds LDInfo entries that set a
 * start round, a shown-round count and an interval. Each LDInfo also lists conditions and castings
 * as function-name-plus-parameter pairs, and it holds a target, a wait time and a casting type.
 */
using UnityEngine;
using System.Collections.Generic;
using VALBEZA;

public class DefPVEPlayModel
{
    public const int TYPE_ZF = 1;
    public const int TYPE_LD = 2;

	public const float START_ACTION_TIME = 2.0f;
	
	public const int LD_TYPE_ROUND_NORMAL = 1;
	public const int LD_TYPE_ROUND_INTERVAL = 2;
	public const int LD_TYPE_CONDITION = 3;

	public const int LD_TARGET_PLAYER = 1;
	public const int LD_TARGET_NPC = 2;
    /// <summary>
    /// 正常释放一次后结束
    /// </summary>
	public const int LD_CASTING_TYPE_NORMAL = 1;
    /// <summary>
    /// 不结束
    /// </summary>
    public const int LD_CASTING_TYPE_CONTINUE = 2;
    /// <summary>
    /// 正方信息
    /// </summary>
    public struct ZFInfo
    {
        public int index; 
        public int count; 
        
        public int skillID;
        public List<Vector2> posList; 
    }

    /// <summary>
    /// 攻击模式的结构体
    /// </summary>
    public struct ZFData
    {
        public int ID;
        public int type;
        public List<ZFInfo> infoList; 
    }


    /// <summary>
    /// 炼蛊的模式
    /// </summary>
    public struct LDInfo
    {
        public int index;
        public int type;
        /// <summary>
        /// 开始回合
        /// </summary>
        public int startRound;
        /// <summary>
        /// 显示几回合
        /// </summary>
        public int continuedRound;
        /// <summary>
        /// 间隔
        /// </summary>
        public int intervalRound;
        /// <summary>
        /// 条件
        /// </summary>
        public List<LDCondition> conditionList;
        /// <summary>
        /// 发动
        /// </summary>
        public List<LDCasting> castingList;
        /// <summary>
        /// 总共释放技能的个数
        /// </summary>
        public int castingCount;
        /// <summary>
        /// target is a plain int. LD_TARGET_ 1 and 2 are its named values, but the type accepts any
        /// int.
        /// </summary>
        public int target;

        /// <summary>
        /// 释放技能后等待的时间
        /// </summary>
        public float waitTime;

        /// <summary>
        /// 释放技能的类型
        /// 这个字段用于指示释放技能是只有1次还是不停的多次.因为释放的拉蛊这样的技能，同1次的数值也是很多的，所以才需要这么做
        /// </summary>
        public int castingType;


    }

    /// <summary>
    /// LDCondition and LDCasting have identical fields but are distinct types, so a list of one
    /// cannot be passed where the other is expected.
    /// </summary>
    public struct LDCondition
    {
        public string function;
        public List<int> parList;
    }

    public struct LDCasting
    {
        public string function;
        public List<int> parList;
    }

    public struct LDData
    {
        public int ID;
        public int type;
        public List<LDInfo> infoList;
    }
}
