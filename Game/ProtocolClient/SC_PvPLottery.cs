/*
 * Decodes a lottery reply: an sbyte result, an optional Reward, then a short-counted list of Item
 * entries that is read whether or not a reward was sent. The reward holds sliver and exp ints, two
 * counted lists (items and equipment details) and a trailing gold int, so gold is reached only
 * after both lists have been read.
 */
using VALBEZA;


namespace ProtocolClient
{
	public class SC_PvPLottery : IReadMessage
	{
		public sbyte result;

		public Reward reward;

		public Item[] all;

		public SC_PvPLottery (OutStream buffer)
		{
			this.result = buffer.ReadSByte ();
			sbyte reward_null = buffer.ReadSByte ();
			if (reward_null == 1) {
				this.reward = new Reward ();
				this.reward.sliver = buffer.ReadInt ();
				this.reward.exp = buffer.ReadInt ();
				// Each Item is five ints; the all list below reuses the same five-int layout.
				short reward_items_length = buffer.ReadShort ();
				this.reward.items = new Item[reward_items_length];
				for (short i = 0; i < reward_items_length; i += 1) {
					this.reward.items [i] = new Item ();
					this.reward.items [i].itemId = buffer.ReadInt ();
					this.reward.items [i].count = buffer.ReadInt ();
					this.reward.items [i].itemType = buffer.ReadInt ();
					this.reward.items [i].skillid = buffer.ReadInt ();
					this.reward.items [i].level = buffer.ReadInt ();
				}
				short reward_equips_length = buffer.ReadShort ();
				this.reward.equips = new EquipDetail[reward_equips_length];
				for (short i = 0; i < reward_equips_length; i += 1) {
					this.reward.equips [i] = new EquipDetail ();
					this.reward.equips [i].pId = buffer.ReadString ();
					this.reward.equips [i].itemId = buffer.ReadInt ();
					this.reward.equips [i].strengthenTimes = buffer.ReadShort ();
					// Each equipment entry has its own property flag; when it is not 1, properties
					// stays null and sellGold is read next.
					sbyte reward_equips_properties_null = buffer.ReadSByte ();
					if (reward_equips_properties_null == 1) {
						this.reward.equips [i].properties = new EquipmentProperties ();
						this.reward.equips [i].properties.atk = buffer.ReadDouble ();
						this.reward.equips [i].properties.hp = buffer.ReadDouble ();
						this.reward.equips [i].properties.doubleAtk = buffer.ReadDouble ();
						this.reward.equips [i].properties.luckly = buffer.ReadDouble ();
						this.reward.equips [i].properties.morale = buffer.ReadDouble ();
					}
					this.reward.equips [i].sellGold = buffer.ReadInt ();
					this.reward.equips [i].sellSliver = buffer.ReadInt ();
				}
				this.reward.gold = buffer.ReadInt ();
			}
			// This count comes after the reward section, or right after the reward flag when no
			// reward was sent; a zero count gives an empty array.
			short all_length = buffer.ReadShort ();
			this.all = new Item[all_length];
			for (short i = 0; i < all_length; i += 1) {
				this.all [i] = new Item ();
				this.all [i].itemId = buffer.ReadInt ();
				this.all [i].count = buffer.ReadInt ();
				this.all [i].itemType = buffer.ReadInt ();
				this.all [i].skillid = buffer.ReadInt ();
				this.all [i].level = buffer.ReadInt ();
			}
		}
	}
}
