/*
 * Decodes one page of the equipment bag, using the same paging header as SC_Bag followed by a
 * counted list of EquipBagItem entries. Each entry has a bag index, a string pId, an itemId and an
 * itemLevel, and optionally a full EquipDetail whose own properties block is optional too. A flag
 * equal to 1 enables each optional part; any other value leaves detail or properties null and
 * skips their bytes.
 */
namespace ProtocolClient
{
    public class SC_EquipBag : IReadMessage
    {    
        public sbyte sheet;
        public sbyte page;
        public sbyte pageSize;
        public sbyte totalPage;
        public short totalItems;
        public int version;
        public VALBEZA.EquipBagItem[] items;
        public SC_EquipBag(VALBEZA.OutStream buffer)
        {
			this.sheet = buffer.ReadSByte();		
			this.page = buffer.ReadSByte();		
			this.pageSize = buffer.ReadSByte();		
			this.totalPage = buffer.ReadSByte();		
			this.totalItems = buffer.ReadShort();		
			this.version = buffer.ReadInt();		
            // The count comes from the stream, not from pageSize. Zero gives an empty items array.
            short itemsCount = buffer.ReadShort();
            this.items = new VALBEZA.EquipBagItem[itemsCount];
            for(short i=0;i<itemsCount;i++){
				this.items[i] = new VALBEZA.EquipBagItem();
				this.items[i].bagIndex = buffer.ReadInt();		
				// pId is read here and again inside the detail block, so an entry with a detail
				// carries the id twice on the wire. Both reads are needed to stay aligned.
				this.items[i].pId = buffer.ReadString();		
				this.items[i].itemId = buffer.ReadInt();		
				this.items[i].itemLevel = buffer.ReadInt();		
		        //是否有详细信息
                sbyte equipFlag = buffer.ReadSByte();
                // When equipFlag is not 1, detail stays null and the next bytes belong to the
                // following entry.
                if (equipFlag == 1) {
				    this.items[i].detail = new VALBEZA.EquipDetail();
				    this.items[i].detail.pId = buffer.ReadString();		
				    this.items[i].detail.itemId = buffer.ReadInt();		
				    this.items[i].detail.strengthenTimes = buffer.ReadShort();		
                    //是否有数据
                    sbyte propFlag = buffer.ReadSByte();
                    // When propFlag is not 1, properties stays null, but sellGold and sellSliver
                    // are still read.
                    if (propFlag == 1) {
                        this.items[i].detail.properties = new VALBEZA.EquipmentProperties();
                        this.items[i].detail.properties.atk = buffer.ReadDouble();		
                        this.items[i].detail.properties.hp = buffer.ReadDouble();		
                        this.items[i].detail.properties.doubleAtk = buffer.ReadDouble();		
                        this.items[i].detail.properties.luckly = buffer.ReadDouble();		
                        this.items[i].detail.properties.morale = buffer.ReadDouble();		
                    }
				    this.items[i].detail.sellGold = buffer.ReadInt();		
				    this.items[i].detail.sellSliver = buffer.ReadInt();		
                }
            }
        }
    }
}
