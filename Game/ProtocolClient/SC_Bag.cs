/*
 * Decodes one page of bag contents. Paging header fields come first (sheet, page, pageSize,
 * totalPage, totalItems, version), then a 16-bit count and that many BagItem records of four ints
 * each, all read in wire order.
 */
namespace ProtocolClient
{
    public class SC_Bag : IReadMessage
    {    
        public sbyte sheet;
        public sbyte page;
        public sbyte pageSize;
        public sbyte totalPage;
        public short totalItems;
        public int version;
        public VALBEZA.BagItem[] items;
        public SC_Bag(VALBEZA.OutStream buffer)
        {
			this.sheet = buffer.ReadSByte();		
			this.page = buffer.ReadSByte();		
			this.pageSize = buffer.ReadSByte();		
			this.totalPage = buffer.ReadSByte();		
			this.totalItems = buffer.ReadShort();		
			this.version = buffer.ReadInt();		
            // The entry count is read from the stream rather than taken from pageSize or
            // totalItems, so the array length matches what was actually sent. Zero gives an empty
            // array.
            short itemsCount = buffer.ReadShort();
            this.items = new VALBEZA.BagItem[itemsCount];
            for(short i=0;i<itemsCount;i++){
				this.items[i] = new VALBEZA.BagItem();
				this.items[i].bagIndex = buffer.ReadInt();		
				this.items[i].itemId = buffer.ReadInt();		
				this.items[i].count = buffer.ReadInt();		
				this.items[i].targetId = buffer.ReadInt();		
            }
        }
    }
}
