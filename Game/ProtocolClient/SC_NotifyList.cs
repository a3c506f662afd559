/*
 * Reads one flag byte and, only when it equals 1, fills a new NotifyList with five booleans;
 * otherwise list stays null.
 */
using VALBEZA;


namespace ProtocolClient
{
	public class SC_NotifyList : IReadMessage
	{
		public NotifyList list;

		public SC_NotifyList (OutStream buffer)
		{
			sbyte b = buffer.ReadSByte ();
			if (b == 1) {
				this.list = new NotifyList ();
				this.list.sign28 = buffer.ReadBool ();
				this.list.sign7 = buffer.ReadBool ();
				this.list.task = buffer.ReadBool ();
				this.list.mail = buffer.ReadBool ();
				this.list.forge = buffer.ReadBool ();
			}
		}
	}
}
