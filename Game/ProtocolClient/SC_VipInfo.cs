/*
 * Decodes a standalone VipInfo from a presence byte. When that byte equals 1, eighteen ints
 * follow, from remaining VIP days through the PvE revive and PvP unpunish counts, in the same
 * order as in the VIP function reply. Any other flag leaves vipInfo null and nothing further is
 * read.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_VipInfo : IReadMessage
	{
		public VipInfo vipInfo;
		public SC_VipInfo(OutStream buffer)
		{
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
