/*
 * Decodes a forge history reply: a short count, then that many ints; a count of zero yields an
 * empty array.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_ForgeHistory : IReadMessage
	{
		public int[] itemId;

		public SC_ForgeHistory(OutStream buffer)
		{
			short itemId_size = buffer.ReadShort();
			itemId = new int[itemId_size];
			for (short itemId_i = 0; itemId_i < itemId_size; itemId_i++) {
				itemId[itemId_i] = buffer.ReadInt();
			}
		}
	}
}
