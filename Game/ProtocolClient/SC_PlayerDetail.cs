using VALBEZA;


namespace ProtocolClient
{
	/// <summary>
	/// Decodes a player's full detail. Each nested object is preceded by a one-byte presence flag,
	/// and only 1 means the object's bytes follow.
	/// </summary>
	public class SC_PlayerDetail : IReadMessage
	{
		public sbyte result;

		public PlayerInfo info;

		public PlayerAvatarItemDetails items;

		public PVPInfo pvpInfo;

		public SC_PlayerDetail (OutStream buffer)
		{
			this.result = buffer.ReadSByte ();
			// When this flag is not 1, info stays null and none of its fields, including fashionId
			// and vipLevel, are read.
			sbyte b = buffer.ReadSByte ();
			if (b == 1) {
				this.info = new PlayerInfo ();
				// Role is optional inside info. fashionId is read whether or not a role was
				// present.
				sbyte b2 = buffer.ReadSByte ();
				if (b2 == 1) {
					this.info.role = new Role ();
					this.info.role.id = buffer.ReadInt ();
					this.info.role.name = buffer.ReadString ();
					this.info.role.power = buffer.ReadShort ();
					this.info.role.fa = buffer.ReadInt ();
					this.info.role.silver = buffer.ReadLong ();
					this.info.role.gold = buffer.ReadLong ();
					this.info.role.gender = buffer.ReadSByte ();
					this.info.role.pvpPoint = buffer.ReadInt ();
					this.info.role.iconId = buffer.ReadInt ();
					this.info.role.nameModifyTimes = buffer.ReadShort ();
				}
				this.info.fashionId = buffer.ReadInt ();
				// A 16-bit count, so at most 32767 slots. Each slot carries its own flag for an
				// optional skill.
				short num = buffer.ReadShort ();
				this.info.skills = new SkillSlot [(int)num];
				for (short num2 = 0; num2 < num; num2 += 1) {
					this.info.skills [(int)num2] = new SkillSlot ();
					this.info.skills [(int)num2].slotIndex = buffer.ReadSByte ();
					this.info.skills [(int)num2].locked = buffer.ReadBool ();
					this.info.skills [(int)num2].unlockLevel = buffer.ReadShort ();
					// A slot without a skill consumes only the slotIndex, locked and unlockLevel
					// bytes.
					sbyte b3 = buffer.ReadSByte ();
					if (b3 == 1) {
						this.info.skills [(int)num2].skill = new Skill ();
						this.info.skills [(int)num2].skill.skillId = buffer.ReadInt ();
						this.info.skills [(int)num2].skill.skillLevel = buffer.ReadInt ();
					}
				}
				// Properties end with an int (ab) after six doubles, so it is a different layout
				// from the level-up Properties.
				sbyte b4 = buffer.ReadSByte ();
				if (b4 == 1) {
					this.info.properties = new PlayerProperties ();
					this.info.properties.powerRecover = buffer.ReadDouble ();
					this.info.properties.atk = buffer.ReadDouble ();
					this.info.properties.hp = buffer.ReadDouble ();
					this.info.properties.doubleAtk = buffer.ReadDouble ();
					this.info.properties.morale = buffer.ReadDouble ();
					this.info.properties.sta = buffer.ReadDouble ();
					this.info.properties.ab = buffer.ReadInt ();
				}
				this.info.vipLevel = buffer.ReadSByte ();
			}
			// Exactly four equipment slots are always checked in order, item0 to item3, each
			// guarded by its own flag. An absent slot consumes only its flag byte.
			sbyte b5 = buffer.ReadSByte ();
			if (b5 == 1) {
				this.items = new PlayerAvatarItemDetails ();
				sbyte b6 = buffer.ReadSByte ();
				if (b6 == 1) {
					this.items.item0 = new EquipDetail ();
					this.items.item0.pId = buffer.ReadString ();
					this.items.item0.itemId = buffer.ReadInt ();
					this.items.item0.strengthenTimes = buffer.ReadShort ();
					// Equipment stats are optional. sellGold and sellSliver are read regardless of
					// this flag.
					sbyte b7 = buffer.ReadSByte ();
					if (b7 == 1) {
						this.items.item0.properties = new EquipmentProperties ();
						this.items.item0.properties.atk = buffer.ReadDouble ();
						this.items.item0.properties.hp = buffer.ReadDouble ();
						this.items.item0.properties.doubleAtk = buffer.ReadDouble ();
						this.items.item0.properties.luckly = buffer.ReadDouble ();
						this.items.item0.properties.morale = buffer.ReadDouble ();
					}
					this.items.item0.sellGold = buffer.ReadInt ();
					this.items.item0.sellSliver = buffer.ReadInt ();
				}
				sbyte b8 = buffer.ReadSByte ();
				if (b8 == 1) {
					this.items.item1 = new EquipDetail ();
					this.items.item1.pId = buffer.ReadString ();
					this.items.item1.itemId = buffer.ReadInt ();
					this.items.item1.strengthenTimes = buffer.ReadShort ();
					sbyte b9 = buffer.ReadSByte ();
					if (b9 == 1) {
						this.items.item1.properties = new EquipmentProperties ();
						this.items.item1.properties.atk = buffer.ReadDouble ();
						this.items.item1.properties.hp = buffer.ReadDouble ();
						this.items.item1.properties.doubleAtk = buffer.ReadDouble ();
						this.items.item1.properties.luckly = buffer.ReadDouble ();
						this.items.item1.properties.morale = buffer.ReadDouble ();
					}
					this.items.item1.sellGold = buffer.ReadInt ();
					this.items.item1.sellSliver = buffer.ReadInt ();
				}
				sbyte b10 = buffer.ReadSByte ();
				if (b10 == 1) {
					this.items.item2 = new EquipDetail ();
					this.items.item2.pId = buffer.ReadString ();
					this.items.item2.itemId = buffer.ReadInt ();
					this.items.item2.strengthenTimes = buffer.ReadShort ();
					sbyte b11 = buffer.ReadSByte ();
					if (b11 == 1) {
						this.items.item2.properties = new EquipmentProperties ();
						this.items.item2.properties.atk = buffer.ReadDouble ();
						this.items.item2.properties.hp = buffer.ReadDouble ();
						this.items.item2.properties.doubleAtk = buffer.ReadDouble ();
						this.items.item2.properties.luckly = buffer.ReadDouble ();
						this.items.item2.properties.morale = buffer.ReadDouble ();
					}
					this.items.item2.sellGold = buffer.ReadInt ();
					this.items.item2.sellSliver = buffer.ReadInt ();
				}
				sbyte b12 = buffer.ReadSByte ();
				if (b12 == 1) {
					this.items.item3 = new EquipDetail ();
					this.items.item3.pId = buffer.ReadString ();
					this.items.item3.itemId = buffer.ReadInt ();
					this.items.item3.strengthenTimes = buffer.ReadShort ();
					sbyte b13 = buffer.ReadSByte ();
					if (b13 == 1) {
						this.items.item3.properties = new EquipmentProperties ();
						this.items.item3.properties.atk = buffer.ReadDouble ();
						this.items.item3.properties.hp = buffer.ReadDouble ();
						this.items.item3.properties.doubleAtk = buffer.ReadDouble ();
						this.items.item3.properties.luckly = buffer.ReadDouble ();
						this.items.item3.properties.morale = buffer.ReadDouble ();
					}
					this.items.item3.sellGold = buffer.ReadInt ();
					this.items.item3.sellSliver = buffer.ReadInt ();
				}
				// fashionId is read only when the items block is present, after all four slot
				// flags have been consumed.
				this.items.fashionId = buffer.ReadInt ();
			}
			// The PvP block has the same layout as in SC_PVPInfo. A change to one must be mirrored
			// in the other to stay aligned with the stream.
			sbyte b14 = buffer.ReadSByte ();
			if (b14 == 1) {
				this.pvpInfo = new PVPInfo ();
				this.pvpInfo.pvpPoint = buffer.ReadInt ();
				this.pvpInfo.pvpTotal = buffer.ReadInt ();
				this.pvpInfo.pvpWin = buffer.ReadInt ();
				this.pvpInfo.pvpSuccessionMax = buffer.ReadInt ();
				this.pvpInfo.pvpSuccession = buffer.ReadInt ();
				// The record list is itself optional. When it is absent, pvprecordlist stays null
				// rather than becoming an empty array.
				sbyte b15 = buffer.ReadSByte ();
				if (b15 == 1) {
					this.pvpInfo.pvprecordlist = new PVPRecordList ();
					short num3 = buffer.ReadShort ();
					this.pvpInfo.pvprecordlist.pvprecordlist = new PVPRecordInfo[(int)num3];
					// Each record holds the player side (p-prefixed) followed by the target side
					// (t-prefixed), and each side is read in the same field order.
					for (short num4 = 0; num4 < num3; num4 += 1) {
						this.pvpInfo.pvprecordlist.pvprecordlist [(int)num4] = new PVPRecordInfo ();
						this.pvpInfo.pvprecordlist.pvprecordlist [(int)num4].result = buffer.ReadSByte ();
						this.pvpInfo.pvprecordlist.pvprecordlist [(int)num4].index = buffer.ReadInt ();
						this.pvpInfo.pvprecordlist.pvprecordlist [(int)num4].fighttime = buffer.ReadLong ();
						this.pvpInfo.pvprecordlist.pvprecordlist [(int)num4].playerid = buffer.ReadInt ();
						this.pvpInfo.pvprecordlist.pvprecordlist [(int)num4].pname = buffer.ReadString ();
						this.pvpInfo.pvprecordlist.pvprecordlist [(int)num4].piconid = buffer.ReadInt ();
						this.pvpInfo.pvprecordlist.pvprecordlist [(int)num4].punionname = buffer.ReadString ();
						this.pvpInfo.pvprecordlist.pvprecordlist [(int)num4].punionid = buffer.ReadInt ();
						this.pvpInfo.pvprecordlist.pvprecordlist [(int)num4].prankpoint = buffer.ReadInt ();
						this.pvpInfo.pvprecordlist.pvprecordlist [(int)num4].paddpoint = buffer.ReadInt ();
						this.pvpInfo.pvprecordlist.pvprecordlist [(int)num4].pstar = buffer.ReadInt ();
						this.pvpInfo.pvprecordlist.pvprecordlist [(int)num4].pskills = buffer.ReadString ();
						this.pvpInfo.pvprecordlist.pvprecordlist [(int)num4].pitems = buffer.ReadString ();
						this.pvpInfo.pvprecordlist.pvprecordlist [(int)num4].targetid = buffer.ReadInt ();
						this.pvpInfo.pvprecordlist.pvprecordlist [(int)num4].tname = buffer.ReadString ();
						this.pvpInfo.pvprecordlist.pvprecordlist [(int)num4].ticonid = buffer.ReadInt ();
						this.pvpInfo.pvprecordlist.pvprecordlist [(int)num4].tunionname = buffer.ReadString ();
						this.pvpInfo.pvprecordlist.pvprecordlist [(int)num4].tunionid = buffer.ReadInt ();
						this.pvpInfo.pvprecordlist.pvprecordlist [(int)num4].trankpoint = buffer.ReadInt ();
						this.pvpInfo.pvprecordlist.pvprecordlist [(int)num4].taddpoint = buffer.ReadInt ();
						this.pvpInfo.pvprecordlist.pvprecordlist [(int)num4].tstar = buffer.ReadInt ();
						this.pvpInfo.pvprecordlist.pvprecordlist [(int)num4].tskills = buffer.ReadString ();
						this.pvpInfo.pvprecordlist.pvprecordlist [(int)num4].titems = buffer.ReadString ();
					}
				}
			}
		}
	}
}
