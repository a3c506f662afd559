/*
 * Reads an sbyte result, an int item id and a string, in that order.
 */
using VALBEZA;


namespace ProtocolClient
{
	public class SC_OneKeyForge : IReadMessage
	{
		public sbyte result;

		public int itemId;

		public string pId;

		public SC_OneKeyForge (OutStream buffer)
		{
			this.result = buffer.ReadSByte ();
			this.itemId = buffer.ReadInt ();
			this.pId = buffer.ReadString ();
		}
	}
}
