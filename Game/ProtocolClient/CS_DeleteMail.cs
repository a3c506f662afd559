/*
 * Writes a two-byte count, then each mailId as a four-byte int, under protocol 284. A null array
 * sends count 0.
 */
namespace ProtocolClient
{
    public class CS_DeleteMail : IWriteMessage
    {
        public int[] mailId;//for  loop  0  to CS_DeleteMail.not(mailId)
        public CS_DeleteMail() { }
        public void write(VALBEZA.InStream buffer)
        {
            int size = mailId != null ? mailId.Length : 0;
            // Ids 7 and 9 give ten bytes: 00 02, then two four-byte ints.
            buffer.WriteShort((short)size);
            for (short idx__ = 0; idx__ < size; idx__++)
            {
                buffer.WriteInt(mailId[idx__]);
            }
        }
        public short getProtocol()
        {
            return 284;
        }
    }
}
