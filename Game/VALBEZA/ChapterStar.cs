namespace VALBEZA
{
    /// <summary>
    /// star is a short, so a total above 32767 does not fit.
    /// </summary>
    public class ChapterStar
    {
        public int chapterId;//ChapterStar.chapterId  章节ID   
        public short star;//ChapterStar.star   
        public sbyte reward;//ChapterStar.reward  该章节是否能领取即将到的星奖（0：不能，1：可以）   
    }
}
