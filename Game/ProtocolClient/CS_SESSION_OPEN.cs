using VALBEZA;

namespace ProtocolClient 
{
	public class CS_SESSION_OPEN:IWriteMessage
	{
		public sbyte openType;//<br> * from field
		public string sessionId;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_SESSION_OPEN()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// The openType byte comes before sessionId, and the reader expects this order.
			buffer.WriteSByte(this.openType);
			buffer.WriteString(this.sessionId);
		}
		public short getProtocol()
		{
			return 225;
		}
	}
}
