/*
 * Decodes a use-item reply: a result byte, a version int, a short-prefixed list of four-int
 * BagItem records, then bagIndex and count ints. Those two ints come after the list, so every list
 * entry must be read before them.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_UseBagItem : IReadMessage
	{
		public sbyte result;
		public int version;
		public BagItem[] items;
		public int bagIndex;
		public int count;
		public SC_UseBagItem(OutStream buffer)
		{
			this.result = buffer.ReadSByte();
			this.version = buffer.ReadInt();
			short itemsLen = buffer.ReadShort();
			this.items = new BagItem[itemsLen];
			for (short i = 0; i < itemsLen; i++)
			{
				this.items[i] = new BagItem();
				this.items[i].bagIndex = buffer.ReadInt();
				this.items[i].itemId = buffer.ReadInt();
				this.items[i].count = buffer.ReadInt();
				this.items[i].targetId = buffer.ReadInt();
			}
			this.bagIndex = buffer.ReadInt();
			this.count = buffer.ReadInt();
		}
	}
}
