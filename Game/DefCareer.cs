/// <summary>
/// Holds the two career codes, typed sbyte like the career fields elsewhere.
/// </summary>
public class DefCareer
{
	public const sbyte WARRIOR = 1;
	public const sbyte MAGIC = 2;

	public DefCareer()
	{
		
	}
}
