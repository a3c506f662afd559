/*
 * Decodes a stage-finish reply in one pass inside the constructor, assigning public fields in the
 * order their values arrive from the OutStream. Optional records are announced by a signed-byte
 * flag where only 1 means present, and each list is announced by a short element count. The Reward
 * layout is decoded twice: once for the top-level reward and again inside each StarReward entry.
 * That layout is two ints, a counted Item list, a counted EquipDetail list, then an int. Reads are
 * positional, so adding, removing or reordering one shifts every field decoded after it.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_FinishStage : IReadMessage
	{
		public sbyte result;
		public long instanceId;
		public int consumePower;
		/// <summary>
		/// Null when the sender's flag byte was not 1, whereas fullStarReward and starRewardList
		/// are assigned on every completed construction, possibly as empty arrays.
		/// </summary>
		public Reward reward;
		public Item[] fullStarReward;
		public sbyte star;
		public int stageId;
		public StarReward[] starRewardList;

		/// <summary>
		/// A caller gets the object only once every read below has finished; an exception thrown
		/// partway means no message is produced.
		/// </summary>
		public SC_FinishStage(OutStream buffer)
		{
			result = buffer.ReadSByte();
			instanceId = buffer.ReadLong();
			consumePower = buffer.ReadInt();
			// A flag of 0, or anything but 1, skips the whole Reward block, so the very next read
			// is the fullStarReward count.
			sbyte reward_state = buffer.ReadSByte();
			if (reward_state == 1) {
				reward = new Reward();
				reward.sliver = buffer.ReadInt();
				reward.exp = buffer.ReadInt();
				// The count is a signed short: 0 gives an empty array, not null, and a negative
				// value makes the array allocation throw OverflowException.
				short reward_items_size = buffer.ReadShort();
				reward.items = new Item[reward_items_size];
				// Each Item is five ints in fixed order; e.g. a count of 2 consumes ten ints
				// before the equipment count is read.
				for (short reward_items_i = 0; reward_items_i < reward_items_size; reward_items_i++) {
					reward.items[reward_items_i] = new Item();
					reward.items[reward_items_i].itemId = buffer.ReadInt();
					reward.items[reward_items_i].count = buffer.ReadInt();
					reward.items[reward_items_i].itemType = buffer.ReadInt();
					reward.items[reward_items_i].skillid = buffer.ReadInt();
					reward.items[reward_items_i].level = buffer.ReadInt();
				}
				short reward_equips_size = buffer.ReadShort();
				reward.equips = new EquipDetail[reward_equips_size];
				for (short reward_equips_i = 0; reward_equips_i < reward_equips_size; reward_equips_i++) {
					reward.equips[reward_equips_i] = new EquipDetail();
					reward.equips[reward_equips_i].pId = buffer.ReadString();
					reward.equips[reward_equips_i].itemId = buffer.ReadInt();
					reward.equips[reward_equips_i].strengthenTimes = buffer.ReadShort();
					// With flag 1, five doubles follow and are assigned to atk, hp, doubleAtk,
					// luckly and morale in that order; otherwise properties stays null and no
					// doubles are consumed.
					sbyte reward_equips_i_properties_state = buffer.ReadSByte();
					if (reward_equips_i_properties_state == 1) {
						reward.equips[reward_equips_i].properties = new EquipmentProperties();
						reward.equips[reward_equips_i].properties.atk = buffer.ReadDouble();
						reward.equips[reward_equips_i].properties.hp = buffer.ReadDouble();
						reward.equips[reward_equips_i].properties.doubleAtk = buffer.ReadDouble();
						reward.equips[reward_equips_i].properties.luckly = buffer.ReadDouble();
						reward.equips[reward_equips_i].properties.morale = buffer.ReadDouble();
					}
					// The two sell ints follow the optional properties, so they are read whether
					// or not properties were present.
					reward.equips[reward_equips_i].sellGold = buffer.ReadInt();
					reward.equips[reward_equips_i].sellSliver = buffer.ReadInt();
				}
				// gold is the last Reward field, after both lists, so it cannot be read alongside
				// sliver and exp without misaligning everything after it.
				reward.gold = buffer.ReadInt();
			}
			// Read regardless of the reward flag, using the same five-int Item layout.
			short fullStarReward_size = buffer.ReadShort();
			fullStarReward = new Item[fullStarReward_size];
			for (short fullStarReward_i = 0; fullStarReward_i < fullStarReward_size; fullStarReward_i++) {
				fullStarReward[fullStarReward_i] = new Item();
				fullStarReward[fullStarReward_i].itemId = buffer.ReadInt();
				fullStarReward[fullStarReward_i].count = buffer.ReadInt();
				fullStarReward[fullStarReward_i].itemType = buffer.ReadInt();
				fullStarReward[fullStarReward_i].skillid = buffer.ReadInt();
				fullStarReward[fullStarReward_i].level = buffer.ReadInt();
			}
			// The top-level star is one signed byte, while each StarReward entry below carries its
			// star as an int.
			star = buffer.ReadSByte();
			stageId = buffer.ReadInt();
			short starRewardList_size = buffer.ReadShort();
			starRewardList = new StarReward[starRewardList_size];
			// Example: a count of 3 yields three entries, each an int star plus an optional nested
			// Reward; an entry whose flag is not 1 keeps rewardItems null and the loop moves on to
			// the next star.
			for (short starRewardList_i = 0; starRewardList_i < starRewardList_size; starRewardList_i++) {
				starRewardList[starRewardList_i] = new StarReward();
				starRewardList[starRewardList_i].star = buffer.ReadInt();
				sbyte starRewardList_i_rewardItems_state = buffer.ReadSByte();
				if (starRewardList_i_rewardItems_state == 1) {
					starRewardList[starRewardList_i].rewardItems = new Reward();
					starRewardList[starRewardList_i].rewardItems.sliver = buffer.ReadInt();
					starRewardList[starRewardList_i].rewardItems.exp = buffer.ReadInt();
					// From here the nested Reward mirrors the top-level one field for field:
					// items, then equips with optional properties, then gold.
					short starRewardList_i_rewardItems_items_size = buffer.ReadShort();
					starRewardList[starRewardList_i].rewardItems.items = new Item[starRewardList_i_rewardItems_items_size];
					for (short starRewardList_i_rewardItems_items_i = 0; starRewardList_i_rewardItems_items_i < starRewardList_i_rewardItems_items_size; starRewardList_i_rewardItems_items_i++) {
						starRewardList[starRewardList_i].rewardItems.items[starRewardList_i_rewardItems_items_i] = new Item();
						starRewardList[starRewardList_i].rewardItems.items[starRewardList_i_rewardItems_items_i].itemId = buffer.ReadInt();
						starRewardList[starRewardList_i].rewardItems.items[starRewardList_i_rewardItems_items_i].count = buffer.ReadInt();
						starRewardList[starRewardList_i].rewardItems.items[starRewardList_i_rewardItems_items_i].itemType = buffer.ReadInt();
						starRewardList[starRewardList_i].rewardItems.items[starRewardList_i_rewardItems_items_i].skillid = buffer.ReadInt();
						starRewardList[starRewardList_i].rewardItems.items[starRewardList_i_rewardItems_items_i].level = buffer.ReadInt();
					}
					short starRewardList_i_rewardItems_equips_size = buffer.ReadShort();
					starRewardList[starRewardList_i].rewardItems.equips = new EquipDetail[starRewardList_i_rewardItems_equips_size];
					for (short starRewardList_i_rewardItems_equips_i = 0; starRewardList_i_rewardItems_equips_i < starRewardList_i_rewardItems_equips_size; starRewardList_i_rewardItems_equips_i++) {
						starRewardList[starRewardList_i].rewardItems.equips[starRewardList_i_rewardItems_equips_i] = new EquipDetail();
						starRewardList[starRewardList_i].rewardItems.equips[starRewardList_i_rewardItems_equips_i].pId = buffer.ReadString();
						starRewardList[starRewardList_i].rewardItems.equips[starRewardList_i_rewardItems_equips_i].itemId = buffer.ReadInt();
						starRewardList[starRewardList_i].rewardItems.equips[starRewardList_i_rewardItems_equips_i].strengthenTimes = buffer.ReadShort();
						// Same per-equipment rule as above: only flag 1 reads the five doubles.
						sbyte starRewardList_i_rewardItems_equips_i_properties_state = buffer.ReadSByte();
						if (starRewardList_i_rewardItems_equips_i_properties_state == 1) {
							starRewardList[starRewardList_i].rewardItems.equips[starRewardList_i_rewardItems_equips_i].properties = new EquipmentProperties();
							starRewardList[starRewardList_i].rewardItems.equips[starRewardList_i_rewardItems_equips_i].properties.atk = buffer.ReadDouble();
							starRewardList[starRewardList_i].rewardItems.equips[starRewardList_i_rewardItems_equips_i].properties.hp = buffer.ReadDouble();
							starRewardList[starRewardList_i].rewardItems.equips[starRewardList_i_rewardItems_equips_i].properties.doubleAtk = buffer.ReadDouble();
							starRewardList[starRewardList_i].rewardItems.equips[starRewardList_i_rewardItems_equips_i].properties.luckly = buffer.ReadDouble();
							starRewardList[starRewardList_i].rewardItems.equips[starRewardList_i_rewardItems_equips_i].properties.morale = buffer.ReadDouble();
						}
						starRewardList[starRewardList_i].rewardItems.equips[starRewardList_i_rewardItems_equips_i].sellGold = buffer.ReadInt();
						starRewardList[starRewardList_i].rewardItems.equips[starRewardList_i_rewardItems_equips_i].sellSliver = buffer.ReadInt();
					}
					// Closes the nested Reward, read only for entries whose rewardItems flag was
					// 1.
					starRewardList[starRewardList_i].rewardItems.gold = buffer.ReadInt();
				}
			}
		}
	}
}
