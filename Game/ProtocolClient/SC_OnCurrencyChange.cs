/*
 * Reads two ints, two longs and an int reason in that order; each field's width must match the
 * sender's, or later reads drift.
 */
using VALBEZA;


namespace ProtocolClient
{
	public class SC_OnCurrencyChange : IReadMessage
	{
		public int gold;

		public int sliver;

		public long currentGold;

		public long currentSliver;

		public int reason;

		public SC_OnCurrencyChange (OutStream buffer)
		{
			this.gold = buffer.ReadInt ();
			this.sliver = buffer.ReadInt ();
			this.currentGold = buffer.ReadLong ();
			this.currentSliver = buffer.ReadLong ();
			this.reason = buffer.ReadInt ();
		}
	}
}
