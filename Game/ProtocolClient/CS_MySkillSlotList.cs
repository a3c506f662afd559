/*
 * Request whose write adds nothing, so its frame carries only protocol number 364.
 */
using VALBEZA;

namespace ProtocolClient 
{
	public class CS_MySkillSlotList:IWriteMessage
	{
		
		/** 
	 * Constructor
	 */ 
		public CS_MySkillSlotList()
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
			return 364;
		}
	}
}
