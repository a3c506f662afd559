/*
 * Reads a single sbyte into ret; no other payload is decoded.
 */
namespace ProtocolClient
{
    public class SC_QuickNewAccount: IReadMessage
    {
		public sbyte ret;
		public SC_QuickNewAccount(VALBEZA.OutStream buffer)
		{
ret=buffer.ReadSByte();
}    
    }
} 
