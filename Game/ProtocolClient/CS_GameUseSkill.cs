using VALBEZA;

namespace ProtocolClient 
{
	public class CS_GameUseSkill:IWriteMessage
	{
		public int skillId;//<br> * from field
		public string skillParams;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_GameUseSkill()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// skillParams travels as one string after the id, and nothing here parses it.
			buffer.WriteInt(this.skillId);
			buffer.WriteString(this.skillParams);
		}
		public short getProtocol()
		{
			return 300;
		}
	}
}
