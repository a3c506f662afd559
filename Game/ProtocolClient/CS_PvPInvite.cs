using VALBEZA;

namespace ProtocolClient 
{
	public class CS_PvPInvite:IWriteMessage
	{
		public int playerId;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_PvPInvite()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// playerId alone is sent, as one int, under protocol 468.
			buffer.WriteInt(this.playerId);
		}
		public short getProtocol()
		{
			return 468;
		}
	}
}
