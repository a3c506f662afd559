using VALBEZA;

namespace ProtocolClient 
{
	public class CS_HomePause:IWriteMessage
	{
		public sbyte pauseType;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_HomePause()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// pauseType is the whole payload, one signed byte.
			buffer.WriteSByte(this.pauseType);
		}
		public short getProtocol()
		{
			return 334;
		}
	}
}
