/*
 * Decodes the same BlackMarketItem list as SC_BlackMarket, but with an int price and a long
 * finishTime inserted between the result code and the list count.
 */
namespace ProtocolClient
{
    public class SC_BlackMarketlist : IReadMessage
    {    
        public sbyte type;
        public sbyte result;
        public int price;
        public long finishTime;
        public VALBEZA.BlackMarketItem[] BlackMarketItemlist;
        public SC_BlackMarketlist(VALBEZA.OutStream buffer)
        {
			this.type = buffer.ReadSByte();		
			this.result = buffer.ReadSByte();		
			this.price = buffer.ReadInt();		
			// finishTime is read as a long. Reading it with a narrower call would shift the count
			// and every entry after it.
			this.finishTime = buffer.ReadLong();		
            // Zero entries produce an empty array. Each entry is built fresh, with its sbyte type
            // read before its five ints.
            short BlackMarketItemlistCount = buffer.ReadShort();
            this.BlackMarketItemlist = new VALBEZA.BlackMarketItem[BlackMarketItemlistCount];
            for(short i=0;i<BlackMarketItemlistCount;i++){
				this.BlackMarketItemlist[i] = new VALBEZA.BlackMarketItem();
				this.BlackMarketItemlist[i].type = buffer.ReadSByte();		
				this.BlackMarketItemlist[i].index = buffer.ReadInt();		
				this.BlackMarketItemlist[i].itemId = buffer.ReadInt();		
				this.BlackMarketItemlist[i].itemnum = buffer.ReadInt();		
				this.BlackMarketItemlist[i].needitemId = buffer.ReadInt();		
				this.BlackMarketItemlist[i].needitemNum = buffer.ReadInt();		
            }
        }
    }
}
