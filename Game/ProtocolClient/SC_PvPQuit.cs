/*
 * Reads a single sbyte into result; nothing else is decoded.
 */
namespace ProtocolClient
{
    public class SC_PvPQuit: IReadMessage
    {
		public sbyte result;
		public SC_PvPQuit(VALBEZA.OutStream buffer)
		{
result=buffer.ReadSByte();
}    
    }
} 
