/*
 * Decodes an item sell reply laid out like the equipment sell reply, followed by a second
 * short-prefixed list of BagItem records. The version int sits between the two lists, so it must
 * be read before listLen.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_SellItems : IReadMessage
	{
		public sbyte result;
		public SellItem[] items;
		public int gold;
		public int sliver;
		public int version;
		public BagItem[] list;
		public SC_SellItems(OutStream buffer)
		{
			this.result = buffer.ReadSByte();
			short itemsLen = buffer.ReadShort();
			this.items = new SellItem[itemsLen];
			for (short i = 0; i < itemsLen; i++)
			{
				this.items[i] = new SellItem();
				this.items[i].bagIndex = buffer.ReadInt();
				this.items[i].count = buffer.ReadInt();
			}
			this.gold = buffer.ReadInt();
			this.sliver = buffer.ReadInt();
			this.version = buffer.ReadInt();
			// Each BagItem is four ints in this order: bag index, item id, count, target id.
			short listLen = buffer.ReadShort();
			this.list = new BagItem[listLen];
			for (short i = 0; i < listLen; i++)
			{
				this.list[i] = new BagItem();
				this.list[i].bagIndex = buffer.ReadInt();
				this.list[i].itemId = buffer.ReadInt();
				this.list[i].count = buffer.ReadInt();
				this.list[i].targetId = buffer.ReadInt();
			}
		}
	}
}
