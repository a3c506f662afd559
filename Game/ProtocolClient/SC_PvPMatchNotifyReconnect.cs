/*
 * Carries no payload; the constructor reads nothing from the buffer.
 */
namespace ProtocolClient
{
    public class SC_PvPMatchNotifyReconnect: IReadMessage
    {
		public SC_PvPMatchNotifyReconnect(VALBEZA.OutStream buffer)
		{
}    
    }
} 
