using UnityEngine;
using System.Collections.Generic;
using VALBEZA;

/// <summary>
/// Holds match-board rules and per-fighter data for a fight; it derives from MonoBehaviour, but
/// every member shown is a type or a constant.
/// </summary>
public class DefFight : MonoBehaviour
{
    /// <summary>
    /// Pairs a gem type with how many gems of that type were cleared.
    /// </summary>
    public struct DeleteCountData
    {
        public int deleteGemType;
        public int count;
    }

    /// <summary>
    /// 宝石消除信息
    /// </summary>
	public struct GemDeleteData
    {
        public int count;
        public int par;
        public DefGem.SimpleGemData gemData;
    }

    /// <summary>
    /// 消除大于3个时 使用
    /// </summary>
	public struct GemGroupDeleteData
    {
        public int count;
        public List<int> gemTypeList;
    }

    
    /// <summary>
    /// NULL and ALL let one parameter mean "no side" or "both sides" without a second flag.
    /// </summary>
    public enum Controller //控制者
    {
        PLAYER = 0,
        NPC = 1,
        NULL = 2,
        ALL = 3
    }

    /// <summary>
    /// A struct, so assigning it copies every list reference. Two copies then share the same skill,
    /// buff and equipment lists, and changes made through one copy show in the other.
    /// </summary>
    public struct FightPlayerData
    {

        /// <summary>
        /// 战斗的控制者
        /// </summary>
        public Controller player;
        /// <summary>
        /// 玩家的USERID
        /// </summary>
        public int userID;
        /// <summary>
        /// 玩家或怪物的名字
        /// </summary>
        public string playerName;
        /// <summary>
        /// 速度
        /// </summary>
        public int speed;
        /// <summary>
        /// 等级
        /// </summary>
        public int level;
        /// <summary>
        /// 职业
        /// </summary>
        public sbyte career;
        /// <summary>
        /// 当前生命值
        /// </summary>
        public int hp;
        /// <summary>
        /// 总共生命值
        /// /// </summary>
        public int totalHp;
        /// <summary>
        /// 经验
        /// </summary>
        public long exp;
        /// <summary>
        /// 总共经验
        /// </summary>
        public long totalExp;
        /// <summary>
        /// Holds 64-bit values, as exp and totalExp do.
        /// </summary>
        public long gold;

        /// <summary>
        /// 各个能量
        /// </summary>
        public int redEnergy;
        /// <summary>
        /// There is one energy counter per colour. ENERGY_MAX, at 32, is the declared total.
        /// </summary>
        public int blueEnergy;
        public int yellowEnergy;
        public int greenEnergy;
        public int purpleEnergy;

        /// <summary>
        /// 攻击力
        /// </summary>
        public int attack;
        /// <summary>
        /// Held next to attack as a second attack value, so a changed attack can be compared with
        /// it.
        /// </summary>
        public int oAttack;
        /// <summary>
        /// 当前的防御力
        /// </summary>
        public int attackDef;
        /// <summary>
        /// 技能
        /// </summary>
        public List<int> skillIDList;
        /// <summary>
        /// 技能等级
        /// </summary>
        public List<int> skillLevelList;
        /// <summary>
        /// 技能数据
        /// </summary>
        public List<DefSkill.SkillData> skillDataList;
        /// <summary>
        /// BUFF列表
        /// </summary>
        public List<FightBuffBase> buffList;
        /// <summary>
        /// 装备ID列表
        /// </summary>
        public List<int> equipIDList;


        /// <summary>
        /// 玩家的伤害等级
        /// </summary>
        public int damage;
        /// <summary>
        /// 玩家的承伤等级
        /// </summary>
        public int beDamage;
        /// <summary>
        /// 玩家的治疗等级
        /// </summary>
        public int recovery;
        /// <summary>
        /// 玩家连击几率加成
        /// </summary>
        public float doubleHit;

        //统计数据
        public int delRed;
        /// <summary>
        /// Per-type tallies of cleared gems, kept for the end-of-fight statistics.
        /// </summary>
        public int delBlue;
        public int delYellow;
        public int delGreen;
        public int delPurple;
        public int delKnife;
        public int delBigKnife;
        public int delRecovery;
        public int delBigRecovery;
        public int delAll;

        /// <summary>
        /// Stores SkillUse entries, not the UseSkillCount struct declared in this class.
        /// </summary>
        public List<SkillUse> useSkillCountList;
       

        public int activeCount;

        /// <summary>
        /// Counts of clears of three, four and five gems.
        /// </summary>
        public int delThreeCount;
        public int delFourCount;
        public int delFiveCount;

