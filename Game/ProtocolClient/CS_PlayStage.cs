using VALBEZA;

namespace ProtocolClient 
{
	public class CS_PlayStage:IWriteMessage
	{
		public int stageId;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_PlayStage()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// stageId is the only field written for protocol 319.
			buffer.WriteInt(this.stageId);
		}
		public short getProtocol()
		{
			return 319;
		}
	}
}
