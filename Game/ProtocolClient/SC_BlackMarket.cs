/*
 * Decodes a type, a result code and a counted list of BlackMarketItem records. Each record is one
 * sbyte followed by five ints in fixed order.
 */
namespace ProtocolClient
{
    public class SC_BlackMarket : IReadMessage
    {    
        public sbyte type;
        public sbyte result;
        public VALBEZA.BlackMarketItem[] BlackMarketItemlist;
        public SC_BlackMarket(VALBEZA.OutStream buffer)
        {
			this.type = buffer.ReadSByte();		
			this.result = buffer.ReadSByte();		
            // Each record's type byte is read before its ints; swapping that order would misalign
            // every later entry. A count of 0 gives an empty array.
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
