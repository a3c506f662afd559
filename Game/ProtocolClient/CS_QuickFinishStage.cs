using VALBEZA;

namespace ProtocolClient 
{
	public class CS_QuickFinishStage:IWriteMessage
	{
		public int stageId;//<br> * from field
		public sbyte finishTimes;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_QuickFinishStage()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			buffer.WriteInt(this.stageId);
			// finishTimes is a signed byte, so counts above 127 do not fit.
			buffer.WriteSByte(this.finishTimes);
		}
		public short getProtocol()
		{
			return 369;
		}
	}
}
