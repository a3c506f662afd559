using VALBEZA;

namespace ProtocolClient 
{
	public class CS_Sign:IWriteMessage
	{
		public sbyte type;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_Sign()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// The whole body is the type byte under protocol 496.
			buffer.WriteSByte(this.type);
		}
		public short getProtocol()
		{
			return 496;
		}
	}
}
