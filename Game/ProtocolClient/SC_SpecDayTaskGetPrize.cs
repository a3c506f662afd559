/*
 * Decodes a prize claim reply: a result byte, an int score, then an optional Reward in the same
 * layout as the roll replies, with no block after it. When the reward flag is not 1, nothing past
 * it is read and reward stays null.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_SpecDayTaskGetPrize : IReadMessage
	{
		public sbyte result;
		public int score;
		public Reward reward;
		public SC_SpecDayTaskGetPrize(OutStream buffer)
		{
			this.result = buffer.ReadSByte();
			this.score = buffer.ReadInt();
			sbyte isExistForReward = buffer.ReadSByte();
			if (isExistForReward == 1)
			{
				this.reward = new Reward();
				this.reward.sliver = buffer.ReadInt();
				this.reward.exp = buffer.ReadInt();
				// Within the reward, sliver and exp come before the item list, and gold comes
				// last, after the equipment list.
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
					// Per-equipment properties flag: when it is 1, five doubles follow before the
					// two sell price ints; otherwise those ints follow directly.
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
		}
	}
}
