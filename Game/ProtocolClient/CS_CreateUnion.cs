/*
 * Writes an optional union description under protocol 426. A leading presence byte comes first,
 * and the seven unionInfo fields follow only when the object is non-null.
 */
namespace ProtocolClient
{
    /// <summary>
    /// 创建公会
    /// </summary>
    public class CS_CreateUnion : IWriteMessage
    {
        public VALBEZA.UnionInfoCS unionInfo;//CS_CreateUnion.UnionInfo   
        public CS_CreateUnion() { }
        public void write(VALBEZA.InStream buffer)
        {
            if (unionInfo != null)
            {
                // With unionname "ab" and a null title, the body is 1+4+4+4+2+4+4+4 = 27 bytes.
                buffer.WriteSByte(1);
                buffer.WriteString(unionInfo.unionname);
                buffer.WriteInt(unionInfo.uniontype);
                buffer.WriteInt(unionInfo.iconid);
                buffer.WriteString(unionInfo.title);
                buffer.WriteInt(unionInfo.limitpoints);
                buffer.WriteInt(unionInfo.limitposition);
                buffer.WriteInt(unionInfo.limitperson);
            }
            else
            {
                // A null unionInfo produces a one-byte body.
                buffer.WriteSByte(0);
            }
        }
        public short getProtocol()
        {
            return 426;
        }
    }
}
