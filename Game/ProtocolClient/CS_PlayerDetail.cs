using VALBEZA;

namespace ProtocolClient 
{
	public class CS_PlayerDetail:IWriteMessage
	{
		public int playerId;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_PlayerDetail()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// playerId is the sole int written for protocol 434.
			buffer.WriteInt(this.playerId);
		}
		public short getProtocol()
		{
			return 434;
		}
	}
}
