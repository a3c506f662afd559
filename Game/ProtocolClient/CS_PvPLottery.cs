using VALBEZA;

namespace ProtocolClient 
{
	public class CS_PvPLottery:IWriteMessage
	{
		public string lotteryTicket;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_PvPLottery()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// lotteryTicket goes out as a string and is the only field.
			buffer.WriteString(this.lotteryTicket);
		}
		public short getProtocol()
		{
			return 443;
		}
	}
}
