/*
 * Reads a single sbyte result and nothing else.
 */
using VALBEZA;


namespace ProtocolClient
{
	public class SC_PvPJoin : IReadMessage
	{
		public sbyte result;

		public SC_PvPJoin (OutStream buffer)
		{
			this.result = buffer.ReadSByte ();
		}
	}
}
