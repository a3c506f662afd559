using VALBEZA;

namespace ProtocolClient 
{
	public class CS_ListStage:IWriteMessage
	{
		public int sceneId;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_ListStage()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// sceneId is written as a single int and nothing else.
			buffer.WriteInt(this.sceneId);
		}
		public short getProtocol()
		{
			return 315;
		}
	}
}
