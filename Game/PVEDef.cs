/*
 * Shared constants, enums and value-type records for the PVE gem battle: the 8 by 8 board size,
 * direction bit flags, turn states, and the structs that board scanning, deletion, effect and
 * player code pass between them. Every record here is a struct, so reading one out of a list gives
 * a copy, and changing a field of that copy leaves the list entry untouched.
 */
using System.Collections.Generic;
using UnityEngine;

public class PVEDef
{
    //魔法球数量
    public const int MAGIC_MAX = 32;

    public const int DATA_CHANGE_TYPE_SKILL = 1;
    public const int DATA_CHANGE_TYPE_GEM = 2;
    public const int DATA_CHANGE_TYPE_SKILL_USE = 3;
    public const int DATA_CHANGE_TYPE_BUFF = 4;

    /// <summary>
    /// Each direction is one bit, going clockwise from up at bit 0 to up-left at bit 7, so any set
    /// of directions fits in one byte-sized mask; for example, DIR_UP | DIR_RIGHT equals 5.
    /// </summary>
    public const int DIR_UP = 1;
    public const int DIR_DOWN = 1 << 4;
    public const int DIR_RIGHT = 1 << 2;
    public const int DIR_LEFT = 1 << 6;
    public const int DIR_UP_LEFT = 1 << 7;
    public const int DIR_UP_RIGHT = 1 << 1;
    public const int DIR_DOWN_LEFT = 1 << 5;
    public const int DIR_DOWN_RIGHT = 1 << 3;

    /// <summary>
    /// PVEDelete loops column indices 0 to COL-1 and row indices 0 to ROW-1, so a gem whose col or
    /// row falls outside these ranges is never scanned.
    /// </summary>
    public const int COL = 8;
    public const int ROW = 8;

    /// <summary>
    /// PVEDelete.IsAgainAction compares its longest saved run against this value, so deleting a run
    /// of 4 or 5 gems grants another action.
    /// </summary>
    public const int AGAIN = 4;

    public enum Controller
    {
		PLAYER,
        NPC,
        NULL,
        ALL,
    }

    public enum State
    {
        NULL,
        WAIT_STATE,
        WAIT_FUNCTION,
        CREATE,
        MOVE,
        CHEKC_DELETE,
        CHEKC_DELETE_SKILL,
        DELETE_GEM,
        DELETE_FIND_PATH,
        DELETE_CREATE,
        SWAP,
        SWAP_BACK,
        RESET,
        AI,
        SKILL,
        REVIVE,
        START_INFO,
        START_PLOT,
        START_ROUND_PLOT,
        /// <summary>
        /// RUNNING and NULL share the value 0, so a switch over State cannot list both as cases,
        /// and a test for one also matches the other.
        /// </summary>
        RUNNING = NULL, // the idle state in which the player acts (PVEController: NULL accepts a swap)
    }

    public enum AgainReason
    {
        NULL,
        FOUR_DELETE,
        FIVE_DELETE,
        BUFF,
        SKILL,
    }

    public struct PlayerData
    {
        public Controller controller;
        public int userID;
        public string name;
        public int morale;
        public int level;
        public int hp;
        public int totalHp;
        public int attack;
        public float doubleHit;
        public int oAttack;
        public int redEnergy;
        public int blueEnergy;
        public int yellowEnergy;
        public int greenEnergy;
        public int purpleEnergy;
        public List<PlayerSkillData> skillDataList;
        public List<PlayerEquipData> equipDataList;
        public int activeCount;
        public int delThreeCount;
        public int delFourCount;
        public int delFiveCount;
        public string headIcon;
    }

    public struct PlayerSkillData
    {
        public int ID;
        public int level;
        public int useCount;
        public int index;
        public int cd;
    }

    public struct PlayerEquipData
    {
        public int ID;
        public int level;
    }

    public struct ChangePlayerData
    {
        public bool isChange;
        public AgainReason reason;
    }

    public struct SkillCastingInfo
    {
        public int ID;
        public Controller player;
        public int count;
    }

    public struct DataChange
    {
        public Controller target;
        public int type;
        public int value;
        public int ID;
        public int gemType;
    }

    public struct DeleteGemData
    {
        public int ID;
        public int type;
        public int col;
        public int row;
        /// <summary>
        /// Length of the run this gem was deleted in: 3, 4 or 5 from line matching, or 1 from
        /// single deletions.
        /// </summary>
        public int deleteCount;
        /// <summary>
        /// Starts at 100 and is raised by bonuses from type-8 gems in the same run; every gem of a
        /// run gets the same value.
        /// </summary>
        public int percent;
    }

    public struct GemSimpleData
    {
        public int ID;
        public int type;
        public int col;
        public int row;
        public int state;
        public bool isEnabled;
        public bool isDel;
        /// <summary>
        /// PVEDelete only lets gems with delType 0 take part in a run; any other value breaks the
        /// run at that gem.
        /// </summary>
        public int delType;
    }

    public struct MovePath
    {
        public int col;
        public int row;
        public Vector3 pos;
        public bool isTransfer;
    }

    public struct RoundPlot
    {
        public int round;
        public Controller controller;
        public List<string> plotList;
    }
}
