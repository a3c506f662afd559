/*
 * Computes a round count for a buff from a list of configured steps for one side of a PVE fight.
 * Casting resets the state, then calls each named step by reflection in list order. SelectNum*
 * steps write an intermediate count, roundNum, from energy, gem, HP, damage, recovery, buff or
 * random values read from Main.scene.fightPVE, and SetRound or SetSelectRound turn that into the
 * final round. Callers read both results through GetRound and GetRoundNum after Casting returns.
 * "My" steps read the owning side and "Enemy" steps read the opposite side, apart from the damage
 * steps, which read the other way round.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

public class PVEBuffRound
{
    /// <summary>
    /// Intermediate count written by the latest SelectNum* step; zero once Casting starts, and left
    /// unchanged by a step whose list is too short or whose index matches no branch.
    /// </summary>
    private int roundNum;
    /// <summary>
    /// Final round value written by SetRound or SetSelectRound; stays zero if the casting list has
    /// neither.
    /// </summary>
    private int round;

    /// <summary>
    /// Side this instance treats as "My"; otherPlayer is its opposite and stays NULL when player is
    /// neither NPC nor PLAYER.
    /// </summary>
    private PVEDef.Controller player = PVEDef.Controller.NULL;
    private PVEDef.Controller otherPlayer = PVEDef.Controller.NULL;

    public PVEBuffRound( PVEDef.Controller _player )
    {
        player = _player;
        if( player == PVEDef.Controller.NPC )
        {
            otherPlayer = PVEDef.Controller.PLAYER;
        }
        else if( player == PVEDef.Controller.PLAYER )
        {
            otherPlayer = PVEDef.Controller.NPC;
        }

        Init();
    }

    private void Init()
    {
    }

    public void Destroy()
    {
    }

    /// <summary>
    /// Entries run strictly in list order, so a SetSelectRound entry must come after the SelectNum*
    /// entry whose roundNum it adds, and a later SelectNum* entry overwrites an earlier one.
    /// </summary>
    public void Casting( List<DefBuff.BuffCastingData> _round )
    {
        // Reset both results so values from a previous Casting call never carry over.
        roundNum = 0;
        round = 0;

        for( int i = 0;i < _round.Count;++i )
        {
            // Looks up a public instance method of this class by the entry's function name; a name
            // that matches nothing is skipped silently.
            MethodInfo method = GetType().GetMethod( _round[i].function );
            if( method != null )
            {
                // The parameter list is passed as the single argument, so a step must take exactly
                // one parameter matching parList's type.
                object[] p = new object[]{_round[i].parList};
                method.Invoke( this , p );
            }
        }
    }

    /// <summary>
    /// Parameters are [energy index, divisor]; index 0, 1, 2, 3 and 9 pick red, blue, yellow, green
    /// and purple energy of player, and any other index leaves roundNum unchanged. Integer division
    /// truncates, e.g. red energy 7 with divisor 3 gives 2, and a divisor of 0 throws
    /// DivideByZeroException.
    /// </summary>
    public void SelectNumByMyMagic( List<int> _praList )
    {
        if( _praList != null && _praList.Count >= 2 )
        {
            int index = _praList[0];
            int value = _praList[1];

            PVEDef.PlayerData data = Main.scene.fightPVE.data.GetPlayerData( player );

            if( index == 0 )
            {
                roundNum = data.redEnergy / value;
            }
            else if( index == 1 )
            {
                roundNum = data.blueEnergy / value;
            }
            else if( index == 2 )
            {
                roundNum = data.yellowEnergy / value;
            }
            else if( index == 3 )
            {
                roundNum = data.greenEnergy / value;
            }
            else if( index == 9 )
            {
                roundNum = data.purpleEnergy / value;
            }
        }
    }

    /// <summary>
    /// Same index mapping and integer division as SelectNumByMyMagic, read from otherPlayer's
    /// energy.
    /// </summary>
    public void SelectNumByEnemyMagic( List<int> _praList )
    {
        if( _praList != null && _praList.Count >= 2 )
        {
            int index = _praList[0];
            int value = _praList[1];

            PVEDef.PlayerData data = Main.scene.fightPVE.data.GetPlayerData( otherPlayer );

            if( index == 0 )
            {
                roundNum = data.redEnergy / value;
            }
            else if( index == 1 )
            {
                roundNum = data.blueEnergy / value;
            }
            else if( index == 2 )
            {
                roundNum = data.yellowEnergy / value;
            }
            else if( index == 3 )
            {
                roundNum = data.greenEnergy / value;
            }
            else if( index == 9 )
            {
                roundNum = data.purpleEnergy / value;
            }
        }
    }

    /// <summary>
    /// Parameters are [gem type, divisor]; the count from GetGemCountByType is divided with
    /// truncation, e.g. 10 gems with divisor 4 gives 2.
    /// </summary>
    public void SelectNumByGem( List<int> _praList )
    {
        if( _praList != null && _praList.Count >= 2 )
        {
            int index = _praList[0];
            int value = _praList[1];

            int num = Main.scene.fightPVE.gem.GetGemCountByType( index , true );
            roundNum = num / value;
        }
    }

    /// <summary>
    /// The single parameter is a percentage: HP 80 with parameter 25 gives 80 * 0.25 = 20, and the
    /// cast to int drops any fraction.
    /// </summary>
    public void SelectNumByMyCurrentHp( List<int> _praList )
    {
        if( _praList != null && _praList.Count >= 1 )
        {
            float value = (float)( _praList[0] ) / 100.0f;

            PVEDef.PlayerData data = Main.scene.fightPVE.data.GetPlayerData( player );
            roundNum = (int)( (float)data.hp * value );
        }
    }

    public void SelectNumByEnemyCurrentHp( List<int> _praList )
    {
        if( _praList != null && _praList.Count >= 1 )
        {
            float value = (float)( _praList[0] ) / 100.0f;

            PVEDef.PlayerData data = Main.scene.fightPVE.data.GetPlayerData( otherPlayer );
            roundNum = (int)( (float)data.hp * value );
        }
    }

    /// <summary>
    /// Same percentage rule as the current-HP steps, applied to totalHp.
    /// </summary>
    public void SelectNumByMyTotalHp( List<int> _praList )
    {
        if( _praList != null && _praList.Count >= 1 )
        {
            float value = (float)( _praList[0] ) / 100.0f;

            PVEDef.PlayerData data = Main.scene.fightPVE.data.GetPlayerData( player );
            roundNum = (int)( (float)data.totalHp * value );
        }
    }

    public void SelectNumByEnemyTotalHp( List<int> _praList )
    {
        if( _praList != null && _praList.Count >= 1 )
        {
            float value = (float)( _praList[0] ) / 100.0f;

            PVEDef.PlayerData data = Main.scene.fightPVE.data.GetPlayerData( otherPlayer );
            roundNum = (int)( (float)data.totalHp * value );
        }
    }

    /// <summary>
    /// Reads the GetDamage total for otherPlayer and divides by the percentage instead of
    /// multiplying: damage 30 with parameter 50 gives 30 / 0.5 = 60.
    /// </summary>
    public void SelectNumByMyDamage( List<int> _praList )
    {
        if( _praList != null && _praList.Count >= 1 )
        {
            float value = (float)( _praList[0] ) / 100.0f;

            int damage = Main.scene.fightPVE.dataController.GetDamage( otherPlayer , DefCardSkill.DamageType.NONE );
            roundNum = (int)( (float)damage / value );
        }
    }

    /// <summary>
    /// Mirror of SelectNumByMyDamage, reading GetDamage for player.
    /// </summary>
    public void SelectNumByEnemyDamage( List<int> _praList )
    {
        if( _praList != null && _praList.Count >= 1 )
        {
            float value = (float)( _praList[0] ) / 100.0f;

            int damage = Main.scene.fightPVE.dataController.GetDamage( player , DefCardSkill.DamageType.NONE );
            roundNum = (int)( (float)damage / value );
        }
    }

    /// <summary>
    /// Divides the recovery total for player by the percentage, as the damage steps do: recovery 20
    /// with parameter 25 gives 80.
    /// </summary>
    public void SelectNumByMyRecovery( List<int> _praList )
    {
        if( _praList != null && _praList.Count >= 1 )
        {
            float value = (float)( _praList[0] ) / 100.0f;

            int recovery = Main.scene.fightPVE.dataController.GetRecovery( player , DefCardSkill.RecoveryType.NONE );
            roundNum = (int)( (float)recovery / value );
        }
    }

    public void SelectNumByEnemyRecovery( List<int> _praList )
    {
        if( _praList != null && _praList.Count >= 1 )
        {
            float value = (float)( _praList[0] ) / 100.0f;

            int recovery = Main.scene.fightPVE.dataController.GetRecovery( otherPlayer , DefCardSkill.RecoveryType.NONE );
            roundNum = (int)( (float)recovery / value );
        }
    }

    /// <summary>
    /// The single parameter divides the count; integer division truncates and a zero divisor
    /// throws, as in the buff-count steps below.
    /// </summary>
    public void SelectNumByMyGoodBuff( List<int> _praList )
    {
        if( _praList != null && _praList.Count >= 1 )
        {
            int value = _praList[0];

            roundNum = Main.scene.fightPVE.buff.GetGoodBuffCount( player ) / value;
        }
    }

    public void SelectNumByEnemyGoodBuff( List<int> _praList )
    {
        if( _praList != null && _praList.Count >= 1 )
        {
            int value = _praList[0];

            roundNum = Main.scene.fightPVE.buff.GetGoodBuffCount( otherPlayer ) / value;
        }
    }

    public void SelectNumByMyDeBuff( List<int> _praList )
    {
        if( _praList != null && _praList.Count >= 1 )
        {
            int value = _praList[0];
            roundNum = Main.scene.fightPVE.buff.GetDeBuffCount( player ) / value;
        }
    }

    public void SelectNumByEnemyDeBuff( List<int> _praList )
    {
        if( _praList != null && _praList.Count >= 1 )
        {
            int value = _praList[0];
            roundNum = Main.scene.fightPVE.buff.GetDeBuffCount( otherPlayer ) / value;
        }
    }

    public void SelectNumByMyAllBuff( List<int> _praList )
    {
        if( _praList != null && _praList.Count >= 1 )
        {
            int value = _praList[0];
            roundNum = Main.scene.fightPVE.buff.GetBuffCount( player ) / value;
        }
    }

    public void SelectNumByEnemyAllBuff( List<int> _praList )
    {
        if( _praList != null && _praList.Count >= 1 )
        {
            int value = _praList[0];
            roundNum = Main.scene.fightPVE.buff.GetBuffCount( otherPlayer ) / value;
        }
    }

    /// <summary>
    /// Divides the dizzy round count of otherPlayer, not player, by the parameter.
    /// </summary>
    public void SelectNumByDizzy( List<int> _praList )
    {
        if( _praList != null && _praList.Count >= 1 )
        {
            int value = _praList[0];
            roundNum = Main.scene.fightPVE.buff.GetDizzyRound( otherPlayer ) / value;
        }
    }

    /// <summary>
    /// Unity's integer Random.Range excludes max, so [1, 4] yields 1, 2 or 3; equal bounds yield
    /// min.
    /// </summary>
    public void SelectNumRandom( List<int> _praList )
    {
        if( _praList != null && _praList.Count >= 2 )
        {
            int min = _praList[0];
            int max = _praList[1];

            roundNum = UnityEngine.Random.Range( min , max );
        }
    }

    /// <summary>
    /// The parameter is a percentage step: totalHp 200 and hp 150 give 50 lost, 50 / 200 * 100 = 25
    /// percent, and with parameter 10 the count is 2 after truncation.
    /// </summary>
    public void SelectNumByMyLoselHpPercent( List<int> _praList )
    {
        if( _praList != null && _praList.Count >= 1 )
        {
            float value = (float)( _praList[0] );

            PVEDef.PlayerData data = Main.scene.fightPVE.data.GetPlayerData( player );
            float loselHp = data.totalHp - data.hp;
            roundNum = (int)( loselHp / data.totalHp * 100.0f / value );
        }
    }

    public void SelectNumByEnemyLoselHpPercent( List<int> _praList )
    {
        if( _praList != null && _praList.Count >= 1 )
        {
            float value = (float)( _praList[0] );

            PVEDef.PlayerData data = Main.scene.fightPVE.data.GetPlayerData( otherPlayer );
            float loselHp = data.totalHp - data.hp;
            roundNum = (int)( loselHp / data.totalHp * 100.0f / value );
        }
    }

    /// <summary>
    /// Overwrites round with a fixed value, ignoring roundNum.
    /// </summary>
    public void SetRound( List<int> _praList )
    {
        if( _praList != null && _praList.Count >= 1 )
        {
            round = _praList[0];
        }
    }

    /// <summary>
    /// Adds the fixed parameter to the roundNum left by an earlier step, e.g. parameter 1 after
    /// roundNum 2 gives round 3; with no earlier SelectNum* step roundNum is 0.
    /// </summary>
    public void SetSelectRound( List<int> _praList )
    {
        if( _praList != null && _praList.Count >= 1 )
        {
            round = _praList[0] + roundNum;
        }
    }

    public int GetRound()
    {
        return round;
    }

    public int GetRoundNum()
    {
        return roundNum;
    }
}
