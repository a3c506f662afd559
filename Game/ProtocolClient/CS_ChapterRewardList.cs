/*
 * Has no fields. write appends nothing, so the message is protocol 400 with an empty body.
 */
namespace ProtocolClient
{
    public class CS_ChapterRewardList : IWriteMessage
    {
        public CS_ChapterRewardList() { }
        public void write(VALBEZA.InStream buffer)
        {
        }
        public short getProtocol()
        {
            return 400;
        }
    }
}
