using VALBEZA;

namespace ProtocolClient 
{
	public class CS_SkillOff:IWriteMessage
	{
		public sbyte slotIndex;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_SkillOff()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// slotIndex alone is sent, as a single signed byte.
			buffer.WriteSByte(this.slotIndex);
		}
		public short getProtocol()
		{
			return 362;
		}
	}
}
