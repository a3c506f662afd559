/*
 * Decodes a synthesis reply: a result byte, a bool one-key flag, item id and version ints, then a
 * short-prefixed list of BagItem records of four ints each. The list comes last, so its length
 * fixes how many further reads happen.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_SynthesisItem : IReadMessage
	{
		public sbyte result;
		public bool oneKey;
		public int itemId;
		public int version;
		public BagItem[] items;
		public SC_SynthesisItem(OutStream buffer)
		{
			this.result = buffer.ReadSByte();
			this.oneKey = buffer.ReadBool();
			this.itemId = buffer.ReadInt();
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
		}
	}
}
