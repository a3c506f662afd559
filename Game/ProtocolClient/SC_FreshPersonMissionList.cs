/*
 * Decodes a fresh-person mission list reply with the same layout as SC_FreshPersonMission: type
 * and result bytes, then counted FreshMissionReward records.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_FreshPersonMissionList : IReadMessage
	{
		public sbyte type;
		public sbyte result;
		public FreshMissionReward[] FreshPersonMissionLists;

		public SC_FreshPersonMissionList(OutStream buffer)
		{
			type = buffer.ReadSByte();
			result = buffer.ReadSByte();
			// Zero records give an empty array rather than null; a negative count throws
			// OverflowException from the allocation.
			short FreshPersonMissionLists_size = buffer.ReadShort();
			FreshPersonMissionLists = new FreshMissionReward[FreshPersonMissionLists_size];
			for (short FreshPersonMissionLists_i = 0; FreshPersonMissionLists_i < FreshPersonMissionLists_size; FreshPersonMissionLists_i++) {
				FreshPersonMissionLists[FreshPersonMissionLists_i] = new FreshMissionReward();
				FreshPersonMissionLists[FreshPersonMissionLists_i].index = buffer.ReadInt();
				// Each record's type is an int distinct from the message-level type byte read
				// first; the ten ints must be read in this exact order, e.g. rewardCount is the
				// seventh.
				FreshPersonMissionLists[FreshPersonMissionLists_i].type = buffer.ReadInt();
				FreshPersonMissionLists[FreshPersonMissionLists_i].taskId = buffer.ReadInt();
				FreshPersonMissionLists[FreshPersonMissionLists_i].needCount = buffer.ReadInt();
				FreshPersonMissionLists[FreshPersonMissionLists_i].havaCount = buffer.ReadInt();
				FreshPersonMissionLists[FreshPersonMissionLists_i].rewardId = buffer.ReadInt();
				FreshPersonMissionLists[FreshPersonMissionLists_i].rewardCount = buffer.ReadInt();
				FreshPersonMissionLists[FreshPersonMissionLists_i].signtype = buffer.ReadInt();
				FreshPersonMissionLists[FreshPersonMissionLists_i].signId = buffer.ReadInt();
				FreshPersonMissionLists[FreshPersonMissionLists_i].signCount = buffer.ReadInt();
			}
		}
	}
}
