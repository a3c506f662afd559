using VALBEZA;

namespace ProtocolClient 
{
	public class CS_PvPInviteResponse:IWriteMessage
	{
		public sbyte response;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_PvPInviteResponse()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// response is a single signed byte, so it holds -128 to 127.
			buffer.WriteSByte(this.response);
		}
		public short getProtocol()
		{
			return 473;
		}
	}
}
