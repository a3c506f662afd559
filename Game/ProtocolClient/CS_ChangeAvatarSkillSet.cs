/*
 * Writes id as one signed byte, the whole body, under protocol 446. Values outside -128..127
 * cannot be represented.
 */
namespace ProtocolClient
{
    /// <summary>
    /// 请求切换装备-技能-物品套装
    /// </summary>
    public class CS_ChangeAvatarSkillSet : IWriteMessage
    {
        public sbyte id;//CS_ChangeAvatarSkillSet.id   
        public CS_ChangeAvatarSkillSet() { }
        public void write(VALBEZA.InStream buffer)
        {
            buffer.WriteSByte(id);
        }
        public short getProtocol()
        {
            return 446;
        }
    }
}
