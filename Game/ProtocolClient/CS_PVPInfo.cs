using VALBEZA;

namespace ProtocolClient 
{
	public class CS_PVPInfo:IWriteMessage
	{
		public int playerId;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_PVPInfo()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// One int, playerId, is the full payload.
			buffer.WriteInt(this.playerId);
		}
		public short getProtocol()
		{
			return 438;
		}
	}
}
