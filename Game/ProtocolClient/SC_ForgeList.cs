/*
 * Decodes one page of a forge list: a type byte, four short paging values, then a short-counted
 * ForgeListItem array.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_ForgeList : IReadMessage
	{
		public sbyte type;
		public short page;
		public short pageSize;
		public short totalPage;
		public short totalItems;
		public ForgeListItem[] list;

		public SC_ForgeList(OutStream buffer)
		{
			type = buffer.ReadSByte();
			page = buffer.ReadShort();
			pageSize = buffer.ReadShort();
			totalPage = buffer.ReadShort();
			totalItems = buffer.ReadShort();
			// The array length comes from this count, not from pageSize or totalItems, so it
			// matches whatever was sent.
			short list_size = buffer.ReadShort();
			list = new ForgeListItem[list_size];
			for (short list_i = 0; list_i < list_size; list_i++) {
				list[list_i] = new ForgeListItem();
				list[list_i].itemId = buffer.ReadInt();
				list[list_i].name = buffer.ReadString();
				list[list_i].grade = buffer.ReadSByte();
			}
		}
	}
}
