using VALBEZA;

namespace ProtocolClient 
{
	public class CS_ListSkills:IWriteMessage
	{
		public sbyte type;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_ListSkills()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// The type byte alone forms the body of protocol 291.
			buffer.WriteSByte(this.type);
		}
		public short getProtocol()
		{
			return 291;
		}
	}
}
