/*
 * Request whose write adds nothing, so its frame carries only protocol number 418.
 */
using VALBEZA;

namespace ProtocolClient 
{
	public class CS_RollLotteryInfo:IWriteMessage
	{
		
		/** 
	 * Constructor
	 */ 
		public CS_RollLotteryInfo()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
		}
		public short getProtocol()
		{
			return 418;
		}
	}
}
