/*
 * Decodes an exchange reply: a result byte, sliver and gold ints, then a short times count.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_SliverExchange : IReadMessage
	{
		public sbyte result;
		public int sliver;
		public int gold;
		public short times;
		public SC_SliverExchange(OutStream buffer)
		{
			this.result = buffer.ReadSByte();
			this.sliver = buffer.ReadInt();
			this.gold = buffer.ReadInt();
			this.times = buffer.ReadShort();
		}
	}
}
