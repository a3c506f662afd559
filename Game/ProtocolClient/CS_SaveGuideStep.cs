using VALBEZA;

namespace ProtocolClient 
{
	public class CS_SaveGuideStep:IWriteMessage
	{
		public short step;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_SaveGuideStep()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// step is the whole body, sent as one short.
			buffer.WriteShort(this.step);
		}
		public short getProtocol()
		{
			return 394;
		}
	}
}
