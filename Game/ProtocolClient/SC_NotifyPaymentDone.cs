/*
 * Reads five fixed fields in order: two ints, a string, a long and an int; changing any field's
 * width or position misaligns every later read.
 */
using VALBEZA;


namespace ProtocolClient
{
	public class SC_NotifyPaymentDone : IReadMessage
	{
		public int gold;

		public int money;

		public string orderId;

		public long total;

		public int buyId;

		public SC_NotifyPaymentDone (OutStream buffer)
		{
			this.gold = buffer.ReadInt ();
			this.money = buffer.ReadInt ();
			this.orderId = buffer.ReadString ();
			this.total = buffer.ReadLong ();
			this.buyId = buffer.ReadInt ();
		}
	}
}
