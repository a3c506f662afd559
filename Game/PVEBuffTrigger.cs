/// <summary>
/// Decides whether a buff's casting condition fires for a trigger code and the side whose turn it
/// is. Tirgger first rolls against the configured rate, then requires the code to equal the
/// configured time. It then checks the current player from Main.scene.fightPVE.player against this
/// instance's player or its opposite, and for some codes also requires a positive damage, recovery
/// or magic-change total from dataController. player and otherPlayer are fixed at construction.
/// </summary>
public class PVEBuffTrigger
{
    private PVEDef.Controller player = PVEDef.Controller.NULL;
    /// <summary>
    /// Opposite side; it stays NULL when player is neither NPC nor PLAYER, so the otherPlayer codes
    /// then match only a NULL current player.
    /// </summary>
    private PVEDef.Controller otherPlayer = PVEDef.Controller.NULL;

    public PVEBuffTrigger( PVEDef.Controller _player )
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
    
    public bool Tirgger( int _time , DefBuff.BuffCasting _castingData )
    {
    	// Unity's integer Random.Range excludes 100, so the roll is 1 to 99 and passes when it is
    	// at most rate: a rate of 99 or more always passes, 0 or less never does. The roll comes
    	// before the time check, so each call draws a random number even when the time does not
    	// match.
    	int rate = UnityEngine.Random.Range( 1 , 100 );
    	if( rate > _castingData.rate ) return false;

        PVEDef.Controller currentPlayer = Main.scene.fightPVE.player.GetCurrentPlayer();

        if( _castingData.time != _time ) return false;

        // Codes 1, 2, 10, 17, 19 and 20 fire on player's turn, codes 3, 11, 18 and 21 on
        // otherPlayer's turn, and code 12 on any turn.
        if( _time == 1 && currentPlayer == player ) return true;
        else if( _time == 19 && currentPlayer == player ) return true;
        else if( _time == 2 && currentPlayer == player ) return true;else if( _time == 3 && currentPlayer == otherPlayer ) return true;
        else if( _time == 4 && currentPlayer == player )
        {
            // Codes 4, 6, 8, 9, 13, 14, 15 and 16 also need a positive total from dataController;
            // a zero or negative total falls straight to the final false without trying other
            // codes.
            if( Main.scene.fightPVE.dataController.GetDamage( otherPlayer , DefCardSkill.DamageType.NONE ) > 0 ) return true;
        }
        else if( _time == 6 && currentPlayer == otherPlayer )
        {
            if( Main.scene.fightPVE.dataController.GetDamage( player , DefCardSkill.DamageType.NONE ) > 0 ) return true;
        }
        else if( _time == 8 && currentPlayer == player )
        {
            if( Main.scene.fightPVE.dataController.GetRecovery( player , DefCardSkill.RecoveryType.NONE ) > 0 ) return true;
        }
        else if( _time == 9 && currentPlayer == otherPlayer )
        {
            if( Main.scene.fightPVE.dataController.GetRecovery( otherPlayer , DefCardSkill.RecoveryType.NONE ) > 0 ) return true;
        }
        else if( _time == 10 && currentPlayer == player ) return true;
        else if( _time == 11 && currentPlayer == otherPlayer ) return true;
        else if( _time == 12 ) return true;
        else if( _time == 13 && currentPlayer == player )
        {
            if( Main.scene.fightPVE.dataController.GetAddMagic( player , DefCardSkill.ChangeMagicType.NONE ) > 0 ) return true;
        }
        else if( _time == 14 && currentPlayer == player )
        {
            if( Main.scene.fightPVE.dataController.GetReduceMagic( player , DefCardSkill.ChangeMagicType.NONE ) > 0 ) return true;
        }
        else if( _time == 15 && currentPlayer == otherPlayer )
        {
            if( Main.scene.fightPVE.dataController.GetAddMagic( otherPlayer , DefCardSkill.ChangeMagicType.NONE ) > 0 ) return true;
        }
        else if( _time == 16 && currentPlayer == otherPlayer )
        {
            if( Main.scene.fightPVE.dataController.GetReduceMagic( otherPlayer , DefCardSkill.ChangeMagicType.NONE ) > 0 ) return true;
        }
        else if( _time == 17 && currentPlayer == player ) return true;
        else if( _time == 18 && currentPlayer == otherPlayer ) return true;
        else if( _time == 20 && currentPlayer == player ) return true;
        else if( _time == 21 && currentPlayer == otherPlayer ) return true;

        // Any code not listed, such as 5 or 7, or a listed code on the wrong turn, returns false
        // here.
        return false;
    }
}
