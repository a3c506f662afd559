using VALBEZA;


namespace ProtocolClient
{
	/// <summary>
	/// Decodes a lottery result: the optional reward won, then the full item list.
	/// </summary>
	public class SC_PvPLottery : IReadMessage
	{
		public sbyte result;

		public Reward reward;

		public Item[] all;

		public SC_PvPLottery (OutStream buffer)
		{
			this.result = buffer.ReadSByte ();
			sbyte b = buffer.ReadSByte ();
			if (b == 1) {
				this.reward = new Reward ();
				this.reward.sliver = buffer.ReadInt ();
				this.reward.exp = buffer.ReadInt ();
				// Items and equips are two separate counted lists read one after the other. gold
				// comes after both.
				short num = buffer.ReadShort ();
				this.reward.items = new Item[(int)num];
				for (short num2 = 0; num2 < num; num2 += 1) {
					this.reward.items [(int)num2] = new Item ();
					this.reward.items [(int)num2].itemId = buffer.ReadInt ();
					this.reward.items [(int)num2].count = buffer.ReadInt ();
					this.reward.items [(int)num2].itemType = buffer.ReadInt ();
					this.reward.items [(int)num2].skillid = buffer.ReadInt ();
					this.reward.items [(int)num2].level = buffer.ReadInt ();
				}
				short num3 = buffer.ReadShort ();
				this.reward.equips = new EquipDetail[(int)num3];
				for (short num4 = 0; num4 < num3; num4 += 1) {
					this.reward.equips [(int)num4] = new EquipDetail ();
					this.reward.equips [(int)num4].pId = buffer.ReadString ();
					this.reward.equips [(int)num4].itemId = buffer.ReadInt ();
					this.reward.equips [(int)num4].strengthenTimes = buffer.ReadShort ();
					// Equip stats are optional. Sell prices are read even when no stats are
					// present.
					sbyte b2 = buffer.ReadSByte ();
					if (b2 == 1) {
						this.reward.equips [(int)num4].properties = new EquipmentProperties ();
						this.reward.equips [(int)num4].properties.atk = buffer.ReadDouble ();
						this.reward.equips [(int)num4].properties.hp = buffer.ReadDouble ();
						this.reward.equips [(int)num4].properties.doubleAtk = buffer.ReadDouble ();
						this.reward.equips [(int)num4].properties.luckly = buffer.ReadDouble ();
						this.reward.equips [(int)num4].properties.morale = buffer.ReadDouble ();
					}
					this.reward.equips [(int)num4].sellGold = buffer.ReadInt ();
					this.reward.equips [(int)num4].sellSliver = buffer.ReadInt ();
				}
				this.reward.gold = buffer.ReadInt ();
			}
			// The all list is read even when reward is absent, so its count always follows the
			// reward flag.
			short num5 = buffer.ReadShort ();
			this.all = new Item[(int)num5];
			for (short num6 = 0; num6 < num5; num6 += 1) {
				this.all [(int)num6] = new Item ();
				this.all [(int)num6].itemId = buffer.ReadInt ();
				this.all [(int)num6].count = buffer.ReadInt ();
				this.all [(int)num6].itemType = buffer.ReadInt ();
				this.all [(int)num6].skillid = buffer.ReadInt ();
				this.all [(int)num6].level = buffer.ReadInt ();
			}
		}
	}
}
