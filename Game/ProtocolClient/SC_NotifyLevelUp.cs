/*
 * Decodes a level-up notice in its constructor by reading from an OutStream in a fixed order: two
 * short levels, a short-counted sbyte list, a short-counted list of skill id/level pairs, then an
 * optional property block. Each read consumes the next value, so this order must match the
 * sender's exactly.
 */
using VALBEZA;


namespace ProtocolClient
{
	public class SC_NotifyLevelUp : IReadMessage
	{
		public short levelBefore;

		public short level;

		public sbyte[] skillSlotUnlocked;

		public Skill[] skills;

		public Properties p;

		public SC_NotifyLevelUp (OutStream buffer)
		{
			this.levelBefore = buffer.ReadShort ();
			this.level = buffer.ReadShort ();
			short skillSlotUnlocked_length = buffer.ReadShort ();
			this.skillSlotUnlocked = new sbyte[skillSlotUnlocked_length];
			for (short i = 0; i < skillSlotUnlocked_length; i += 1) {
				this.skillSlotUnlocked [i] = buffer.ReadSByte ();
			}
			short skills_length = buffer.ReadShort ();
			this.skills = new Skill[skills_length];
			for (short i = 0; i < skills_length; i += 1) {
				this.skills [i] = new Skill ();
				this.skills [i].skillId = buffer.ReadInt ();
				this.skills [i].skillLevel = buffer.ReadInt ();
			}
			// Only a flag of 1 makes the five doubles follow; any other value leaves p null and
			// nothing more is read.
			sbyte p_null = buffer.ReadSByte ();
			if (p_null == 1) {
				this.p = new Properties ();
				this.p.attack = buffer.ReadDouble ();
				this.p.hp = buffer.ReadDouble ();
				this.p.doubleAtk = buffer.ReadDouble ();
				this.p.morale = buffer.ReadDouble ();
				this.p.sta = buffer.ReadDouble ();
			}
		}
	}
}
