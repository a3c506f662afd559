/*
 * Decodes forge details: a result byte, the target item id, and a short-prefixed list of ForgeItem
 * records, each holding item id, required and has counts. Sliver, gold and a bool available flag
 * are read after the list.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_ShowForgeDetail : IReadMessage
	{
		public sbyte result;
		public int itemId;
		public ForgeItem[] items;
		public int sliver;
		public int gold;
		public bool available;
		public SC_ShowForgeDetail(OutStream buffer)
		{
			this.result = buffer.ReadSByte();
			this.itemId = buffer.ReadInt();
			short itemsLen = buffer.ReadShort();
			this.items = new ForgeItem[itemsLen];
			for (short i = 0; i < itemsLen; i++)
			{
				this.items[i] = new ForgeItem();
				this.items[i].itemId = buffer.ReadInt();
				this.items[i].required = buffer.ReadInt();
				this.items[i].has = buffer.ReadInt();
			}
			this.sliver = buffer.ReadInt();
			this.gold = buffer.ReadInt();
			this.available = buffer.ReadBool();
		}
	}
}
