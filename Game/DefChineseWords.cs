/// <summary>
/// Holds one indexed text entry, an index paired with a string.
/// </summary>
public class DefChineseWords
{
	public DefChineseWords()
	{
	}
	
	public struct ChineseWords
	{
		public int index;
		public string info;
	}
}
