/*
 * Uses the same seven-byte layout as CS_Bag, three signed bytes then a four-byte version, but
 * under protocol 350.
 */
namespace ProtocolClient
{
    /// <summary>
    /// 请求装备背包
    /// </summary>
    public class CS_EquipBag : IWriteMessage
    {
        public sbyte sheet;//CS_EquipBag.sheet   
        public sbyte page;//CS_EquipBag.page   
        public sbyte pageSize;//CS_EquipBag.pageSize   
        public int version;//CS_EquipBag.version   
        public CS_EquipBag() { }
        public void write(VALBEZA.InStream buffer)
        {
            // The order of these writes fixes the byte order: sheet, page, pageSize, then version.
            buffer.WriteSByte(sheet);
            buffer.WriteSByte(page);
            buffer.WriteSByte(pageSize);
            buffer.WriteInt(version);
        }
        public short getProtocol()
        {
            return 350;
        }
    }
}
