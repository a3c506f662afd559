/*
 * Decodes a result byte and an optional Skill of id and level, which is present only when the
 * following flag byte equals 1.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_SkillDetail : IReadMessage
	{
		public sbyte result;
		public Skill skill;
		public SC_SkillDetail(OutStream buffer)
		{
			this.result = buffer.ReadSByte();
			sbyte isExist = buffer.ReadSByte();
			if (isExist == 1)
			{
				this.skill = new Skill();
				this.skill.skillId = buffer.ReadInt();
				this.skill.skillLevel = buffer.ReadInt();
			}
		}
	}
}
