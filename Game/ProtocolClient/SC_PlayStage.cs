/*
 * Decodes the reply to starting a stage: an sbyte result, an int stage id, a long instance id,
 * then an optional MonsterInfo. The monster block contains two int lists, each led by a short
 * count, and an optional AI factor block between them, so its length varies with those counts and
 * with the AI flag.
 */
using VALBEZA;


namespace ProtocolClient
{
	public class SC_PlayStage : IReadMessage
	{
		public sbyte result;

		public int stageId;

		public long instanceId;

		public MonsterInfo monsterInfo;

		public SC_PlayStage (OutStream buffer)
		{
			this.result = buffer.ReadSByte ();
			this.stageId = buffer.ReadInt ();
			this.instanceId = buffer.ReadLong ();
			// Only a flag of 1 makes a MonsterInfo follow; otherwise monsterInfo stays null and
			// nothing else is read.
			sbyte monsterInfo_null = buffer.ReadSByte ();
			if (monsterInfo_null == 1) {
				this.monsterInfo = new MonsterInfo ();
				this.monsterInfo.id = buffer.ReadInt ();
				this.monsterInfo.type = buffer.ReadSByte ();
				this.monsterInfo.desc = buffer.ReadString ();
				this.monsterInfo.atk = buffer.ReadDouble ();
				this.monsterInfo.hp = buffer.ReadDouble ();
				this.monsterInfo._ab = buffer.ReadDouble ();
				short monsterInfo_skills_length = buffer.ReadShort ();
				this.monsterInfo.skills = new int[monsterInfo_skills_length];
				for (short i = 0; i < monsterInfo_skills_length; i += 1) {
					this.monsterInfo.skills [i] = buffer.ReadInt ();
				}
				this.monsterInfo.turn = buffer.ReadSByte ();
				// The AI block sits between turn and stageId; when its flag is not 1, ai stays
				// null and reading goes straight on to stageId.
				sbyte monsterInfo_ai_null = buffer.ReadSByte ();
				if (monsterInfo_ai_null == 1) {
					this.monsterInfo.ai = new AIFactorInfo ();
					this.monsterInfo.ai.id = buffer.ReadInt ();
					this.monsterInfo.ai.redMagicFactor = buffer.ReadDouble ();
					this.monsterInfo.ai.yellowMagicFactor = buffer.ReadDouble ();
					this.monsterInfo.ai.blueMagicFactor = buffer.ReadDouble ();
					this.monsterInfo.ai.greenMagicFactor = buffer.ReadDouble ();
					this.monsterInfo.ai.purpleMagicFactor = buffer.ReadDouble ();
					this.monsterInfo.ai.hp = buffer.ReadInt ();
					this.monsterInfo.ai.hpHigher = buffer.ReadString ();
					this.monsterInfo.ai.hpLower = buffer.ReadString ();
					this.monsterInfo.ai.eliPoints = buffer.ReadDouble ();
					this.monsterInfo.ai.hpParams = buffer.ReadInt ();
					this.monsterInfo.ai.miss = buffer.ReadInt ();
				}
				this.monsterInfo.stageId = buffer.ReadInt ();
				// As with skills, a zero count gives an empty items array, not null.
				short monsterInfo_items_length = buffer.ReadShort ();
				this.monsterInfo.items = new int[monsterInfo_items_length];
				for (short i = 0; i < monsterInfo_items_length; i += 1) {
					this.monsterInfo.items [i] = buffer.ReadInt ();
				}
			}
		}
	}
}
