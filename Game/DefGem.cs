using UnityEngine;
using System.Collections.Generic;
using VALBEZA;

/// <summary>
/// Config records and constants for gems on the board.
/// </summary>
public class DefGem
{
    public DefGem()
    {
    }

    /// <summary>
    /// One function list and one parameter for each clear size: one, three, four and five gems.
    /// </summary>
    public struct GemCastingData
    {
        /// <summary>
        /// delType takes a DEL_TYPE_* value and downType takes a DOWN_TYPE_* value.
        /// </summary>
        public int ID; 
        public string name; 
        public int type; 
        public int resID; 
        public int state; 
        public int delType; 
        public int delValue; 
        public int downType; 
        public int reset; 
        /// <summary>
        /// Used with delType DEL_TYPE_ROUND.
        /// </summary>
        public  List<int> roundDelTypeList; 
        public List<GemCastingFunData> oneFunList; 
        public List<GemCastingFunData> threeFunList; 
        public List<GemCastingFunData> fourFunList; 
        public List<GemCastingFunData> fiveFunList; 
        public int onePar; 
        public int threePar; 
        public int fourPar; 
        public int fivePar; 
        /// <summary>
        /// Marks whether the effect spreads to neighbouring gems.
        /// </summary>
        public bool isSpread; 
    }

    public struct GemCastingFunData
    {
        public string fun;
        public List<int> parList;
    }

    public struct GemDelData
    {
        public int type;
        public List<int> gemTypeList;
    }

    /// <summary>
    /// dropList and dropPercentList are parallel to gemList. dropSum holds their total, so a roll
    /// can be scaled against it.
    /// </summary>
    public struct GemGroupData
    {
        public int ID;
        public int destroy;
        public List<int> gemList;
        public List<float> dropList;
        public List<float> dropPercentList;
        public float dropSum;
        public float param1;
        public float param2;
        public float param3;
    }

    /// <summary>
    /// Describes where a gem starts on the board and in which binding state.
    /// </summary>
    public struct GemStartData
    {
        //生成什么样的  一般  保底的
        public int type;
        //宝石的绑定状态
        public int state;
        //宝石的ID
        public int id;
        //宝石的列
        public int col;
        //宝石的行
        public int row;
    }

    /// <summary>
    /// 简单的宝石信息
    /// </summary>
    public struct SimpleGemData
    {
        /// <summary>
        /// col and row index the board from 0 to COL-1 and 0 to ROW-1. pos is the matching world
        /// position.
        /// </summary>
        public int ID;
        public int col;
        public int row;
        public int type;
        public int state;
        public int downType;
        public Vector3 pos;
        public int value;
        public int delType;
        public int delValue;
        public List<int> roundDelTypeList;
    }

    /// <summary>
    /// The values are not in name order: big gold is 6, gold is 7, all is 8 and exp is 9. Keep
    /// stored data using these exact numbers.
    /// </summary>
    public const int TYPE_RED = 0;
    public const int TYPE_BLUE = 1;
    public const int TYPE_YELLOW = 2;
    public const int TYPE_GREEN = 3;
    public const int TYPE_KNIFE = 4;
    public const int TYPE_FIRE_KNIFE = 5;
    //金币
    public const int TYPE_GOLD = 7;
    public const int TYPE_BIG_GOLD = 6;
    public const int TYPE_EXP = 9;
    public const int TYPE_ALL = 8;

    /// <summary>
    /// These are binding states. ICE_WINDING is its own value, not ICE and WINDING combined.
    /// </summary>
    public const int STATE_NORMAL = 0;
    public const int STATE_ICE = 1;
    public const int STATE_STONE = 2;
    public const int STATE_WINDING = 3;
    public const int STATE_OBSTACLE = 4;
    public const int STATE_ICE_WINDING = 5;

    /// <summary>
    /// These match the 0 to 4 destroy-type list described in DefGemV2.
    /// </summary>
    public const int DEL_TYPE_NORMAL = 0;
    public const int DEL_TYPE_NOT = 1;
    public const int DEL_TYPE_ROUND = 2;
    public const int DEL_TYPE_NEAR = 3;
    public const int DEL_TYPE_SKILL_AND_BOMB = 4;

    /// <summary>
    /// NOT marks a gem that does not fall.
    /// </summary>
    public const int DOWN_TYPE_NORMAL = 0;
    public const int DOWN_TYPE_NOT = 1;

    /// <summary>
    /// Names the PvP board code uses for the constants above. DelType: NONE has no binding, FOREVER
    /// is never worn down, ROUND wears down each round, ROUND_TYPE when a neighbour of a listed type
    /// is cleared, DEL when the gem itself is hit. RESET is the wildcard, which casts nothing; the
    /// spreading stone (KEY_SPELT) is cleared from near (OUT_PAR).
    /// </summary>
    public enum Type { RESET = TYPE_ALL }
    public enum GEM_TYPE { SWORD = TYPE_KNIFE, S_SOAD = TYPE_FIRE_KNIFE }
    public enum State { NORMAL = STATE_NORMAL }
    public enum GEM_STATE { NORMAL = STATE_NORMAL, KEY_SPELT = STATE_STONE }
    public enum DelType { NONE = DEL_TYPE_NORMAL, FOREVER = DEL_TYPE_NOT, ROUND = DEL_TYPE_ROUND, ROUND_TYPE = DEL_TYPE_NEAR, DEL = DEL_TYPE_SKILL_AND_BOMB }
    public enum DEL { OUT_PAR = DEL_TYPE_NEAR }
    public enum DownType { NONE = DOWN_TYPE_NORMAL }
}
