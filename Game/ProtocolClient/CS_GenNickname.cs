using VALBEZA;

namespace ProtocolClient 
{
	public class CS_GenNickname:IWriteMessage
	{
		public sbyte sex;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_GenNickname()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// sex is the only field, sent as one signed byte.
			buffer.WriteSByte(this.sex);
		}
		public short getProtocol()
		{
			return 396;
		}
	}
}
