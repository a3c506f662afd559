using VALBEZA;

namespace ProtocolClient 
{
	public class CS_SkillOn:IWriteMessage
	{
		public int skillId;//<br> * from field
		public sbyte slotIndex;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_SkillOn()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// skillId as an int, then slotIndex as a byte. CS_SkillOff sends the slot alone.
			buffer.WriteInt(this.skillId);
			buffer.WriteSByte(this.slotIndex);
		}
		public short getProtocol()
		{
			return 360;
		}
	}
}
