/*
 * Decodes a server reply to a lottery roll from an OutStream: a short result code, a type byte and
 * a long remaining time, then an optional Reward and an optional LotteryInfo, each preceded by its
 * own presence byte. Every field is read once in wire order, so the sequence of Read calls must
 * match the sender exactly. Reading one field too many or too few shifts every later value. An
 * absent block leaves its field null.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_RollLottery : IReadMessage
	{
		public short result;
		public sbyte type;
		public long remainTime;
		public Reward reward;
		public LotteryInfo lotteryInfo;
		public SC_RollLottery(OutStream buffer)
		{
			this.result = buffer.ReadShort();
			this.type = buffer.ReadSByte();
			this.remainTime = buffer.ReadLong();
			// A flag of exactly 1 means a Reward follows; any other value skips the whole block
			// and reward stays null.
			sbyte isExistForReward = buffer.ReadSByte();
			if (isExistForReward == 1)
			{
				this.reward = new Reward();
				this.reward.sliver = buffer.ReadInt();
				this.reward.exp = buffer.ReadInt();
				// Count-prefixed list: a short length, then that many five-int item records; a
				// length of 0 yields an empty array and no reads in the loop.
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
					// Each equipment entry carries its own presence flag for properties. When it
					// is not 1 the five doubles are absent and reading resumes with sellGold.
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
			// This flag is read only after the whole Reward block, so on the wire it sits after
			// gold, or directly after remainTime when no reward was sent.
			sbyte isExistForLotteryInfo = buffer.ReadSByte();
			if (isExistForLotteryInfo == 1)
			{
				this.lotteryInfo = new LotteryInfo();
				this.lotteryInfo.playerId = buffer.ReadInt();
				this.lotteryInfo.silverFinishTime = buffer.ReadLong();
				this.lotteryInfo.goldFinishTime = buffer.ReadLong();
				this.lotteryInfo.goldboxFinishTime = buffer.ReadLong();
				this.lotteryInfo.goldPrice1 = buffer.ReadInt();
				this.lotteryInfo.goldPrice2 = buffer.ReadInt();
				this.lotteryInfo.goldPrice3 = buffer.ReadInt();
				this.lotteryInfo.goldPrice4 = buffer.ReadInt();
				this.lotteryInfo.goldPrice5 = buffer.ReadInt();
				this.lotteryInfo.goldPrice6 = buffer.ReadInt();
				this.lotteryInfo.goldmissionCount = buffer.ReadInt();
				this.lotteryInfo.goldboxcount = buffer.ReadSByte();
				this.lotteryInfo.skillRemainCount = buffer.ReadSByte();
				this.lotteryInfo.equipRemainCount = buffer.ReadSByte();
			}
		}
	}
}
