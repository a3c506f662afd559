/*
 * Reads a forge reply as a result byte, an int itemId and a pId string, in that order.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_Forge : IReadMessage
	{
		public sbyte result;
		public int itemId;
		public string pId;

		public SC_Forge(OutStream buffer)
		{
			result = buffer.ReadSByte();
			itemId = buffer.ReadInt();
			pId = buffer.ReadString();
		}
	}
}
