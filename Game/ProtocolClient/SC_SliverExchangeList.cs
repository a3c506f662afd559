/*
 * Decodes two ints, sliver then gold, with no result code before them.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_SliverExchangeList : IReadMessage
	{
		public int sliver;
		public int gold;
		public SC_SliverExchangeList(OutStream buffer)
		{
			this.sliver = buffer.ReadInt();
			this.gold = buffer.ReadInt();
		}
	}
}
