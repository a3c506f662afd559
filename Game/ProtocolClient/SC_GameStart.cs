/*
 * Reads the opening board of a game: an instance id, a short-counted list of cells, then the next
 * player's id. Each cell may carry a point, present only when its flag byte is 1, and is always
 * followed by type and state bytes.
 */
using VALBEZA;

namespace ProtocolClient
{
    public class SC_GameStart : IReadMessage
    {
        public int instanceId;
        public Cell[] list;
        public int nextPlayer;

        public SC_GameStart(OutStream buffer)
        {
            instanceId = buffer.ReadInt();
            short list_length;
            list_length = buffer.ReadShort();
            list = new Cell[list_length];

            for (short i = 0; i < list_length; i++)
            {
                list[i] = new Cell();
                sbyte list_point_flag;
                // With flag 0, point stays null and the next byte is the type. With flag 1, x and
                // y come first, each a signed byte from -128 to 127.
                list_point_flag = buffer.ReadSByte();
                if (list_point_flag == 1)
                {
                    list[i].point = new CellPoint();
                    list[i].point.x = buffer.ReadSByte();
                    list[i].point.y = buffer.ReadSByte();
                }
                list[i].type = buffer.ReadSByte();
                list[i].state = buffer.ReadSByte();
            }
            // Read only after the whole cell list, so this value's position depends on the cell
            // count.
            nextPlayer = buffer.ReadInt();
        }

    }
}
