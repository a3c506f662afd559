/*
 * Applies the effects of one buff cast in a gem-matching fight between a player and an NPC.
 * Casting looks up the buff's config, shows a cast tip on the caster's side and starts a fresh
 * effect record. For each entry in the casting list, it then finds a public method of this class
 * by name through reflection and invokes it with that entry's int parameters. The record goes to
 * the skill-buff effect store after the last entry. The effect methods act on the caster (player)
 * or the opponent (otherPlayer) through the shared Main.scene.fightPVE managers. BuffValueBy
 * entries set buffValue, which later SelectNum and Atk entries read, so the order of entries
 * matters.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;
using System;

/// <summary>
/// 技能BUFF施法类
/// 此类负责BUFF施法
/// </summary>

public class PVEBuffCasting
{    
    /// <summary>
    /// The buff item this cast belongs to. The state setters, the attack and doubleHit mirrors and
    /// the skill and gem count clears all go through it.
    /// </summary>
    private PVEBuffItem buffItem;
    /// <summary>
    /// The side that cast the buff. Effects named My or Self act on this side.
    /// </summary>
    private PVEDef.Controller player = PVEDef.Controller.NULL;
    /// <summary>
    /// The opposite side, derived in the constructor. Effects named Enemy act on this side.
    /// </summary>
    private PVEDef.Controller otherPlayer = PVEDef.Controller.NULL;
    
    private int time = 0;
	/// <summary>
	/// Dynamic amount set by BuffValueByMyLoselHpPercent or BuffValueByEnemyDamage and read by the
	/// SelectNum and Atk effects. It starts at 0 and stays on this instance between Casting calls,
	/// so a setter entry must come before its readers in castingList, or the readers use 0 or a
	/// value left from an earlier cast.
	/// </summary>
	private int buffValue = 0;
    private int buffID = 0;
    /// <summary>
    /// Effect record for the current cast. Casting rebuilds it, gem, row and column effects add to
    /// it, and Casting saves it at the end.
    /// </summary>
    private DefEffect.SkillBuffEffectData effectData;

	//构造
    public PVEBuffCasting(PVEDef.Controller _player,PVEBuffItem _buffItem,int _buffID)
    {
		buffItem = _buffItem;
        player = _player;
        buffID = _buffID;
        // NPC and PLAYER map to each other. For any other controller value, otherPlayer keeps its
        // NULL default.
        if (player == PVEDef.Controller.NPC)
        {
            otherPlayer = PVEDef.Controller.PLAYER;
        }
        else if (player == PVEDef.Controller.PLAYER)
        {
            otherPlayer = PVEDef.Controller.NPC;
        }
        
        Init();
    }
	//初始化
    private void Init()
    {
    }
	//结束
    public void Destroy()
    {
    }
	
	//施法逻辑
	//施法步骤:	文字提示，同步至特效管理器，施法内容
    public void Casting(int _roundNum,DefBuff.BuffCasting _castingData,int _item)
    {
		// The buff's config entry, found by the buffID given to the constructor. It supplies the
		// name, description, icon and casting IDs shown to the user.
		DefBuff.BuffData buffData = Main.config.buff.GetBuffData(buffID);
		Debug.Log("Buff casting : "+buffData.name + " : " + buffData.des);
        // The tip goes to the caster's side of the screen, with the icon ID as a string and the
        // config's casting ID list.
        if (player == PVEDef.Controller.PLAYER)
        {
            Main.scene.fightPVE.res.buffCastingTip.AddPlayer(buffData.icoID.ToString(),buffData.castingIDList);
        }
        else if (player == PVEDef.Controller.NPC)
        {
            Main.scene.fightPVE.res.buffCastingTip.AddNpc(buffData.icoID.ToString(),buffData.castingIDList);
        }

        // Stores the _item argument in time.
        time = _item;
        // A new record is made on each cast, so gems, rows and columns from an earlier cast do not
        // carry over into this one.
        effectData = new DefEffect.SkillBuffEffectData();
        // The record's ID is the buff's config ID, and its type is the fixed value 2.
        effectData.ID = buffData.ID;
        effectData.type = 2;
        effectData.colList = new List<int>();
        effectData.rowList = new List<int>();
        effectData.gemList = new List<DefEffect.GemData>();
        // The record names the caster as player and the opposite side as target, mirroring the
        // constructor's mapping.
        if (player == PVEDef.Controller.NPC)
        {
            effectData.player = DefEffect.TARGET.NPC;
            effectData.target = DefEffect.TARGET.PLAYER;
        }
        else if (player == PVEDef.Controller.PLAYER)
        {
            effectData.player = DefEffect.TARGET.PLAYER;
            effectData.target = DefEffect.TARGET.NPC;
        }

        // Entries run in list order. This order matters, because buffValue setters must run before
        // the entries that read buffValue.
        for (int i = 0; i < _castingData.castingList.Count; i++)
        {
            // Looks up a public instance method of this class whose name equals the entry's
            // function string.
            MethodInfo method = GetType().GetMethod(_castingData.castingList[i].function);

            // An entry whose function name matches no public method is skipped without an error,
            // and the remaining entries still run.
            if (null == method)
            {
                continue;
            }

            // Every effect method takes a single List<int>, so a one-element argument array
            // holding the entry's parList matches its signature.
            object[] param = new object[1] { _castingData.castingList[i].parList };
            method.Invoke(this, param);
        }
        // Saved once, after all entries, so the gems, rows and columns added by any entry in this
        // cast are all in one record.
        Main.scene.fightPVE.skillBuffEffect.data.SaveData(effectData);
    }
	
	//功能区域***************************************************************
	
	//通过对方攻击吸收
	public void RecoveryMyByEnemyAttack(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 1)
        {
            // The first parameter is a percentage. For example, 150 gives 1.5, and an opponent
            // attack of 40 then heals the caster by 60. The int cast truncates any fraction.
            float baseValue = _praList[0] / 100.0f;

            PVEDef.PlayerData otherPlayerData = Main.scene.fightPVE.data.GetPlayerData(otherPlayer);
            int value = (int)(otherPlayerData.attack * baseValue);
            Main.scene.fightPVE.dataController.BuffRecovery(player, value, buffID);
        }
    }
    
    //对对方造成对方的额外普攻	*******************
    public void DamageEnemyByEnemyAttack(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 1)
        {
            float baseValue = _praList[0]/100.0f;

            // Uses the opponent's attack, not the caster's. The damage also lands on the opponent.
            PVEDef.PlayerData otherPlayerData = Main.scene.fightPVE.data.GetPlayerData(otherPlayer);
            int value = (int)(otherPlayerData.attack * baseValue);
            Main.scene.fightPVE.dataController.BuffDamage(otherPlayer, value, buffID);
        }
    }

	//通过对方的HP回血
    public void RecoveryEnemy(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 1)
        {
            // A fixed heal of the first parameter, applied to the opponent and not to the caster.
            int value = _praList[0];
			Main.scene.fightPVE.dataController.BuffRecovery(otherPlayer, value, buffID);
        }
    }

	//对我随机1种当前魔力最低的魔力数值增加
    public void AddMagicMyLeast(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 1)
        {
            int magicVal = _praList[0];
            // The list can hold several types tied for the lowest magic. One of them is picked at
            // random, and nothing happens when the list is null or empty.
            List<int> list = Main.scene.fightPVE.data.GetPlayerMagicLeastTypeList(player);
            if (list != null && list.Count > 0)
            {
                // The integer overload of UnityEngine.Random.Range excludes its upper bound, so
                // the index stays within 0 to Count-1.
                int type = list[UnityEngine.Random.Range(0, list.Count)];
				Main.scene.fightPVE.dataController.BuffAddMagic(player, magicVal, type, buffID);
            }
        }
    }

	//对对方造成固定伤害
    public void DamageEnemy(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 1)
        {
            int value = _praList[0];
			Main.scene.fightPVE.dataController.BuffDamage(otherPlayer, value, buffID);
        }
    }

	//对对方造成攻击力*百分比的伤害
    public void DamageEnemyPercent(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 1)
        {
            // For example, 50 with a caster attack of 80 deals 40 damage to the opponent.
            float percent = _praList[0] / 100.0f;
            PVEDef.PlayerData player1Data = Main.scene.fightPVE.data.GetPlayerData(player);
            Main.scene.fightPVE.dataController.BuffDamage(otherPlayer, (int)(player1Data.attack*percent), buffID);
        }
    }

    //对对方造成伤害(动态伤害)
    public void DamageEnemySelectNum(List<int> _praList)
    {
        // The amount is buffValue, not the parameter list, so a BuffValueBy entry earlier in the
        // same cast sets it.
        Main.scene.fightPVE.dataController.BuffDamage(otherPlayer, buffValue, buffID);
    }

    //对对方造成攻击力*百分比的伤害(动态伤害)
    public void DamageEnemyAtk(List<int> _praList)
    {
        // buffValue is read as a percentage of the caster's attack. For example, buffValue 25 with
        // attack 60 deals 15.
        float percent = buffValue / 100.0f;
        PVEDef.PlayerData player1Data = Main.scene.fightPVE.data.GetPlayerData(player);
		Main.scene.fightPVE.dataController.BuffDamage(otherPlayer, (int)(player1Data.attack * percent), buffID);
    }

	//对自己造成固定伤害
    public void DamageMy(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 1)
        {
            int value = _praList[0];
			// A fixed amount of damage, applied to the caster.
			Main.scene.fightPVE.dataController.BuffDamage(player, value, buffID);
        }
    }

	//对自己造成攻击力*百分比的伤害
    public void DamageMyPercent(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 1)
        {
            float percent = _praList[0] / 100.0f;
            // The percentage applies to the caster's own attack, and the caster takes the damage.
            PVEDef.PlayerData player1Data = Main.scene.fightPVE.data.GetPlayerData(player);
			Main.scene.fightPVE.dataController.BuffDamage(player, (int)(player1Data.attack*percent), buffID);
        }
    }

    //对自己造成伤害(动态伤害)
    public void DamageMySelectNum(List<int> _praList)
    {
        // The caster takes damage equal to buffValue. The list is ignored.
        Main.scene.fightPVE.dataController.BuffDamage(player, buffValue, buffID);
    }

    //对自己造成攻击力*百分比的伤害(动态伤害)
    public void DamageMyAtk(List<int> _praList)
    {
        float percent = buffValue / 100.0f;
        PVEDef.PlayerData player1Data = Main.scene.fightPVE.data.GetPlayerData(player);
		Main.scene.fightPVE.dataController.BuffDamage(player, (int)(player1Data.attack * percent), buffID);
    }

	//下一次被攻击 偏移 固定伤害直接+到己方护盾
    public void OffsetDamage(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 1)
        {
            int value = _praList[0];
			// The fixed first parameter is added to the caster's shield through AddDefenseDamage.
			Main.scene.fightPVE.dataController.AddDefenseDamage(player, value);
        }
    }

	//下一次被攻击 偏移 攻击力*百分比的伤害值直接+到己方护盾
    public void OffsetDamagePercent(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 1)
        {
            PVEDef.PlayerData player1Data = Main.scene.fightPVE.data.GetPlayerData(player);
            // For example, 30 with a caster attack of 50 adds 15 to the shield.
            int value = (int)((_praList[0] / 100.0f) * player1Data.attack);
			Main.scene.fightPVE.dataController.AddDefenseDamage(player, value);
        }
    }

    //下一次被攻击 偏移 伤害值直接+到己方护盾(动态伤害值)
    public void OffsetDamageSelectNum(List<int> _praList)
    {
		// Adds buffValue to the caster's shield unchanged.
		Main.scene.fightPVE.dataController.AddDefenseDamage(player, buffValue);
    }

    //下一次被攻击 偏移 攻击力*百分比的伤害值直接+到己方护盾(动态伤害值)
    public void OffsetDamageAtk(List<int> _praList)
    {
        PVEDef.PlayerData player1Data = Main.scene.fightPVE.data.GetPlayerData(player);
        // Same formula as OffsetDamagePercent, with buffValue in place of the parameter.
        int value = (int)((buffValue / 100.0f) * player1Data.attack);
		Main.scene.fightPVE.dataController.AddDefenseDamage(player, value);
    }

	//通过自己被攻击的HP回血
    public void RecoveryMy(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 1)
        {
            int value = _praList[0];
			// A fixed heal for the caster, equal to the first parameter.
			Main.scene.fightPVE.dataController.BuffRecovery(player, value, buffID);
        }
    }

	//通过自己攻击力*系数 回复 固定血量
    public void RecoveryMyPercent(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 1)
        {
            PVEDef.PlayerData selfData = Main.scene.fightPVE.data.GetPlayerData(player);
            float baseValue = _praList[0] / 100.0f;
            // For example, a caster attack of 70 with parameter 20 heals 14.
            int value = (int)(selfData.attack * baseValue);
            Main.scene.fightPVE.dataController.BuffRecovery(player, value, buffID);
        }
    }

	//回复对方造成伤害  可叠加乘
    public void RecoveryMyByDamage(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 1)
        {
            float baseValue = _praList[0] / 100.0f;

            // The heal scales with the value GetDamage reports for otherPlayer with argument 0.
            // For example, 90 with parameter 50 heals the caster 45.
            int damage = Main.scene.fightPVE.dataController.GetDamage(otherPlayer, 0);
            int value = (int)(damage * baseValue);
            Main.scene.fightPVE.dataController.BuffRecovery(player, value, buffID);
        }
    }

	//动态回血
    public void RecoveryMySelectNum(List<int> _praList)
    {
		// Heals the caster by buffValue. The list is ignored.
		Main.scene.fightPVE.dataController.BuffRecovery(player, buffValue, buffID);
    }

	//回复攻击力*百分比的HP
    public void RecoveryMyAtk(List<int> _praList)
    {
        PVEDef.PlayerData player1Data = Main.scene.fightPVE.data.GetPlayerData(player);
        // buffValue is read as a percentage of the caster's attack.
        int value = (int)((buffValue / 100.0f) * player1Data.attack);
		Main.scene.fightPVE.dataController.BuffRecovery(player, value, buffID);
    }

    //处于沉默状态
    public void Silence(List<int> _praList)
    {
		// Silence, Dizzy and NotMagic set buffItem's state to 2, 1 and 3 respectively. When
		// buffItem is null, no state is set.
		if (buffItem != null)
        {
			buffItem.SetState(2);
        }
    }

	//处于眩晕状态
    public void Dizzy(List<int> _praList)
    {
		if (buffItem != null)
        {
			buffItem.SetState(1);
        }
    }

	//处于无魔法状态
    public void NotMagic(List<int> _praList)
    {
		if (buffItem != null)
        {
			buffItem.SetState(3);
        }
    }

	//对自己的当前Atk增加固定值
    public void AddAtk(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 1)
        {
            // A fixed attack increase, written back to the fight data through SetPlayerData.
            int value = _praList[0];
            PVEDef.PlayerData player1Data = Main.scene.fightPVE.data.GetPlayerData(player);
            
            // The change is applied to the current attack only. oAttack is left as it is.
            player1Data.attack += value;
            Main.scene.fightPVE.data.SetPlayerData(player1Data);

            //同步BUFF数据
            buffItem.attack += value * -1;
        }
    }

	//对自己的当前Atk增加其初始值固定比例
    public void AddAtkPercent(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 1)
        {
            PVEDef.PlayerData player1Data = Main.scene.fightPVE.data.GetPlayerData(player);
            // The amount comes from oAttack, not the current attack. For example, 10 with oAttack
            // 200 adds 20, however much attack has already changed.
            int value = (int)((_praList[0] / 100.0f) * player1Data.oAttack);
            player1Data.attack += value;
            Main.scene.fightPVE.data.SetPlayerData(player1Data);
            
            //同步BUFF数据
            buffItem.attack += value * -1;
        }
    }

    //对自己的当前Atk增加固定值(动态伤害)
    public void AddAtkSelectNum(List<int> _praList)
    {
        PVEDef.PlayerData player1Data = Main.scene.fightPVE.data.GetPlayerData(player);
        // Adds buffValue to the caster's attack and mirrors the negated amount on the buff item.
        player1Data.attack += buffValue;
        Main.scene.fightPVE.data.SetPlayerData(player1Data);

        //同步BUFF数据
        buffItem.attack += buffValue * -1;
    }

		
	//对自己的当前Atk减少固定值
    public void MinusAtk(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 1)
        {
            int value = _praList[0];
            PVEDef.PlayerData player1Data = Main.scene.fightPVE.data.GetPlayerData(player);
            
            player1Data.attack -= value;
            // Attack is clamped at zero after the reduction.
            if (player1Data.attack < 0)
            {
                player1Data.attack = 0;
            }
            Main.scene.fightPVE.data.SetPlayerData(player1Data);
            
            //同步BUFF数据
            buffItem.attack += value;
        }
    }

	//对自己的当前Atk减少其初始值固定比例
    public void MinusAtkPercent(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 1)
        {
            PVEDef.PlayerData player1Data = Main.scene.fightPVE.data.GetPlayerData(player);
            // The reduction is a share of oAttack. For example, 25 with oAttack 120 removes 30,
            // and attack then stops at 0.
            int value = (int)((_praList[0] / 100.0f) * player1Data.oAttack);
            player1Data.attack -= value;
            if (player1Data.attack < 0)
            {
                player1Data.attack = 0;
            }
            Main.scene.fightPVE.data.SetPlayerData(player1Data);
            
            //同步BUFF数据
            buffItem.attack += value;
        }
    }

    //对自己的当前Atk减少固定值(动态伤害)
    public void MinusAtkSelectNum(List<int> _praList)
    {
        PVEDef.PlayerData player1Data = Main.scene.fightPVE.data.GetPlayerData(player);
        // Subtracts buffValue from attack, clamps the result at zero and mirrors +buffValue on the
        // buff item.
        player1Data.attack -= buffValue;
        if (player1Data.attack < 0)
        {
            player1Data.attack = 0;
        }
        Main.scene.fightPVE.data.SetPlayerData(player1Data);

        //同步BUFF数据
        buffItem.attack += buffValue;
    }
		
	//对自己的魔力增加 
    public void AddMagicMy(List<int> _praList)
    {
        // Two parameters are needed: the amount first, then the magic type.
        if (_praList != null && _praList.Count >= 2)
        {
            int value = _praList[0];
            int type = _praList[1];
			
			// Type 100 is replaced by one type chosen by GetRandomColorGemType before the magic is
			// added.
			if(type == 100)//全部颜色
			{
				type = Main.scene.fightPVE.gem.GetRandomColorGemType();
			}

			Main.scene.fightPVE.dataController.BuffAddMagic(player, value, type, buffID);
        }
    }

	//对自己的魔力增加 动态伤害
    public void AddMagicMySelectNum(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 1)
        {
            // The dynamic variants read only the type from the list. The amount is buffValue.
            int type = _praList[0];

            if (type == 100)//全部颜色
            {
                type = Main.scene.fightPVE.gem.GetRandomColorGemType();
            }

			Main.scene.fightPVE.dataController.BuffAddMagic(player, buffValue, type, buffID);
        }
    }
	
	//对自己的魔力减少 
    public void MinusMagicMy(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 2)
        {
			int value = _praList[0];
            int type = _praList[1];
			
			if(type == 100)//全部颜色
			{
				type = Main.scene.fightPVE.gem.GetRandomColorGemType();
			}

			// Same type handling as AddMagicMy, but the magic is taken from the caster.
			Main.scene.fightPVE.dataController.BuffReduceMagic(player, value, type, buffID);
        }
    }
	
	//对自己的魔力减少 动态伤害
    public void MinusMagicMySelectNum(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 1)
        {
            int type = _praList[0];

            if (type == 100)//全部颜色
            {
                type = Main.scene.fightPVE.gem.GetRandomColorGemType();
            }

			Main.scene.fightPVE.dataController.BuffReduceMagic(player, buffValue, type, buffID);
        }
    }

	//对对方的魔力增加 
    public void AddMagicEnemy(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 2)
        {
            int value = _praList[0];
            int type = _praList[1];
			
			if(type == 100)//全部颜色
			{
				type = Main.scene.fightPVE.gem.GetRandomColorGemType();
			}
			
			// Gives the magic to the opponent.
			Main.scene.fightPVE.dataController.BuffAddMagic(otherPlayer, value, type, buffID);
        }
    }

	//对对方的魔力增加 动态伤害
    public void AddMagicEnemySelectNum(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 1)
        {
            int type = _praList[0];

            if (type == 100)//全部颜色
            {
                type = Main.scene.fightPVE.gem.GetRandomColorGemType();
            }

			Main.scene.fightPVE.dataController.BuffAddMagic(otherPlayer, buffValue, type, buffID);
        }
    }
	
	//对对方的魔力减少 
    public void MinusMagicEnemy(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 2)
        {
			int value = _praList[0];
            int type = _praList[1];
			
			if(type == 100)//全部颜色
			{
				type = Main.scene.fightPVE.gem.GetRandomColorGemType();
			}

			// Takes magic from the opponent, with the same type handling.
			Main.scene.fightPVE.dataController.BuffReduceMagic(otherPlayer, value, type, buffID);
        }
    }
	
	//对对方的魔力减少 动态伤害
    public void MinusMagicEnemySelectNum(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 1)
        {
            int type = _praList[0];

            if (type == 100)//全部颜色
            {
                type = Main.scene.fightPVE.gem.GetRandomColorGemType();
            }

			Main.scene.fightPVE.dataController.BuffReduceMagic(otherPlayer, buffValue, type, buffID);
        }
    }

	//响应多少魔力获得1点护盾偏移 如:0 4 1 响应红色的4点魔力 获得1点护盾
	public void OffsetDamageByMagic(List<int> _praList)
	{
		if (_praList != null && _praList.Count >= 3)
		{
			// The parameters are type, magic per step and shield per step. Types 0, 1, 2, 3 and 9
			// select red, blue, yellow, green and purple energy. Any other type leaves the count
			// at 0.
			int magicType = _praList[0];
			int magicCount = _praList[1];
			int outCount = _praList[2];
			PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(player);
			int myMagicCount = 0;
			if(magicType == 0)
			{
				myMagicCount = playerData.redEnergy;
			}
			else if(magicType == 1)
			{
				myMagicCount = playerData.blueEnergy;
			}
			else if(magicType == 2)
			{
				myMagicCount = playerData.yellowEnergy;
			}
			else if(magicType == 3)
			{
				myMagicCount = playerData.greenEnergy;
			}
			else if(magicType == 9)
			{
				myMagicCount = playerData.purpleEnergy;
			}

			// Integer division drops the remainder. For example, red 10 with parameters 0 4 1
			// gives 10/4 = 2 steps, which is 2 shield.
			int offset = (myMagicCount/magicCount) * outCount;
			Main.scene.fightPVE.dataController.AddDefenseDamage(player, offset);
		}
	}

	//增加自己的双倍几率 参数为百分比 25表示25%几率
	public void AddDoubleHitPercent(List<int> _praList)
	{
		if (_praList != null && _praList.Count >= 1)
        {
            PVEDef.PlayerData player1Data = Main.scene.fightPVE.data.GetPlayerData(player);
            
            float baseValue = _praList[0] / 100.0f;
            // The parameter is a percentage of the current doubleHit, not an absolute chance. For
            // example, doubleHit 20 with parameter 25 adds 5, and the buff item records -5.
            int value = (int)(player1Data.doubleHit * baseValue);
            player1Data.doubleHit += value;
            Main.scene.fightPVE.data.SetPlayerData(player1Data);

            //同步BUFF数据
            buffItem.doubleHit += value * -1;
        }
	}

	//减少自己的双倍几率 参数为百分比 25表示25%几率
	public void MinusDoubleHitPercent(List<int> _praList)
	{
		if (_praList != null && _praList.Count >= 1)
        {
            PVEDef.PlayerData player1Data = Main.scene.fightPVE.data.GetPlayerData(player);
            
            float baseValue = _praList[0] / 100.0f;
            // Reduces doubleHit by the same share of its current value and mirrors the amount with
            // the opposite sign. No clamp is applied here.
            int value = (int)(player1Data.doubleHit * baseValue);
            player1Data.doubleHit -= value;
            Main.scene.fightPVE.data.SetPlayerData(player1Data);

            //同步BUFF数据
            buffItem.doubleHit += value;
        }
	}

	//增加自己的双倍几率 参数为值
	public void AddDoubleHit(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 1)
        {
            // Adds the parameter straight to doubleHit and records the negation on the buff item.
            int value = _praList[0];
            PVEDef.PlayerData player1Data = Main.scene.fightPVE.data.GetPlayerData(player);
            
            player1Data.doubleHit += value;
            Main.scene.fightPVE.data.SetPlayerData(player1Data);
			
			//同步BUFF数据
            buffItem.doubleHit += value * -1;	
        }
    }

	//减少自己的双倍几率 参数为值
	public void MinusDoubleHit(List<int> _praList)
	{
		if (_praList != null && _praList.Count >= 1)
        {
            int value = _praList[0];
            PVEDef.PlayerData player1Data = Main.scene.fightPVE.data.GetPlayerData(player);
            
            // Subtracts the parameter from doubleHit without a lower bound and records +value on
            // the buff item.
            player1Data.doubleHit -= value;
            Main.scene.fightPVE.data.SetPlayerData(player1Data);
			
			//同步BUFF数据
            buffItem.doubleHit += value;	
        }
	}
	
	//将n个随机乱颜色的宝石变成指定颜色
	public void ChangeNumRandomTypeToB(List<int> _praList)
	{
		if(_praList != null && _praList.Count >= 3)
		{
			// The parameters are the number of gems, the target type, and then one or more
			// candidate source types from index 2 on.
			int count = _praList[0];
			int type = _praList[1];
			
			List<int> colorList = _praList.GetRange(2,_praList.Count - 2);
			
			// A single source type is drawn from the candidates, and only gems of that type are
			// considered.
			List<PVEDef.GemSimpleData> gemSimpleData = Main.scene.fightPVE.gem.GetGemSimpleDataListByType(GetRandomGemType(colorList));
			if(gemSimpleData != null)
			{
				// Random gems are removed until count remain. When there are count or fewer,
				// delCount is zero or negative, nothing is removed, and every gem of that type
				// changes.
				int delCount = gemSimpleData.Count - count;
				for(int i=0;i<delCount;i++)
				{
					gemSimpleData.RemoveAt(UnityEngine.Random.Range(0,gemSimpleData.Count));
				}

				for(int i=0;i<gemSimpleData.Count;i++)
				{
					// Each kept gem takes the target type and is added to the cast's effect
					// record.
					Main.scene.fightPVE.gem.ChangeType(gemSimpleData[i].col,gemSimpleData[i].row,type);
					this.effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemSimpleData[i].col,gemSimpleData[i].row,this.effectData);
				}
			}
		}
	}

    //增加BUFF
    public void AddMyBuff(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 1)
        {
            int value = _praList[0];
            // Adds the buff whose ID is the first parameter to the caster.
            Main.scene.fightPVE.buff.Add(player, value);
        }
    }

    //增加BUFF
    public void AddEnemyBuff(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 1)
        {
            int value = _praList[0];
            // Adds the buff whose ID is the first parameter to the opponent.
            Main.scene.fightPVE.buff.Add(otherPlayer, value);
        }
    }

    //清空BUFF
    public void ClearMyBuff(List<int> _praList)
    {
        if (_praList != null && _praList.Count > 0)
        {
            int value = _praList[0];
			// Deletes the buff whose ID is the first parameter from the caster.
			Main.scene.fightPVE.buff.Delete(player, value);
        }
    }

    //清空BUFF
    public void ClearEnemyBuff(List<int> _praList)
    {
        if (_praList != null && _praList.Count > 0)
        {
            int value = _praList[0];
			// Deletes the buff whose ID is the first parameter from the opponent.
			Main.scene.fightPVE.buff.Delete(otherPlayer, value);
        }
    }

    //对自己造成对方普攻的百分比伤害，可以增加对方基础召唤师技能来增减生命比例
    public void DamageMyByEnemyAtk(List<int> _praList)
    {
        if (_praList != null && _praList.Count > 0)
        {
            float baseValue = _praList[0] / 100.0f;
            PVEDef.PlayerData otherPlayerData = Main.scene.fightPVE.data.GetPlayerData(otherPlayer);
			// The caster takes damage equal to a percentage of the opponent's attack. For example,
			// 50 with opponent attack 60 deals 30.
			Main.scene.fightPVE.dataController.BuffDamage(player, (int)(otherPlayerData.attack * baseValue), buffID);
        }
    }

	//根据自己某种魔力的数量 按总HP的百分比增加己方护盾
	public void ArmorDamageByMagic(List<int> _praList)
	{
		if (_praList != null && _praList.Count >= 2)
        {
            int magicType = _praList[0];
            // The percentage is multiplied by the chosen energy count. For an unlisted type it
            // stays unmultiplied.
            float baseValue = _praList[1] / 100.0f;
			
			PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(player);
			
			if(magicType == 0)
			{
				baseValue *= playerData.redEnergy;
			}
			else if(magicType == 1)
			{
				baseValue *= playerData.blueEnergy;
			}
			else if(magicType == 2)
			{
				baseValue *= playerData.yellowEnergy;
			}
			else if(magicType == 3)
			{
				baseValue *= playerData.greenEnergy;
			}
			else if(magicType == 9)
			{
				baseValue *= playerData.purpleEnergy;
			}

			// For example, parameters 0 and 5 with red 3 and totalHp 200 give 0.05 × 3 × 200 = 30
			// shield.
			int value = (int)(playerData.totalHp * baseValue);
			Main.scene.fightPVE.dataController.AddDefenseDamage(player, value);
        }
	}
    
	//根据消除对方一种宝石的数量增加伤害
	public void DamageEnemyDelGem(List<int> _praList)
	{
        if (_praList != null && _praList.Count >= 2)
        {
            int type = _praList[0];
            float baseValue = _praList[1] / 100.0f;
            float count = 0;
            // Counts entries in the delete manager's current list. A null list leaves the count at
            // 0, so the damage is 0.
            List<PVEDef.DeleteGemData> dataList = Main.scene.fightPVE.delete.GetDeleteDataList();
            if (dataList != null)
            {
                for (int i = 0; i < dataList.Count; i++)
                {
                    // Each deleted gem of the given type adds one step. The damage is attack *
                    // count * percent, and it goes to otherPlayer.
                    if (dataList[i].type == type)
                    {
                        count += 1; ;
                    }
                }
            }
            
            PVEDef.PlayerData player1Data = Main.scene.fightPVE.data.GetPlayerData(player);
            // For example, 3 matching deletions, parameter 20 and attack 50 give 50 × 0.6 = 30.
            int value = (int)(player1Data.attack * (count * baseValue));
            Main.scene.fightPVE.dataController.BuffDamage(otherPlayer, value, buffID);
        }
	}
	
	//根据消除彩宝石的数量增加魔力
	public void AddMagicDelGem(List<int> _praList)
	{
		if (_praList != null && _praList.Count >= 2)
        {
            int magicType = _praList[0];
            int magicCount = _praList[1];
            int count = 0;
            List<PVEDef.DeleteGemData> dataList = Main.scene.fightPVE.delete.GetDeleteDataList();
            if (dataList != null)
            {
                for (int i = 0; i < dataList.Count; i++)
                {
                    // Only deleted gems that IsColorGem accepts are counted, whatever their type.
                    if (Main.scene.fightPVE.gem.IsColorGem(dataList[i].type))
                    {
                        count += 1; ;
                    }
                }
            }

			// For example, 2 such gems with magicCount 3 add 6 magic of the first parameter's
			// type.
			Main.scene.fightPVE.dataController.BuffAddMagic(player, magicCount * count, magicType, buffID);
        }
	}

	//根据消除同一颜色宝石的数量增加角色攻击力 每个同颜色增加roll * oAtk
	public void AddAtkByGem(List<int> _praList)
	{
		if (_praList != null && _praList.Count >= 2)
        {
			int gemType = _praList[0];
			float roll = _praList[1]/100.0f;
			// cnt is the count the gem manager returns for this type, with its second argument
			// true.
			int cnt = Main.scene.fightPVE.gem.GetGemCountByType(gemType, true);
			PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(player);
			// For example, roll 10%, cnt 4 and oAttack 50 add 20 attack, and the buff item records
			// -20.
			int add = (int)(roll * cnt * playerData.oAttack);
			playerData.attack += add;
			Main.scene.fightPVE.data.SetPlayerData(playerData);
			buffItem.attack += add * -1;
        }
	}

	//根据随机乱颜色变异n颗宝石变成指定颜色
	public void ChangeNumRandomGemToB(List<int> _praList)
	{
		if(_praList != null && _praList.Count >= 3)
		{
			int count = _praList[0];
			int type = _praList[1];
			
			List<int> colorList = _praList.GetRange(2,_praList.Count - 2);
			
			// The loop gathers distinct gems by column and row until it holds exactly count of
			// them. The count is first capped at the number of gems of the listed colors.
			List<PVEDef.GemSimpleData> gemSimpleData = new List<PVEDef.GemSimpleData>();
			// The cap uses all gems of every listed type. Each pick below, however, draws from one
			// randomly chosen type.
			int availableCount = Main.scene.fightPVE.gem.GetGemSimpleDataListByTypeList(colorList).Count;
			if(count > availableCount)
			{
				count = availableCount;
			}

			// If count is 0, or no gem of the listed types remains, the loop does not run.
			while(gemSimpleData.Count < count)
			{
				bool isRepeat = false;
				// Each pass draws a fresh source type from the candidates and a random gem of that
				// type.
				PVEGemItem gem = Main.scene.fightPVE.gem.GetRandomGemByType(GetRandomGemType(colorList));

				//如果随机不到宝石则继续找
				if(gem == null)
				{
					continue;
				}
				PVEDef.GemSimpleData gameData = gem.GetSimpleData();
				// A gem is a duplicate when both its column and its row match a gem already
				// gathered, and duplicates are not added.
				for(int j = 0; j < gemSimpleData.Count; j++)
				{
					if(gemSimpleData[j].col == gameData.col)
					{
						if(gemSimpleData[j].row == gameData.row)
						{
							isRepeat = true;
							break;
						}
					}
				}
				if(!isRepeat)
				{
					gemSimpleData.Add(gameData);
				}

				if(gemSimpleData.Count == count)
				{
					break;
				}
			}

			// Every gathered gem takes the target type and is added to the effect record.
			for(int i=0;i<gemSimpleData.Count;i++)
			{
				Main.scene.fightPVE.gem.ChangeType(gemSimpleData[i].col,gemSimpleData[i].row,type);
				this.effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemSimpleData[i].col,gemSimpleData[i].row,this.effectData);
			}
		}
	}

	//随机X行 变成消除
	public void DelRandomRow(List<int> _praList)
	{
		if (_praList != null && _praList.Count >= 1)
		{
			int rowCount = _praList[0];
			List<int> rowList = new List<int>();
			// The row indexes 0 to 7 are listed, and random ones are removed until rowCount
			// remain.
			for(int i=0;i<8;i++)
			{
				rowList.Add(i);
			}

			// For example, rowCount 2 removes 6 rows and keeps 2. A rowCount of 8 or more removes
			// none.
			int delRow = 8 - rowCount;
			for(int i=0;i<delRow;i++)
			{
				rowList.RemoveAt(UnityEngine.Random.Range(0,rowList.Count));
			}
			
			List<PVEDef.GemSimpleData> gemDataList = new List<PVEDef.GemSimpleData>();
			for(int i=0;i<rowList.Count;i++)
			{
				// Each kept row's gems are gathered, and the row is added to the effect record.
				gemDataList.AddRange(Main.scene.fightPVE.gem.GetGemSimpleDataListByRow(rowList[i]));
                this.effectData = Main.scene.fightPVE.skillBuffEffect.data.AddRow(rowList[i], this.effectData);
			}
			
			for(int i=0;i<gemDataList.Count;i++)
			{
				// Each gem is queued with the delete manager and added to the effect record as
				// well.
				Main.scene.fightPVE.delete.SaveDeleteOneInfo(gemDataList[i]);
				this.effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemDataList[i].col,gemDataList[i].row,this.effectData);
			}
		}
	}

	//随机X列 变成消除
	public void DelRandomCol(List<int> _praList)
	{
		if (_praList != null && _praList.Count >= 1)
		{
			int colCount = _praList[0];
			List<int> colList = new List<int>();
			// Columns follow the same scheme as rows: indexes 0 to 7, with random ones dropped
			// until colCount remain.
			for(int i=0;i<8;i++)
			{
				colList.Add(i);
			}

			int delCol = 8 - colCount;
			for(int i=0;i<delCol;i++)
			{
				colList.RemoveAt(UnityEngine.Random.Range(0,colList.Count));
			}
			
			List<PVEDef.GemSimpleData> gemDataList = new List<PVEDef.GemSimpleData>();
			for(int i=0;i<colList.Count;i++)
			{
				gemDataList.AddRange(Main.scene.fightPVE.gem.GetGemSimpleDataListByCol(colList[i]));
                this.effectData = Main.scene.fightPVE.skillBuffEffect.data.AddCol(colList[i], this.effectData);
			}
			
			for(int i=0;i<gemDataList.Count;i++)
			{
				Main.scene.fightPVE.delete.SaveDeleteOneInfo(gemDataList[i]);
				this.effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemDataList[i].col,gemDataList[i].row,this.effectData);
			}
		}
	}

	//随机X组颜色变成消除
	public void DelNumRandomType(List<int> _praList)
	{
		if(_praList != null && _praList.Count >= 1)
		{
			int count = _praList[0];
            // Index 0 is the number to delete, and the rest are the types. A single-element list
            // passes no types.
            List<int> colorList = _praList.GetRange(1, _praList.Count - 1);
			List<PVEDef.GemSimpleData> gemDataList = Main.scene.fightPVE.gem.GetGemSimpleDataListByTypeList(colorList);
			if(gemDataList != null)
			{
				// Random gems are dropped until exactly count remain. When there are count or
				// fewer, all of them are deleted.
				if(gemDataList.Count > count)
				{
					while(true)
					{
						int i = UnityEngine.Random.Range(0,gemDataList.Count);
						gemDataList.RemoveAt(i);
						if(gemDataList.Count == count)
						{
							 break;
						}
					}
				}

				for(int i=0;i<gemDataList.Count;i++)
				{
					Main.scene.fightPVE.delete.SaveDeleteOneInfo(gemDataList[i]);
					this.effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemDataList[i].col,gemDataList[i].row,this.effectData);
				}
			}
		}
	}

	//指定颜色变成消除
	public void DelAllType(List<int> _praList)
	{
		if(_praList != null && _praList.Count >= 1)
		{
			// Every entry here is a type, and every gem of each type is queued for deletion.
			for (int i = 0; i < _praList.Count; i++)
			{
				int type = _praList[i];
				List<PVEDef.GemSimpleData> gemDataList = Main.scene.fightPVE.gem.GetGemSimpleDataListByType(type);
				
				if(gemDataList != null)
				{
					for(int j=0;j<gemDataList.Count;j++)
					{
						Main.scene.fightPVE.delete.SaveDeleteOneInfo(gemDataList[j]);
						this.effectData = Main.scene.fightPVE.skillBuffEffect.data.AddGem(gemDataList[j].col,gemDataList[j].row,this.effectData);
					}
				}
			}
		}
	}

	//自己魔力最少的类型扣减
	public void LeastMagicMinusBySelf(List<int> _praList)
	{
		if (_praList != null && _praList.Count >= 1)
		{
			int minusValue = _praList[0];
			int leastValueType = 0;
			int leastValue = 0;
			// The five energies go in fixed order: red 0, blue 1, yellow 2, green 3 and purple 9.
			List<PVEDef.DataChange> dataList = new List<PVEDef.DataChange>();

			PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(player);
			
			PVEDef.DataChange data;
			
			data = new PVEDef.DataChange();
            data.gemType = 0;
            data.value = playerData.redEnergy;
            dataList.Add(data);
			
			data = new PVEDef.DataChange();
            data.gemType = 1;
            data.value = playerData.blueEnergy;
            dataList.Add(data);
			
			data = new PVEDef.DataChange();
            data.gemType = 2;
            data.value = playerData.yellowEnergy;
            dataList.Add(data);

			data = new PVEDef.DataChange();
            data.gemType = 3;
            data.value = playerData.greenEnergy;
            dataList.Add(data);

			data = new PVEDef.DataChange();
            data.gemType = 9;
            data.value = playerData.purpleEnergy;
            dataList.Add(data);
			
			// Only a strictly smaller value replaces the current pick, so on a tie the earlier
			// type in that order wins. For example, red 2 and blue 2, with the others higher, pick
			// red.
			for (int i=0; i < dataList.Count; i++)
            {
                if (i == 0)
                {
                    leastValueType = dataList[i].gemType;
                    leastValue = dataList[i].value;
                }
                else
                {
                    if (dataList[i].value < leastValue)
                    {
                        leastValueType = dataList[i].gemType;
                        leastValue = dataList[i].value;
                    }
                }
            }

			// Only the single lowest type loses minusValue.
			Main.scene.fightPVE.dataController.BuffReduceMagic(player, minusValue, leastValueType, buffID);
			
			
		}
	}

	//根据自己某一魔力的数量对自己扣血值
	public void DamageMyEnergy(List<int> _praList)
	{
		if(_praList != null && _praList.Count >= 2)
		{
			int color = _praList[0];
			int value = _praList[1];
			int playerEnergy = 0;
			PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(player);
			// The same type codes as elsewhere apply. Any other color leaves the energy at 0, so
			// the damage call passes 0.
			switch(color)
            {
                case 0:
					playerEnergy = playerData.redEnergy;
                    break;
                case 1:
					playerEnergy = playerData.blueEnergy;
                    break;
                case 2:
					playerEnergy = playerData.yellowEnergy;
                    break;
                case 3:
					playerEnergy = playerData.greenEnergy;
                    break;
                case 9:
					playerEnergy = playerData.purpleEnergy;
                    break;
            }
			
			// For example, value 5 and yellow energy 4 deal 20 to the caster.
			Main.scene.fightPVE.dataController.BuffDamage(player, value * playerEnergy, buffID);
		}
	}

	//再次行动
	public void Goon(List<int> _praList)
	{
		// Lets the side act again through the buff manager. The list is ignored.
		Main.scene.fightPVE.buff.AgainAction();
	}

	//BUFF结束后清空施放者的某个技能使用计数
	public void ClearSkillUseCountMy(List<int> _praList)
	{
		if(_praList != null && _praList.Count >= 1)
		{
			int skillID = _praList[0];
			// Goes through buffItem.data for the caster's count of the given skill ID.
			buffItem.data.ClearSkillUseCount(skillID, player);
		}
	}

	//BUFF结束后清空被施法者的某个技能使用计数
	public void ClearSkillUseCountEnemy(List<int> _praList)
	{
		if(_praList != null && _praList.Count >= 1)
		{
			int skillID = _praList[0];
			buffItem.data.ClearSkillUseCount(skillID, otherPlayer);
		}
	}

	//BUFF结束后清空施放者的消除某种类型宝石后技能使用计数
	public void ClearDelGemCountMy(List<int> _praList)
	{
		if(_praList != null && _praList.Count >= 1)
		{
			// The whole parameter list is passed on to ClearDelGemCount for the caster.
			buffItem.data.ClearDelGemCount(_praList, player);
		}
	}

	//BUFF结束后清空被施法者的消除某种类型宝石后技能使用计数
	public void ClearDelGemCountEnemy(List<int> _praList)
	{
		if(_praList != null && _praList.Count >= 1)
		{
			// The whole parameter list is passed on to ClearDelGemCount for the opponent.
			buffItem.data.ClearDelGemCount(_praList, otherPlayer);
		}
	}
	//BUFF结束后清空施放者的所有消除某种类型宝石后技能使用计数
	public void ClearAllDelGemCountMy(List<int> _praList)
	{
		// Clears all of the caster's deleted-gem counts, without parameters.
		buffItem.data.ClearAllDelGemCount(player);
	}
	
	//BUFF结束后清空被施法者的所有消除某种类型宝石后技能使用计数
	public void ClearAllDelGemCountEnemy(List<int> _praList)
	{
		// Clears all of the opponent's deleted-gem counts, without parameters.
		buffItem.data.ClearAllDelGemCount(otherPlayer);
	}

	//清空所有技能CD 较慢
	public void ClearMyAllSkillCd(List<int> _praList)
	{
		// The player's cooldowns are cleared through the skill UI, and the NPC's through the fight
		// data.
		if(player == PVEDef.Controller.PLAYER)
        {
			Main.scene.fightPVE.ui.skill.ClearPlayerCd();
        }
        else if(player == PVEDef.Controller.NPC)
        {
			Main.scene.fightPVE.data.ClearNpcSkillCd();
        }
	}

	//清空所有技能CD 较慢
	public void ClearEnemyAllSkillCd(List<int> _praList)
	{
		// The mirror of ClearMyAllSkillCd: the side opposite the caster is cleared.
		if(player == PVEDef.Controller.PLAYER)
        {
			Main.scene.fightPVE.data.ClearNpcSkillCd();
        }
        else if(player == PVEDef.Controller.NPC)
        {
			Main.scene.fightPVE.ui.skill.ClearPlayerCd();
        }
	}

	//根据己方损失生命，来算动态数值BUFF   100/系数
	public void BuffValueByMyLoselHpPercent(List<int> _praList)
	{
		if(_praList != null && _praList.Count >= 1)
		{
			// The lost-HP percentage is divided by the parameter. For example, totalHp 200 and hp
			// 150 give 25%, and point 5 then sets buffValue to 5.
			float point = _praList[0];
			PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(player);
			float minus = playerData.totalHp - playerData.hp;
			buffValue = (int)((minus / playerData.totalHp * 100.0f) / point);
		}
	}

	//根据分析出敌方本回合造成伤害量算动态数值BUFF   伤害量 * 系数
	public void BuffValueByEnemyDamage(List<int> _praList)
	{
		if(_praList != null && _praList.Count >= 1)
		{
			float point = _praList[0] / 100.0f;
			// Reads the damage GetDamage reports for player with argument 0. For example, 80 with
			// parameter 50 sets buffValue to 40.
			int damage = Main.scene.fightPVE.dataController.GetDamage(player, 0);
			buffValue = (int)(damage * point);
		}
	}

	//获取类型为GemType随机颜色(不包含彩宝石)
    private int GetRandomGemType(List<int> _gemTypeList)
    {
        // Picks one entry uniformly at random. The list must hold at least one type, and both
        // callers guarantee this by requiring three or more parameters.
        int i = UnityEngine.Random.Range(0, _gemTypeList.Count);
        return _gemTypeList[i];
    }
}
