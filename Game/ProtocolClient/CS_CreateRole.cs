/*
 * Serializes name, gender, iconId and languageType, in that order, under protocol 262.
 */
namespace ProtocolClient
{
    /// <summary>
    /// 创建新角色
    /// </summary>
    public class CS_CreateRole : IWriteMessage
    {
        /// <summary>
        /// 角色名
        /// </summary>
        public string name;
        /// <summary>
        /// 性别（0:女，1:男）
        /// </summary>
        public sbyte gender;
        public int iconId;//CS_CreateRole.iconid   
        /** 语言ID */
        public sbyte languageType;//CS_CreateRole.languageType   
        public CS_CreateRole() { }
        public void write(VALBEZA.InStream buffer)
        {
            // The body is 8 bytes plus the UTF-8 length of name. For example, "Ann" gives
            // 2+3+1+4+1 = 11 bytes, and a null name sends length 0.
            buffer.WriteString(name);
            buffer.WriteSByte(gender);
            buffer.WriteInt(iconId);
            buffer.WriteSByte(languageType);
        }
        public short getProtocol()
        {
            return 262;
        }
    }
}
