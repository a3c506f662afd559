/*
 * Decodes a VIP function reply: a short result code, a type byte, then an optional VipInfo of
 * eighteen ints behind a presence byte. The VipInfo fields are read in the same order as in the
 * standalone VIP info reply, from remaining days through the unpunish count.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_VipFunction : IReadMessage
	{
		public short result;
		public sbyte type;
		public VipInfo vipInfo;
		public SC_VipFunction(OutStream buffer)
		{
			this.result = buffer.ReadShort();
			this.type = buffer.ReadSByte();
			// Any flag other than 1 leaves vipInfo null and ends the read, so no VIP fields are
			// consumed.
			sbyte isExist = buffer.ReadSByte();
			if (isExist == 1)
			{
				vipInfo = new VipInfo();
				vipInfo.vipReamainday = buffer.ReadInt();
				vipInfo.playerPvpCount = buffer.ReadInt();
				vipInfo.playerPveCount = buffer.ReadInt();
				vipInfo.viplevel = buffer.ReadInt();
				vipInfo.totalcharge = buffer.ReadInt();
				vipInfo.totallimit = buffer.ReadInt();
				vipInfo.viptype = buffer.ReadInt();
				vipInfo.vipprice = buffer.ReadInt();
				vipInfo.keepdays = buffer.ReadInt();
				vipInfo.returngold = buffer.ReadInt();
				vipInfo.powerlimitadd = buffer.ReadInt();
				vipInfo.powertimecut = buffer.ReadInt();
				vipInfo.freeboxcount = buffer.ReadInt();
				vipInfo.freeboxcd = buffer.ReadInt();
				vipInfo.missionboxcount = buffer.ReadInt();
				vipInfo.missionboxcd = buffer.ReadInt();
				vipInfo.pverelivecount = buffer.ReadInt();
				vipInfo.pvpunpunishcount = buffer.ReadInt();
			}
		}
	}
}
