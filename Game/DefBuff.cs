/*
 * Holds buff constants and the config shapes for buffs and their triggered effects. BuffData
 * describes a buff, BuffCasting a trigger with conditions and results, and BuffCastingData one
 * function name with integer parameters.
 */
using System.Collections.Generic;
using ProtocolClient;
using VALBEZA;

public class DefBuff
{
	/// <summary>
	/// The groups below reuse the same small integers, so 1 means ROUND_NOT_FIXED, TYPE_BUFF or
	/// TYPE_OVER_ROUND depending on which field holds it.
	/// </summary>
	public const int ROUND_NOT_FIXED = 1;
	public const int ROUND_FIXED = 2;
	
	public const int TYPE_BUFF = 1;
	public const int TYPE_DEBUFF = 2;
	
	/// <summary>
	/// Stacking-mode codes, the values the over field of BuffData takes.
	/// </summary>
	public const int TYPE_OVER_ROUND = 1;
	public const int TYPE_OVER_MAX = 2;
	public const int TYPE_OVER_DIRECT = 3;
	
	/// <summary>
	/// DISPEL is 1 and NOT_DISPEL 0, matching the flag stored in isCanDispel.
	/// </summary>
	public const int DISPEL = 1;
	public const int NOT_DISPEL = 0;
	
	/// <summary>
	/// Trigger-time codes, numbered 1 to 21 with no gaps, for BuffCasting.time.
	/// </summary>
	public const int TYPE_TIME_MY_START = 1; //我方开始时触发
	public const int TYPE_TIME_MY_AFTER_SKILL_CASTING = 2; //挂上去之后我放技能之后
	public const int TYPE_TIME_ENEMY_AFTER_SKILL_CASTING = 3; //挂上去之后敌方放技能之后
	public const int TYPE_TIME_MY_DAMAGE = 4; //挂上去之后我方造成伤害之后
	public const int TYPE_TIME_ENEMY_DAMAGE = 5; //挂上去之后敌方造成伤害之前
	public const int TYPE_TIEM_MY_BEFORE_BEDAMAGE = 6; //挂上去之后我方受击之前
	public const int TYPE_TIEM_ENEMY_BEFORE_BEDAMAGE = 7; //挂上去之后敌方受击之前
	public const int TYPE_TIME_MY_RECOVERY = 8; //挂上去之后我方回复血量之后
	public const int TYPE_TIME_ENEMY_RECOVERY = 9; //挂上去之后敌方回复血量之后
	public const int TYPE_TIME_MY_ROUND = 10; //挂上去之后我方回合结束之后
	public const int TYPE_TIME_ENEMY_ROUND = 11; //挂上去之后敌方回合结束之后
	public const int TYPE_TIME_ADD_BUFF = 12;
	public const int TYPE_TIME_MY_ADD_MAGIC = 13;
	public const int TYPE_TIME_MY_MINUS_MAGIC = 14;
	public const int TYPE_TIME_ENEMY_ADD_MAGIC = 15;
	public const int TYPE_TIME_ENEMY_MINUS_MAGIC = 16;
	public const int TYPE_TIME_MY_DEL_GEM = 17;
	public const int TYPE_TIME_ENEMY_DEL_GEM = 18;
	public const int TYPE_TIME_MY_END = 19; //这个buff结束之前
	public const int TYPE_TIME_MY_USE_SKILL = 20;
	public const int TYPE_TIME_ENEMY_USE_SKILL = 21;

	/// <summary>
	/// STATE_NULL at 0 means no state, beside the three named states.
	/// </summary>
	public const int STATE_NULL = 0;
	public const int STATE_DIZZY = 1; //眩晕
	public const int STATE_SILENCE = 2; //沉默
	public const int STATE_NOT_MAGIC = 3; //不会获得计数

	public DefBuff()
	{
	}

	public struct BuffData
	{
		public int ID;
		public string name;
		public string des;
		public string miniDes;
		public int type; //buff类型
		public int isCanDispel;  //是否可以被驱散
		public int icoType;
		public int icoID;
		public int max;
		public int over; //叠加方式
		public int roundDelay; //有回合数时，持续多久
		public int castingDelay; //有特殊检测时，持续那些时间
		public List<BuffCastingData> round; //存放回合触发效果
		public List<int> castingIDList; //存放特殊操作效果ID
	}
	

	/// <summary>
	/// Conditions and effects share the BuffCastingData shape, a function name plus integer
	/// parameters.
	/// </summary>
	public struct BuffCasting
	{
		public int ID;
		public int time; //触发时间
		public int rate; //触发概率
		public List<BuffCastingData> conditionList; //存放触发条件
		public List<BuffCastingData> castingList; //存放触发效果
		public string typeShow;
		public string desID;
	}

	public struct BuffCastingData
	{
		public string function;
		public List<int> parList;
	}
}
