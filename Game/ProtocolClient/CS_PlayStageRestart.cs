using VALBEZA;

namespace ProtocolClient 
{
	public class CS_PlayStageRestart:IWriteMessage
	{
		public int stageId;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_PlayStageRestart()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// Same layout as CS_PlayStage. Only the protocol id differs.
			buffer.WriteInt(this.stageId);
		}
		public short getProtocol()
		{
			return 321;
		}
	}
}
