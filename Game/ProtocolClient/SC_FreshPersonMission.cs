/*
 * Decodes a fresh-person mission reply: type and result bytes, then a short-counted array of
 * FreshMissionReward records of ten ints each. SC_FreshPersonMissionList reads the same fields in
 * the same order.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_FreshPersonMission : IReadMessage
	{
		public sbyte type;
		public sbyte result;
		public FreshMissionReward[] FreshPersonMissionLists;

		public SC_FreshPersonMission(OutStream buffer)
		{
			type = buffer.ReadSByte();
			result = buffer.ReadSByte();
			// A count of 0 gives an empty array; a negative short makes the allocation throw
			// OverflowException before any record is read.
			short FreshPersonMissionLists_size = buffer.ReadShort();
			FreshPersonMissionLists = new FreshMissionReward[FreshPersonMissionLists_size];
			for (short FreshPersonMissionLists_i = 0; FreshPersonMissionLists_i < FreshPersonMissionLists_size; FreshPersonMissionLists_i++) {
				FreshPersonMissionLists[FreshPersonMissionLists_i] = new FreshMissionReward();
				// The ten ints are positional: e.g. the fifth goes to havaCount and the eighth to
				// signtype, so inserting a read shifts every later field.
				FreshPersonMissionLists[FreshPersonMissionLists_i].index = buffer.ReadInt();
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
