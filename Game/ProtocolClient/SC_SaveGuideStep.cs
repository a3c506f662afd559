/*
 * Decodes the reply to saving a guide step: one signed-byte result.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_SaveGuideStep : IReadMessage
	{
		public sbyte result;
		public SC_SaveGuideStep(OutStream buffer)
		{
			this.result = buffer.ReadSByte();
		}
	}
}
