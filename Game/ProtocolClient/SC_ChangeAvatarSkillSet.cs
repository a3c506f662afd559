/*
 * Decodes a two-byte reply: an sbyte result followed by an sbyte id, with no optional parts.
 */
namespace ProtocolClient
{
    public class SC_ChangeAvatarSkillSet : IReadMessage
    {    
        public sbyte result;
        public sbyte id;
        public SC_ChangeAvatarSkillSet(VALBEZA.OutStream buffer)
        {
			this.result = buffer.ReadSByte();		
			this.id = buffer.ReadSByte();		
        }
    }
}
