/*
 * Decodes a result byte followed by the slot index byte.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_SkillOff : IReadMessage
	{
		public sbyte result;
		public sbyte slotIndex;
		public SC_SkillOff(OutStream buffer)
		{
			this.result = buffer.ReadSByte();
			this.slotIndex = buffer.ReadSByte();
		}
	}
}
