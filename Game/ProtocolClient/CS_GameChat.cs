using VALBEZA;

namespace ProtocolClient 
{
	public class CS_GameChat:IWriteMessage
	{
		public int id;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_GameChat()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// The body is one int, and the id is the whole payload.
			buffer.WriteInt(this.id);
		}
		public short getProtocol()
		{
			return 453;
		}
	}
}
