/*
 * Decodes the time-limited counterpart of SC_ChargeReward. It reads the same type and result, then
 * two longs (beginTime and endTime) and an int total, then two int lists and a counted list of
 * ChargeReward records.
 */
namespace ProtocolClient
{
    public class SC_ChargeRewardTimeLimit : IReadMessage
    {    
        public int type;
        public sbyte result;
        public long beginTime;
        public long endTime;
        public int totalChargeTimeLimit;
        public int[] rewardList;
        public int[] allrewardList;
        public VALBEZA.ChargeReward[] itemlist;
        public SC_ChargeRewardTimeLimit(VALBEZA.OutStream buffer)
        {
			this.type = buffer.ReadInt();		
			this.result = buffer.ReadSByte();		
			// beginTime and endTime are 64-bit reads placed before the total. Together they are
			// the header difference from SC_ChargeReward.
			this.beginTime = buffer.ReadLong();		
			this.endTime = buffer.ReadLong();		
		    this.totalChargeTimeLimit = buffer.ReadInt();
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
            // Unlike SC_ChargeReward, itemlist here holds ChargeReward records of four ints (key,
            // needNum, itemId, itemCount), not five-int Item records. Reading them with the Item
            // layout would consume one int too many per entry.
            this.itemlist = new VALBEZA.ChargeReward[itemlistCount];
            for(short i=0;i<itemlistCount;i++){
				this.itemlist[i] = new VALBEZA.ChargeReward();
				this.itemlist[i].key = buffer.ReadInt();		
				this.itemlist[i].needNum = buffer.ReadInt();		
				this.itemlist[i].itemId = buffer.ReadInt();		
				this.itemlist[i].itemCount = buffer.ReadInt();		
            }
        }
    }
}
