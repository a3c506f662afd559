/*
 * Decodes type and result bytes followed by an optional five-int Item in vipItems, which stays
 * null unless the presence byte equals 1.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_VIPGold : IReadMessage
	{
		public sbyte type;
		public sbyte result;
		public Item vipItems;
		public SC_VIPGold(OutStream buffer)
		{
			this.type = buffer.ReadSByte();
			this.result = buffer.ReadSByte();
			sbyte isExist = buffer.ReadSByte();
			if (isExist == 1)
			{
				this.vipItems = new Item();
				this.vipItems.itemId = buffer.ReadInt();
				this.vipItems.count = buffer.ReadInt();
				this.vipItems.itemType = buffer.ReadInt();
				this.vipItems.skillid = buffer.ReadInt();
				this.vipItems.level = buffer.ReadInt();
			}
		}
	}
}
