/*
 * Decodes a player detail reply: a result code followed by three optional sections, each with its
 * own flag byte, namely PlayerInfo, the equipped item details and PVPInfo. Inside them, further
 * flags guard nested objects (the role, each skill, the property blocks, each of four equipment
 * slots and its properties, and the record list), and short counts lead the skill-slot and record
 * arrays. Reading is purely sequential: a skipped section consumes only its flag byte, and each
 * later section is read correctly only if the earlier ones were read to their exact length.
 */
using VALBEZA;


namespace ProtocolClient
{
	public class SC_PlayerDetail : IReadMessage
	{
		public sbyte result;

		public PlayerInfo info;

		public PlayerAvatarItemDetails items;

		public PVPInfo pvpInfo;

		public SC_PlayerDetail (OutStream buffer)
		{
			this.result = buffer.ReadSByte ();
			// A value other than 1 leaves info null and moves straight to the items flag, without
			// consuming anything inside PlayerInfo.
			sbyte info_null = buffer.ReadSByte ();
			if (info_null == 1) {
				this.info = new PlayerInfo ();
				// The role block is optional inside info; when it is absent, fashionId is the next
				// value read.
				sbyte info_role_null = buffer.ReadSByte ();
				if (info_role_null == 1) {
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
				// Each slot reads an sbyte index, a bool, a short and then its own skill flag, so
				// a slot's size depends on whether a skill is attached; a count of 0 gives an
				// empty array.
				short info_skills_length = buffer.ReadShort ();
				this.info.skills = new SkillSlot [info_skills_length];
				for (short i = 0; i < info_skills_length; i += 1) {
					this.info.skills [i] = new SkillSlot ();
					this.info.skills [i].slotIndex = buffer.ReadSByte ();
					this.info.skills [i].locked = buffer.ReadBool ();
					this.info.skills [i].unlockLevel = buffer.ReadShort ();
					sbyte info_skills_skill_null = buffer.ReadSByte ();
					// An empty slot leaves skill null; the id and level ints are read only when
					// the flag is 1.
					if (info_skills_skill_null == 1) {
						this.info.skills [i].skill = new Skill ();
						this.info.skills [i].skill.skillId = buffer.ReadInt ();
						this.info.skills [i].skill.skillLevel = buffer.ReadInt ();
					}
				}
				// When present, seven values follow: six doubles, then the int ab, in that order.
				sbyte info_properties_null = buffer.ReadSByte ();
				if (info_properties_null == 1) {
					this.info.properties = new PlayerProperties ();
					this.info.properties.powerRecover = buffer.ReadDouble ();
					this.info.properties.atk = buffer.ReadDouble ();
					this.info.properties.hp = buffer.ReadDouble ();
					this.info.properties.doubleAtk = buffer.ReadDouble ();
					this.info.properties.morale = buffer.ReadDouble ();
					this.info.properties.sta = buffer.ReadDouble ();
					this.info.properties.ab = buffer.ReadInt ();
				}
				// vipLevel is read whether or not role, skills or properties were present, so it
				// ends every info section that is sent.
				this.info.vipLevel = buffer.ReadSByte ();
			}
			// Each of the four slots, item0 to item3, is decoded the same way: its own flag, then
			// pId, itemId, strengthenTimes, an optional five-double property block and two sell
			// prices. fashionId comes last, whichever slots were filled.
			sbyte items_null = buffer.ReadSByte ();
			if (items_null == 1) {
				this.items = new PlayerAvatarItemDetails ();
				sbyte items_item0_null = buffer.ReadSByte ();
				// A slot flag other than 1 leaves that item field null and moves directly to the
				// next slot's flag.
				if (items_item0_null == 1) {
					this.items.item0 = new EquipDetail ();
					this.items.item0.pId = buffer.ReadString ();
					this.items.item0.itemId = buffer.ReadInt ();
					this.items.item0.strengthenTimes = buffer.ReadShort ();
					// Properties are optional for each item; when the flag is not 1, sellGold is
					// the next value read.
					sbyte items_item0_properties_null = buffer.ReadSByte ();
					if (items_item0_properties_null == 1) {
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
				sbyte items_item1_null = buffer.ReadSByte ();
				if (items_item1_null == 1) {
					this.items.item1 = new EquipDetail ();
					this.items.item1.pId = buffer.ReadString ();
					this.items.item1.itemId = buffer.ReadInt ();
					this.items.item1.strengthenTimes = buffer.ReadShort ();
					sbyte items_item1_properties_null = buffer.ReadSByte ();
					if (items_item1_properties_null == 1) {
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
				sbyte items_item2_null = buffer.ReadSByte ();
				if (items_item2_null == 1) {
					this.items.item2 = new EquipDetail ();
					this.items.item2.pId = buffer.ReadString ();
					this.items.item2.itemId = buffer.ReadInt ();
					this.items.item2.strengthenTimes = buffer.ReadShort ();
					sbyte items_item2_properties_null = buffer.ReadSByte ();
					if (items_item2_properties_null == 1) {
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
				sbyte items_item3_null = buffer.ReadSByte ();
				if (items_item3_null == 1) {
					this.items.item3 = new EquipDetail ();
					this.items.item3.pId = buffer.ReadString ();
					this.items.item3.itemId = buffer.ReadInt ();
					this.items.item3.strengthenTimes = buffer.ReadShort ();
					sbyte items_item3_properties_null = buffer.ReadSByte ();
					if (items_item3_properties_null == 1) {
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
				// This fashionId belongs to the items section and is separate from info.fashionId;
				// each is read only when its own section is present.
				this.items.fashionId = buffer.ReadInt ();
			}
			// Uses the same layout that SC_PVPInfo reads after its player id: five ints, then an
			// optional record list led by a short count, with 23 values in each record.
			sbyte pvpInfo_null = buffer.ReadSByte ();
			if (pvpInfo_null == 1) {
				this.pvpInfo = new PVPInfo ();
				this.pvpInfo.pvpPoint = buffer.ReadInt ();
				this.pvpInfo.pvpTotal = buffer.ReadInt ();
				this.pvpInfo.pvpWin = buffer.ReadInt ();
				this.pvpInfo.pvpSuccessionMax = buffer.ReadInt ();
				this.pvpInfo.pvpSuccession = buffer.ReadInt ();
				sbyte pvpInfo_pvprecordlist_null = buffer.ReadSByte ();
				// If the flag is not 1, pvprecordlist stays null even though pvpInfo exists.
				if (pvpInfo_pvprecordlist_null == 1) {
					this.pvpInfo.pvprecordlist = new PVPRecordList ();
					// A zero count gives an empty array; the short count caps the list at 32767
					// records.
					short pvpInfo_pvprecordlist_pvprecordlist_length = buffer.ReadShort ();
					this.pvpInfo.pvprecordlist.pvprecordlist = new PVPRecordInfo[pvpInfo_pvprecordlist_pvprecordlist_length];
					for (short i = 0; i < pvpInfo_pvprecordlist_pvprecordlist_length; i += 1) {
						this.pvpInfo.pvprecordlist.pvprecordlist [i] = new PVPRecordInfo ();
						// Each record reads its p-prefixed fields, then its t-prefixed fields;
						// changing any width here misaligns every following record.
						this.pvpInfo.pvprecordlist.pvprecordlist [i].result = buffer.ReadSByte ();
						this.pvpInfo.pvprecordlist.pvprecordlist [i].index = buffer.ReadInt ();
						this.pvpInfo.pvprecordlist.pvprecordlist [i].fighttime = buffer.ReadLong ();
						this.pvpInfo.pvprecordlist.pvprecordlist [i].playerid = buffer.ReadInt ();
						this.pvpInfo.pvprecordlist.pvprecordlist [i].pname = buffer.ReadString ();
						this.pvpInfo.pvprecordlist.pvprecordlist [i].piconid = buffer.ReadInt ();
						this.pvpInfo.pvprecordlist.pvprecordlist [i].punionname = buffer.ReadString ();
						this.pvpInfo.pvprecordlist.pvprecordlist [i].punionid = buffer.ReadInt ();
						this.pvpInfo.pvprecordlist.pvprecordlist [i].prankpoint = buffer.ReadInt ();
						this.pvpInfo.pvprecordlist.pvprecordlist [i].paddpoint = buffer.ReadInt ();
						this.pvpInfo.pvprecordlist.pvprecordlist [i].pstar = buffer.ReadInt ();
						this.pvpInfo.pvprecordlist.pvprecordlist [i].pskills = buffer.ReadString ();
						this.pvpInfo.pvprecordlist.pvprecordlist [i].pitems = buffer.ReadString ();
						this.pvpInfo.pvprecordlist.pvprecordlist [i].targetid = buffer.ReadInt ();
						this.pvpInfo.pvprecordlist.pvprecordlist [i].tname = buffer.ReadString ();
						this.pvpInfo.pvprecordlist.pvprecordlist [i].ticonid = buffer.ReadInt ();
						this.pvpInfo.pvprecordlist.pvprecordlist [i].tunionname = buffer.ReadString ();
						this.pvpInfo.pvprecordlist.pvprecordlist [i].tunionid = buffer.ReadInt ();
						this.pvpInfo.pvprecordlist.pvprecordlist [i].trankpoint = buffer.ReadInt ();
						this.pvpInfo.pvprecordlist.pvprecordlist [i].taddpoint = buffer.ReadInt ();
						this.pvpInfo.pvprecordlist.pvprecordlist [i].tstar = buffer.ReadInt ();
						this.pvpInfo.pvprecordlist.pvprecordlist [i].tskills = buffer.ReadString ();
						this.pvpInfo.pvprecordlist.pvprecordlist [i].titems = buffer.ReadString ();
					}
				}
			}
		}
	}
}
