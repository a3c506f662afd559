/*
 * Decodes a flat reply: a result code, two int amounts and two long totals, read in that fixed
 * order with no optional parts.
 */
namespace ProtocolClient
{
    public class SC_BuyGold : IReadMessage
    {    
        public sbyte result;
        public int gold;
        public int voucher;
        public long currentGold;
        public long currentVoucher;
        public SC_BuyGold(VALBEZA.OutStream buffer)
        {
			this.result = buffer.ReadSByte();		
			this.gold = buffer.ReadInt();		
			this.voucher = buffer.ReadInt();		
			// currentGold and currentVoucher are read as longs, while gold and voucher above are
			// ints. Each width must match the sender.
			this.currentGold = buffer.ReadLong();		
			this.currentVoucher = buffer.ReadLong();		
        }
    }
}
