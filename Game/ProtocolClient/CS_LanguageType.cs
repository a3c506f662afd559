using VALBEZA;

namespace ProtocolClient 
{
	public class CS_LanguageType:IWriteMessage
	{
		public int type;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_LanguageType()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// type is sent as an int here, not a byte.
			buffer.WriteInt(this.type);
		}
		public short getProtocol()
		{
			return 263;
		}
	}
}
