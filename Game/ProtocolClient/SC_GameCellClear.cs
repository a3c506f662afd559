/*
 * Decodes a short-counted CellPoint array, each entry read as x then y signed bytes; zero gives an
 * empty array.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_GameCellClear : IReadMessage
	{
		public CellPoint[] list;

		public SC_GameCellClear(OutStream buffer)
		{
			short list_size = buffer.ReadShort();
			list = new CellPoint[list_size];
			for (short list_i = 0; list_i < list_size; list_i++) {
				list[list_i] = new CellPoint();
				list[list_i].x = buffer.ReadSByte();
				list[list_i].y = buffer.ReadSByte();
			}
		}
	}
}
