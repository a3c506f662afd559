/// <summary>
/// Holds the three integer codes for AI skill-casting types.
/// </summary>
public class DefAi
{
	public const int SKILL_CASTING_TYPE_NOT = 1;
	public const int SKILL_CASTING_TYPE_ROUND = 2;
	public const int SKILL_CASTING_TYPE_CASTING = 3;
	
	public DefAi()
	{
	}
}
