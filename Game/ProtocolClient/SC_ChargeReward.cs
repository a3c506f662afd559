/*
 * Decodes an int type, a result code and an int totalCharge, then three counted lists read back to
 * back: two plain int lists and a list of five-int Item records.
 */
namespace ProtocolClient
{
    public class SC_ChargeReward : IReadMessage
    {    
        public int type;
        public sbyte result;
        public int totalCharge;
        public int[] rewardList;
        public int[] allrewardList;
        public VALBEZA.Item[] itemlist;
        public SC_ChargeReward(VALBEZA.OutStream buffer)
        {
			this.type = buffer.ReadInt();		
			this.result = buffer.ReadSByte();		
		    this.totalCharge = buffer.ReadInt();
            // Each list has its own 16-bit count read just before it. A list can be empty (count
            // 0, empty array) without affecting the others, but the counts must be consumed in
            // this order.
            short rewardListCount = buffer.ReadShort();
            this.rewardList = new int[rewardListCount];
            for(short i=0;i<rewardListCount;i++){
				this.rewardList[i] = buffer.ReadInt();		
            }
            short allrewardListCount = buffer.ReadShort();
            this.allrewardList = new int[allrewardListCount];
            for(short i=0;i<allrewardListCount;i++){
				this.allrewardList[i] = buffer.ReadInt();		
            }
            short itemlistCount = buffer.ReadShort();
            this.itemlist = new VALBEZA.Item[itemlistCount];
            for(short i=0;i<itemlistCount;i++){
				// Item records here use the same five-int layout as the items inside Reward blocks
				// in SC_ApplyKey.
				this.itemlist[i] = new VALBEZA.Item();
				this.itemlist[i].itemId = buffer.ReadInt();		
				this.itemlist[i].count = buffer.ReadInt();		
				this.itemlist[i].itemType = buffer.ReadInt();		
				this.itemlist[i].skillid = buffer.ReadInt();		
				this.itemlist[i].level = buffer.ReadInt();		
            }
        }
    }
}
