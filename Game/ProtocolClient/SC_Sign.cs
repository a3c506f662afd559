/*
 * Decodes a sign reply: type and result bytes, three ints for sign type, month and days, then an
 * optional Item reward behind a presence byte. signReward stays null unless that byte equals 1.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_Sign : IReadMessage
	{
		public sbyte type;
		public sbyte result;
		public int signType;
		public int month;
		public int days;
		public Item signReward;
		public SC_Sign(OutStream buffer)
		{
			this.type = buffer.ReadSByte();
			this.result = buffer.ReadSByte();
			this.signType = buffer.ReadInt();
			this.month = buffer.ReadInt();
			this.days = buffer.ReadInt();
			sbyte isExist = buffer.ReadSByte();
			if (isExist == 1)
			{
				this.signReward = new Item();
				this.signReward.itemId = buffer.ReadInt();
				this.signReward.count = buffer.ReadInt();
				this.signReward.itemType = buffer.ReadInt();
				this.signReward.skillid = buffer.ReadInt();
				this.signReward.level = buffer.ReadInt();
			}
		}
	}
}
