/*
 * Decodes a reply that holds only a signed-byte result.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_SkillAndItemOff : IReadMessage
	{
		public sbyte result;
		public SC_SkillAndItemOff(OutStream buffer)
		{
			this.result = buffer.ReadSByte();
		}
	}
}
