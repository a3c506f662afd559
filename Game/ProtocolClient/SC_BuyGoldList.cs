/*
 * Decodes a counted list of BuyGoldList entries. Each entry is an sbyte idx followed by an int
 * gold and an int voucher.
 */
namespace ProtocolClient
{
    public class SC_BuyGoldList : IReadMessage
    {    
        public VALBEZA.BuyGoldList[] list;
        public SC_BuyGoldList(VALBEZA.OutStream buffer)
        {
            // The count opens the message directly, with no result code before it. A count of 0
            // gives an empty array.
            short listCount = buffer.ReadShort();
            this.list = new VALBEZA.BuyGoldList[listCount];
            for(short i=0;i<listCount;i++){
				this.list[i] = new VALBEZA.BuyGoldList();
				this.list[i].idx = buffer.ReadSByte();		
				this.list[i].gold = buffer.ReadInt();		
				this.list[i].voucher = buffer.ReadInt();		
            }
        }
    }
}
