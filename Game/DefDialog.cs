/// <summary>
/// Holds dialog line data, plus equipment type and quality codes that repeat DefEquip's values
/// without its QUALITY_O or ALL codes.
/// </summary>
public class DefDialog
{
    /// <summary>
    /// Type codes are declared out of numeric order: weapon 1, cloth 2, head 3, shoes 4.
    /// </summary>
    public const int TYPE_WEAPON = 1;
    public const int TYPE_SHOES = 4;
    public const int TYPE_HEAD = 3;
    public const int TYPE_CLOTH = 2;

    public const int QUALITY_W = 1;
    public const int QUALITY_G = 2;
    public const int QUALITY_B = 3;
    public const int QUALITY_P = 4;

    public DefDialog()
    {
    }

	public struct DialogData
	{
		public string gID;
        public int order;
		public int pos;  //1左2右,3居中       
		public string roleID;  //角色ID
		public string roleName; //角色名字
		public string content; //台词
        public string emoji;
        public string effect; //表情ID       
        public int effectTime; //表情播放时间，0=播放一次，9999=特效一直播放 
        public int effectLoop; //表情播放次数 
        public string bgm; //bgm路径         
        public int bgmTime; //表情播放时间，0=播放一次，9999=bgm一直播放         
        public int bgmLoop; //bgm播放次数    
		public string imgID;		
        public int imgPos;
    }
}
