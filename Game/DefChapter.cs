/*
 * Defines chapter and battle config shapes: a chapter with its scene, and a battle with its rules,
 * rewards, links and win or lose conditions. Smaller structs describe board positions, spawn
 * points, movement paths and play patterns. Path directions reuse DefFight's direction flags.
 */
using System.Collections.Generic;
using ProtocolClient;
using VALBEZA;
using UnityEngine;

public class DefChapter
{
	public const int BATTLE_TYPE_NORMAL = 1;
	public const int BATTLE_TYPE_DEMO = 2;

    public DefChapter()
    {
    }

    public struct ChapterData
    {
        public int chapterID;
        public string name;
        public int sceneID;
        public int level;
        public int resID;
    }

    /// <summary>
    /// Holds every per-battle field in one struct, including six win and lose BattleCondition pairs
    /// and string blobs for demo, config and plot data.
    /// </summary>
    public struct BattleData
    {
        public int chapterID;
        public int ID;
        public bool isOpen;
        public bool isFinish;
        public string name;
        public int type;
        public int star;
        public string playModelDes;
        public string playTips;
        public string winDes;
        public string storyDes;
        public string tipDes;
        public int fightCount;
        public int remainFightCount;
        public int power;
        public int losePower;
        public string iconID;
        public string standRes;
        public int model;
        public int level;
        public sbyte career;
        public int pre;
        public int next;
        public int bossID;
        public int unlockDia;
        public int interDia;
        public int overDia;
        public int prizeID;
        public int silver;
        public int exp;
        public int triggerID;
        public int x;
        public int y;
        public int gemStart;
        public string path;
        public int isHide;
		/// <summary>
		/// Each condition pairs a value with a type, and a battle carries a win and a lose
		/// condition for rounds, time and each of the four colors.
		/// </summary>
		public BattleCondition winRound;
		public BattleCondition loseRound;
		public BattleCondition winTime;
		public BattleCondition loseTime;
		public BattleCondition winRed;
		public BattleCondition loseRed;
		public BattleCondition winYellow;
		public BattleCondition loseYellow;
		public BattleCondition winBlue;
		public BattleCondition loseBlue;
		public BattleCondition winGreen;
		public BattleCondition loseGreen;
        public string bg1;
        public string bg2;
        public string music;
        public List<int> playModelTypeList;
        public List<int> playModelIDList;
        public int star1;
        public int star2;
        public int star3;
        public string addInfo;
        public int maxStarReward;
        public int showTurn;
        public int index;
        public string demoData;
        public string demoDes; //Demo描述
        public string configData; //配置
        public string plotData; //剧情对话
        public string roundPlotData; //回合剧情(单回合下发,只要C#端保存)
        public string gemPlot; //战斗消除剧情(单次下发,只要C#端保存)
    }

	public struct BattleCondition
	{
		public int value;
		public int type;
	}
    
    /// <summary>
    /// Positions here are float, unlike the int grid coordinates of birth and path data.
    /// </summary>
    public struct BattlePosData
    {
        public float x;
        public float y;
    }

    /// <summary>
    /// A spawn point on the grid with a facing, an on/off flag and a priority.
    /// </summary>
    public struct BattleBirthData
    {
        public int x;
        public int y;
        public int direction;
        public bool isEnabled;
        public int priority;
    }

    /// <summary>
    /// Bits of BattlePathData.direction; the same flags as DefFight's DIR_* constants.
    /// </summary>
    public enum BattlePathDirection
    {
        /// <summary>
        /// Each member takes its value from the DefFight constant, so changing those constants
        /// changes these members too; a stored direction can be cast to this type to test its bits.
        /// </summary>
        UP = DefFight.DIR_UP, UP_RIGHT = DefFight.DIR_UP_RIGHT, RIGHT = DefFight.DIR_RIGHT, DOWN_RIGHT = DefFight.DIR_DOWN_RIGHT,
        DOWN = DefFight.DIR_DOWN, DOWN_LEFT = DefFight.DIR_DOWN_LEFT, LEFT = DefFight.DIR_LEFT, UP_LEFT = DefFight.DIR_UP_LEFT
    }

    public struct BattlePathData
    {
        public int x;
        public int y;
        public int targetX;
        public int targetY;
        public int direction;
        public List<int> priorityList;
        public string picName;
    }

    /// <summary>
    /// A play pattern: a group of Vector2 positions tied to a skill id, a count and an index.
    /// </summary>
    public struct BattlePlayData
    {
        public List<Vector2> groupPos;
        public int skillID;
        public int times;
        public int index;
    }
}
