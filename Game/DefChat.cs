/// <summary>
/// Holds chat entry data with a text or image type code.
/// </summary>
public class DefChat
{
	public const int TYPE_TEXT = 1;
	public const int TYPE_IMAGE = 2;
	
    public DefChat()
    {
    }
	
	public struct ChatData
	{
		public int ID;
		public int type;
		public int headIco;
		public string text;
		public string image;
	}
}
