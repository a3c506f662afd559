/*
 * Decodes a single optional Damage record of six fields.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_GameDamage : IReadMessage
	{
		public Damage damage;

		public SC_GameDamage(OutStream buffer)
		{
			// Only flag 1 creates damage; otherwise it stays null and nothing else is read.
			sbyte damage_state = buffer.ReadSByte();
			if (damage_state == 1) {
				damage = new Damage();
				damage.playerId = buffer.ReadInt();
				damage.type = buffer.ReadSByte();
				damage.damageValue = buffer.ReadInt();
				damage.remainHP = buffer.ReadInt();
				damage.sourceId = buffer.ReadInt();
				damage.sourcePlayerId = buffer.ReadInt();
			}
		}
	}
}
