/*
 * Decodes a reply that holds only a single sbyte result code.
 */
namespace ProtocolClient
{
    public class SC_ChangePassword : IReadMessage
    {    
        public sbyte result;
        public SC_ChangePassword(VALBEZA.OutStream buffer)
        {
			this.result = buffer.ReadSByte();		
        }
    }
}
