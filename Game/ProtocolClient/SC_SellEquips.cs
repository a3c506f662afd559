/*
 * Decodes an equipment sell reply: a result byte, a short-prefixed list of bag index and count
 * pairs, then gold, sliver and version ints that are read only after the list ends.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_SellEquips : IReadMessage
	{
		public sbyte result;
		public SellItem[] items;
		public int gold;
		public int sliver;
		public int version;
		public SC_SellEquips(OutStream buffer)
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
		}
	}
}