        public string headIcon;

    }

    /// <summary>
    /// NULL is 0, so a default-initialised field reads as NULL. The other states follow in
    /// declaration order, so inserting a member renumbers every state after it.
    /// </summary>
    public enum FightState
    {
        NULL = 0,
        /// <summary>
        /// 播放动画
        /// </summary>
        STORY,
        /// <summary>
        /// 创建界面
        /// </summary>
        CREATE,
        /// <summary>
        /// 可以检测消除
        /// </summary>
        MOVE,
        /// <summary>
        /// 检查消除 在检查前会取消触摸
        /// </summary>
        CHECK_DELETE,
        /// <summary>
        /// 消除创建宝石
        /// </summary>
        DELETE_AND_CREATE,
        /// <summary>
        /// 回合结束
        /// </summary>
        ROUND_OVER,
        /// <summary>
        /// 交换
        /// </summary>
        SWAP,
        /// <summary>
        /// 交换回撤
        /// </summary>
        SWAP_BACK,
        /// <summary>
        /// NPC 交换
        /// </summary>
        NPC_SWAP,
        /// <summary>
        /// 检查AI
        /// </summary>
        CHECK_AI,
        /// <summary>
        /// 等待方法执行
        /// </summary>
        WAIT_FUNCTION

    }

    /// <summary>
    /// The board is 8 by 8, so it holds 64 cells. Column and row indices run from 0 to 7.
    /// </summary>
    public const int COL = 8;
    public const int ROW = 8;
    /// <summary>
    /// 一个回合执行几次
    /// </summary>
    public const int ROUND = 2;
    /// <summary>
    /// 消除多少个宝石算回合
    /// </summary>
    public const int DELETE_COUNT = 3;
    /// <summary>
    /// 不去计算消除次数的个数
    /// </summary>
    public const int AGAIN_COUNT = 4;
    /// <summary>
    /// 宝石所在面板的高度
    /// </summary>
    public const float Z_ITEM = 1.0f;
    /// <summary>
    /// 特效的高度
    /// </summary>
    public const float Z_EFFECT = 0.0f;
    /// <summary>
    /// 攻击普通的
    /// </summary>
    public const int ATTACK_KNIFE = 1;
    /// <summary>
    /// 火焰刀
    /// </summary>
    public const int ATTACK_FIRE_KNIFE = 5;
    /// <summary>
    /// 总共能量
    /// </summary>
    public const int ENERGY_MAX = 32;

    /// <summary>
    /// Energy colours, numbered as the gem types that give them (0 red, 1 blue, 2 yellow, 3 green,
    /// 9 purple from the exp gem); EnergyType names the same slots.
    /// </summary>
    public enum COLOR { RED = DefGem.TYPE_RED, BLUE = DefGem.TYPE_BLUE, YELLOW = DefGem.TYPE_YELLOW, GREEN = DefGem.TYPE_GREEN, PURPLE = DefGem.TYPE_EXP }
    public enum EnergyType { RED = (int)COLOR.RED, BLUE = (int)COLOR.BLUE, YELLOW = (int)COLOR.YELLOW, GREEN = (int)COLOR.GREEN, PURPLE = (int)COLOR.PURPLE }


    /// <summary>
    /// Declared here, but FightPlayerData counts skill uses with the SkillUse type instead.
    /// </summary>
    public struct UseSkillCount
    {
        public int skillID;
        public int count;
    }

    /// <summary>
    /// Each direction is a distinct power of two, so several directions fit in one int as bit
    /// flags. Going clockwise from up, the flags are UP 1, UP_RIGHT 2, RIGHT 4, DOWN_RIGHT 8, DOWN
    /// 16, DOWN_LEFT 32, LEFT 64 and UP_LEFT 128. For example, UP | RIGHT = 5.
    /// </summary>
    public const int DIR_UP = 1;
    public const int DIR_DOWN = 16;
    public const int DIR_RIGHT = 4;
    public const int DIR_LEFT = 64;
    public const int DIR_UP_LEFT = 128;
    public const int DIR_UP_RIGHT = 2;
    public const int DIR_DOWN_LEFT = 32;
    public const int DIR_DOWN_RIGHT = 8;
    /// <summary>
    /// 判断是否有消除 做方法返回2个值得时候的返回值
    /// </summary>
	public struct HaveDeleteData
    {
        /// <summary>
        /// Lets one method return both whether a clear exists and which gem type it is.
        /// </summary>
        public bool isHaveDelete;
        public int deleteGemType;
    }
}
