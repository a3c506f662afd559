/*
 * Decodes a bool match followed by a long xmlVersion, read in that order with no optional parts.
 */
namespace ProtocolClient
{
    public class SC_CheckProtocol : IReadMessage
    {    
        public bool match;
        public long xmlVersion;
        public SC_CheckProtocol(VALBEZA.OutStream buffer)
        {
			this.match = buffer.ReadBool();		
			this.xmlVersion = buffer.ReadLong();		
        }
    }
}
