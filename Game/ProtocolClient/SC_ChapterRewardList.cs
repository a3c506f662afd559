/*
 * Decodes a counted list of ChapterStar entries. Each entry is an int chapterId, a short star and
 * an sbyte reward.
 */
namespace ProtocolClient
{
    public class SC_ChapterRewardList : IReadMessage
    {    
        public VALBEZA.ChapterStar[] list;
        public SC_ChapterRewardList(VALBEZA.OutStream buffer)
        {
            // No result code comes before the count. Zero entries give an empty list rather than
            // null.
            short listCount = buffer.ReadShort();
            this.list = new VALBEZA.ChapterStar[listCount];
            for(short i=0;i<listCount;i++){
				this.list[i] = new VALBEZA.ChapterStar();
				this.list[i].chapterId = buffer.ReadInt();		
				this.list[i].star = buffer.ReadShort();		
				this.list[i].reward = buffer.ReadSByte();		
            }
        }
    }
}
