using VALBEZA;


namespace ProtocolClient
{
	/// <summary>
	/// Decodes a level-up notice. Fields are read in the fixed order the server writes them, so
	/// reordering any read shifts every later field.
	/// </summary>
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
			// A 16-bit count precedes the list. A count of zero yields an empty array, not null.
			short num = buffer.ReadShort ();
			this.skillSlotUnlocked = new sbyte[(int)num];
			for (short num2 = 0; num2 < num; num2 += 1) {
				this.skillSlotUnlocked [(int)num2] = buffer.ReadSByte ();
			}
			short num3 = buffer.ReadShort ();
			this.skills = new Skill[(int)num3];
			for (short num4 = 0; num4 < num3; num4 += 1) {
				this.skills [(int)num4] = new Skill ();
				this.skills [(int)num4].skillId = buffer.ReadInt ();
				this.skills [(int)num4].skillLevel = buffer.ReadInt ();
			}
			// Presence flag: only a value of 1 means a properties block follows, and otherwise p
			// stays null.
			sbyte b = buffer.ReadSByte ();
			if (b == 1) {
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
