using UnityEngine;
using System.Collections.Generic;
using static DefBuff;

/// <summary>
/// One active buff on one side; it owns its casting, round, condition and trigger helpers and the
/// per-buff counters in data.
/// </summary>
public class PVEBuffItem
{
	private int state;									// buff的状态
	private BuffData		buffData;					// buff的数据
	private int 			totalRound;					// buff的总回合
	private int 			currentRound;				// buff的当前回合
	private int 			roundDelay; 				// 回合流失延迟，当roundDelay=0的时候 回合流失的逻辑可以用 	
	private int 			castingDelay;				// casting延迟  >0 时表示延时
	
	private bool			isDel;						// 是否需要删除
	private bool			isAddTrigger;				// 标识trigger为12时只有第一次生效
	private PVEBuffCasting	casting;					// 效果逻辑执行类
	private PVEBuffRound	round;						// 回合逻辑计算类
	private PVEBuffCondition condition;					// 条件逻辑计算类
	private PVEBuffTrigger	tirgger;					// 触发器逻辑计算类
	
	public	PVEBuffData 	data;						// buff的数据
	private PVEDef.Controller player = PVEDef.Controller.NULL; // buff作用的玩家
	
	public int attack;		// 攻击加成
	public int doubleHit;	// 暴击率加成
	
	private	List<DefBuff.BuffCasting> castingList = new List<DefBuff.BuffCasting>();
	
	public PVEBuffItem(int _buffID, PVEDef.Controller _player)
	{
		currentRound = 0;
		totalRound   = 0;
		
		player = _player;
		
		buffData = Main.config.buff.GetBuffData(_buffID);
		// An ID of 0 is treated as an unknown buff: the helpers and data stay null, so Destroy and
		// Tirgger would throw on such an item.
		if(buffData.ID != 0)
		{
			roundDelay 	 = buffData.roundDelay;
			castingDelay = buffData.castingDelay;
			casting	  = new PVEBuffCasting(_player, this, buffData.ID);
			round	  = new PVEBuffRound(_player);
			condition = new PVEBuffCondition(_player, this);
			tirgger	  = new PVEBuffTrigger(_player);

			data	 = new PVEBuffData();
			
			for(int i = 0; i < buffData.castingIDList.Count; i++)
			{
				castingList.Add(Main.config.buff.GetBuffCastingData(buffData.castingIDList[i]));
			}
			
			round.Casting(buffData.round);
			totalRound = round.GetRound();
		}
	}
	
	public void Destroy()
	{
		casting.Destroy();
		casting = null;
		round.Destroy();
		round = null;
		condition.Destroy();
		condition = null;
		tirgger.Destroy();
		tirgger = null;

		data.Destroy();
		data = null;
		
		// attack and doubleHit are added back to the side's player data when the buff is
		// destroyed.
		PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(player);
		playerData.attack += attack;
		playerData.doubleHit += doubleHit;
		Main.scene.fightPVE.data.SetPlayerData(playerData);
	}

	/// <summary>
	/// 触发  调用触发器 trigger  
	/// </summary>
	/// <param name="_time"></param> 时间参数
	
	public void Tirgger(int _time)
	{
		// roundDelay <= 0 时 于每回合结束时会 执行Skip
		// 执行effect效果
		if(roundDelay <= 0)						
		{
			for(int i = 0; i < castingList.Count; i++)							// 遍历casting单个跟踪器实例
			{
				// 若Trigger检索到特定的Effect效果类型
				if(tirgger.Tirgger(_time, castingList[i]))					
				{
					// 传入castingData到条件判断类中，对该casting的条件子项进行判断
					condition.Casting(castingList[i]);
					
					if(condition.IsCondition())
					{
						// 若castingDelay <= 0时，代表已经完成技能延时，可以正常的执行casting的effectList，发动技能效果
						if(castingDelay <= 0)
						{
							// Time 12 fires only on the first passing check for the whole buff,
							// not once per casting, because isAddTrigger is shared by every entry
							// in castingList.
							if(_time == 12 && !isAddTrigger)			// trigger为12时只有第一次生效
							{
								isAddTrigger = true;
								casting.Casting(round.GetRoundNum(), castingList[i], _time);
							}
							else if(_time == 12 && isAddTrigger)
							{
								continue;
							}
							else
							{
								casting.Casting(round.GetRoundNum(), castingList[i], _time);
							}
						}
						// castingDelay > 0 代表casting技能 依然被 delay的数据，即迟缓执行
						else
						{
							// castingDelay is shared by all castings and only counts down on a
							// check that passes; e.g. a delay of 2 means the third passing check
							// casts.
							castingDelay -- ;								// castingData的技能执行延时依然减1
						}
					}
				}
			}
		}
	}

/// buff跳跃
	public void Skip()
	{
		// 无限回合 是totalRound >= 99999 的情况
		if(IsForever())
		{
			return ;
		}
		// buff回合技能增加1
		currentRound ++;									
	}

	/// 是否删除buff，若isDel为flase的时候，buff会自动和玩家头像下面剩余回合数相关联
	public bool IsDel()
	{
		// 永久buff不会被删除
		if(IsForever())						
		{
			return false;
		}
		
		// Once set, isDel stays true even if AddRound later raises totalRound.
		if(isDel == false)
		{
			// 如果回合数为0的时候 br直接返回为true时 就不会自动减
			if(totalRound == 0)								
			{
				isDel = false;
			}

			// 如果buff的回合数达到了最大回合数，则设isDel为true，自动删除buff
			if(currentRound >= totalRound)					
			{
				isDel = true;
			}
		}
		return isDel;
	}

/// buff的起始延迟回合，若roundDelay>0，代表还处于起始延迟中，并在每个回合结束减少1
	public void RoundDelay()
	{
		if(roundDelay > 0)
		{
			roundDelay -- ;
		}
	}
	
	/// <summary>
	/// 设置状态
	/// </summary>
	/// <param name="_state"></param>
	public void SetState(int _state)
	{
		state = _state;
	}
	
	/// <summary>
	/// 获取状态 区分是新增还是旧的buff
	/// </summary>
	public int GetState()
	{
		return state;
	}
	
	/// <summary>
	/// 获取回合
	/// </summary>
	/// <returns>The round.</returns>
	public int GetRound()
	{
		return totalRound;
	}
	
	/// <summary>
	/// 增加回合数
	/// </summary>
	/// <param name="_round">增加的回合</param>
	public void AddRound(int _round)
	{
		totalRound += _round;
	}
	
	/// <summary>
	/// 剩余回合
	/// </summary>
	/// <returns>The left round.</returns>
	public int GetLeftRound()
	{
		// Can go negative if Skip is called after the limit is reached.
		return totalRound - currentRound;			// 使用创建buff的时候回合数 - 流逝掉的回合数
	}
	
	/// <summary>
	/// 获取类型
	/// </summary>
	/// <returns>The type.</returns>
	public int GetType()
	{
		return buffData.type;
	}
	
	/// <summary>
	/// 获取ID
	/// </summary>
	/// <returns>The ID.</returns>
	public int GetID()
	{
		return buffData.ID;
	}
	
	/// <summary>
	/// 是否持续 buff永久
	/// </summary>
	/// <returns></returns>
	public bool IsForever()
	{
		// 回合数 >= 99999 代表无限回合，isCanDispel = 0 时也视为永久
		if(totalRound >= 99999 || buffData.isCanDispel == 0)
		{
			return true;
		}
		
		return false;
	}
}
