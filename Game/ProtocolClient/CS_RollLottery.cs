using VALBEZA;

namespace ProtocolClient 
{
	public class CS_RollLottery:IWriteMessage
	{
		public sbyte type;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_RollLottery()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// The type byte alone is sent under protocol 420.
			buffer.WriteSByte(this.type);
		}
		public short getProtocol()
		{
			return 420;
		}
	}
}
