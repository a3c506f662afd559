/*
 * Decodes a standalone LotteryInfo snapshot from one presence byte. When that byte equals 1, a
 * player id, three long finish times, six int prices, an int count and three signed-byte counters
 * follow in that order; otherwise lotteryInfo stays null and nothing more is read.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_RollLotteryInfo : IReadMessage
	{
		public LotteryInfo lotteryInfo;
		public SC_RollLotteryInfo(OutStream buffer)
		{
			sbyte isExist = buffer.ReadSByte();
			if (isExist == 1)
			{
				lotteryInfo = new LotteryInfo();
				lotteryInfo.playerId = buffer.ReadInt();
				lotteryInfo.silverFinishTime = buffer.ReadLong();
				lotteryInfo.goldFinishTime = buffer.ReadLong();
				lotteryInfo.goldboxFinishTime = buffer.ReadLong();
				lotteryInfo.goldPrice1 = buffer.ReadInt();
				lotteryInfo.goldPrice2 = buffer.ReadInt();
				lotteryInfo.goldPrice3 = buffer.ReadInt();
				lotteryInfo.goldPrice4 = buffer.ReadInt();
				lotteryInfo.goldPrice5 = buffer.ReadInt();
				lotteryInfo.goldPrice6 = buffer.ReadInt();
				lotteryInfo.goldmissionCount = buffer.ReadInt();
				lotteryInfo.goldboxcount = buffer.ReadSByte();
				lotteryInfo.skillRemainCount = buffer.ReadSByte();
				lotteryInfo.equipRemainCount = buffer.ReadSByte();
			}
		}
	}
}
