/*
 * Decodes a soul box roll reply with the same leading layout as the lottery roll reply: short
 * result, sbyte type, long remaining time, then an optional Reward. It differs only in the
 * trailing optional block, a SoulBoxInfo of three ints and two strings. Reads follow wire order
 * exactly, and each optional block is gated by a presence byte equal to 1; otherwise the field
 * stays null.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_RollSoulBox : IReadMessage
	{
		public short result;
		public sbyte type;
		public long remainTime;
		public Reward reward;
		public SoulBoxInfo soulBoxInfo;
		public SC_RollSoulBox(OutStream buffer)
		{
			this.result = buffer.ReadShort();
			this.type = buffer.ReadSByte();
			this.remainTime = buffer.ReadLong();
			sbyte isExistForReward = buffer.ReadSByte();
			if (isExistForReward == 1)
			{
				this.reward = new Reward();
				this.reward.sliver = buffer.ReadInt();
				this.reward.exp = buffer.ReadInt();
				// Item and equipment counts are shorts, so each list holds at most 32767 entries,
				// and the equipment length is read only after all item records.
				short itemsLen = buffer.ReadShort();
				this.reward.items = new Item[itemsLen];
				for (short i = 0; i < itemsLen; i++)
				{
					this.reward.items[i] = new Item();
					this.reward.items[i].itemId = buffer.ReadInt();
					this.reward.items[i].count = buffer.ReadInt();
					this.reward.items[i].itemType = buffer.ReadInt();
					this.reward.items[i].skillid = buffer.ReadInt();
					this.reward.items[i].level = buffer.ReadInt();
				}
				short equipsLen = buffer.ReadShort();
				this.reward.equips = new EquipDetail[equipsLen];
				for (short i = 0; i < equipsLen; i++)
				{
					this.reward.equips[i] = new EquipDetail();
					this.reward.equips[i].pId = buffer.ReadString();
					this.reward.equips[i].itemId = buffer.ReadInt();
					this.reward.equips[i].strengthenTimes = buffer.ReadShort();
					sbyte isExistFor0 = buffer.ReadSByte();
					if (isExistFor0 == 1)
					{
						this.reward.equips[i].properties = new EquipmentProperties();
						this.reward.equips[i].properties.atk = buffer.ReadDouble();
						this.reward.equips[i].properties.hp = buffer.ReadDouble();
						this.reward.equips[i].properties.doubleAtk = buffer.ReadDouble();
						this.reward.equips[i].properties.luckly = buffer.ReadDouble();
						this.reward.equips[i].properties.morale = buffer.ReadDouble();
					}
					this.reward.equips[i].sellGold = buffer.ReadInt();
					this.reward.equips[i].sellSliver = buffer.ReadInt();
				}
				this.reward.gold = buffer.ReadInt();
			}
			// On the wire this flag comes after gold when a reward was present, otherwise right
			// after remainTime.
			sbyte isExistForSoulBoxInfo = buffer.ReadSByte();
			if (isExistForSoulBoxInfo == 1)
			{
				this.soulBoxInfo = new SoulBoxInfo();
				this.soulBoxInfo.soulId = buffer.ReadInt();
				this.soulBoxInfo.soulCount = buffer.ReadInt();
				this.soulBoxInfo.soulPrice = buffer.ReadInt();
				this.soulBoxInfo.mainDrop = buffer.ReadString();
				this.soulBoxInfo.secDrop = buffer.ReadString();
			}
		}
	}
}
