/*
 * Decodes a session heartbeat carrying one long time value.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_SESSION_HB : IReadMessage
	{
		public long time;
		public SC_SESSION_HB(OutStream buffer)
		{
			this.time = buffer.ReadLong();
		}
	}
}
