/// <summary>
/// _changeType codes of PVEDataController.GetDamage / GetRecovery / GetAddMagic / GetReduceMagic:
/// NONE (0) sums gem and skill changes.
/// </summary>
public class DefCardSkill
{
    public class DamageType { public const int NONE = 0; }
    public class RecoveryType { public const int NONE = 0; }
    public class ChangeMagicType { public const int NONE = 0; }
}
