using VALBEZA;

namespace ProtocolClient 
{
	public class CS_GetBuyGoldRewardList:IWriteMessage
	{
		public sbyte type;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_GetBuyGoldRewardList()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// The whole body is the type byte under protocol 500.
			buffer.WriteSByte(this.type);
		}
		public short getProtocol()
		{
			return 500;
		}
	}
}
