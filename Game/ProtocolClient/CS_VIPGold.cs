using VALBEZA;

namespace ProtocolClient 
{
	public class CS_VIPGold:IWriteMessage
	{
		public sbyte type;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_VIPGold()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// The type byte alone is sent under protocol 494.
			buffer.WriteSByte(this.type);
		}
		public short getProtocol()
		{
			return 494;
		}
	}
}
