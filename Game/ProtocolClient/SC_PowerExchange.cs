/*
 * Reads an sbyte result, two shorts and an int gold amount, strictly in this order.
 */
using VALBEZA;


namespace ProtocolClient
{
	public class SC_PowerExchange : IReadMessage
	{
		public sbyte result;

		public short power;

		public short total;

		public int gold;

		public SC_PowerExchange (OutStream buffer)
		{
			this.result = buffer.ReadSByte ();
			this.power = buffer.ReadShort ();
			this.total = buffer.ReadShort ();
			this.gold = buffer.ReadInt ();
		}
	}
}
