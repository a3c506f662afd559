/*
 * Decodes type and result bytes, then an optional Item of five ints (id, count, type, skill id,
 * level). The Item is read only when the presence byte equals 1; otherwise StrengthenItem stays
 * null.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_StrengthenLevel : IReadMessage
	{
		public sbyte type;
		public sbyte result;
		public Item StrengthenItem;
		public SC_StrengthenLevel(OutStream buffer)
		{
			this.type = buffer.ReadSByte();
			this.result = buffer.ReadSByte();
			sbyte isExist = buffer.ReadSByte();
			if (isExist == 1)
			{
				this.StrengthenItem = new Item();
				this.StrengthenItem.itemId = buffer.ReadInt();
				this.StrengthenItem.count = buffer.ReadInt();
				this.StrengthenItem.itemType = buffer.ReadInt();
				this.StrengthenItem.skillid = buffer.ReadInt();
				this.StrengthenItem.level = buffer.ReadInt();
			}
		}
	}
}
