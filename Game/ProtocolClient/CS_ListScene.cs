using VALBEZA;

namespace ProtocolClient 
{
	public class CS_ListScene:IWriteMessage
	{
		public int chapaterId;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_ListScene()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// One int, chapaterId, is the whole body of this request.
			buffer.WriteInt(this.chapaterId);
		}
		public short getProtocol()
		{
			return 313;
		}
	}
}
