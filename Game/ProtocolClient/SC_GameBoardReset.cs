/*
 * Decodes a board reset: an int instanceId, then a short-counted Cell array.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_GameBoardReset : IReadMessage
	{
		public int instanceId;
		public Cell[] list;

		public SC_GameBoardReset(OutStream buffer)
		{
			instanceId = buffer.ReadInt();
			short list_size = buffer.ReadShort();
			list = new Cell[list_size];
			for (short list_i = 0; list_i < list_size; list_i++) {
				list[list_i] = new Cell();
				// A Cell's point exists only with flag 1, but type and state are read for every
				// cell even when point stays null.
				sbyte list_i_point_state = buffer.ReadSByte();
				if (list_i_point_state == 1) {
					list[list_i].point = new CellPoint();
					list[list_i].point.x = buffer.ReadSByte();
					list[list_i].point.y = buffer.ReadSByte();
				}
				list[list_i].type = buffer.ReadSByte();
				list[list_i].state = buffer.ReadSByte();
			}
		}
	}
}
