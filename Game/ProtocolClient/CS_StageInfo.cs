using VALBEZA;

namespace ProtocolClient 
{
	public class CS_StageInfo:IWriteMessage
	{
		public int stageId;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_StageInfo()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// stageId is the one int written for protocol 406.
			buffer.WriteInt(this.stageId);
		}
		public short getProtocol()
		{
			return 406;
		}
	}
}
