/*
 * Decodes a result byte, the skill id int and the slot index byte, in that order.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_SkillOn : IReadMessage
	{
		public sbyte result;
		public int skillId;
		public sbyte slotIndex;
		public SC_SkillOn(OutStream buffer)
		{
			this.result = buffer.ReadSByte();
			this.skillId = buffer.ReadInt();
			this.slotIndex = buffer.ReadSByte();
		}
	}
}
