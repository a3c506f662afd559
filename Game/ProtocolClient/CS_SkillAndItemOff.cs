using VALBEZA;

namespace ProtocolClient 
{
	public class CS_SkillAndItemOff:IWriteMessage
	{
		public sbyte index;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_SkillAndItemOff()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// index is one signed byte and the only field.
			buffer.WriteSByte(this.index);
		}
		public short getProtocol()
		{
			return 498;
		}
	}
}
