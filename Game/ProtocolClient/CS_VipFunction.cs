using VALBEZA;

namespace ProtocolClient 
{
	public class CS_VipFunction:IWriteMessage
	{
		public sbyte functiontype;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_VipFunction()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// functiontype is the only field, one signed byte.
			buffer.WriteSByte(this.functiontype);
		}
		public short getProtocol()
		{
			return 422;
		}
	}
}
