/*
 * Reads a single sbyte result and nothing more from the stream.
 */
using VALBEZA;


namespace ProtocolClient
{
	public class SC_PlayStageRestart : IReadMessage
	{
		public sbyte result;

		public SC_PlayStageRestart (OutStream buffer)
		{
			this.result = buffer.ReadSByte ();
		}
	}
}
