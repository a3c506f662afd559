/*
 * Decodes an equipment strengthen reply: a result byte, then an optional EquipDetail behind a
 * presence byte.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_StrengthenEquip : IReadMessage
	{
		public sbyte result;
		public EquipDetail detail;
		public SC_StrengthenEquip(OutStream buffer)
		{
			this.result = buffer.ReadSByte();
			sbyte isExist = buffer.ReadSByte();
			if (isExist == 1)
			{
				this.detail = new EquipDetail();
				this.detail.pId = buffer.ReadString();
				this.detail.itemId = buffer.ReadInt();
				this.detail.strengthenTimes = buffer.ReadShort();
				// A nested flag gates the five property doubles. sellGold and sellSliver are read
				// either way, so an EquipDetail can have null properties and still carry sell
				// prices.
				sbyte isExistFor0 = buffer.ReadSByte();
				if (isExistFor0 == 1)
				{
					this.detail.properties = new EquipmentProperties();
					this.detail.properties.atk = buffer.ReadDouble();
					this.detail.properties.hp = buffer.ReadDouble();
					this.detail.properties.doubleAtk = buffer.ReadDouble();
					this.detail.properties.luckly = buffer.ReadDouble();
					this.detail.properties.morale = buffer.ReadDouble();
				}
				this.detail.sellGold = buffer.ReadInt();
				this.detail.sellSliver = buffer.ReadInt();
			}
		}
	}
}
