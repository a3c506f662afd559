/*
 * Reads an sbyte result followed by three ints: usedTimes, times and gold, in that order.
 */
using VALBEZA;


namespace ProtocolClient
{
	public class SC_PowerExchangeList : IReadMessage
	{
		public sbyte result;

		public int usedTimes;

		public int times;

		public int gold;

		public SC_PowerExchangeList (OutStream buffer)
		{
			this.result = buffer.ReadSByte ();
			this.usedTimes = buffer.ReadInt ();
			this.times = buffer.ReadInt ();
			this.gold = buffer.ReadInt ();
		}
	}
}
