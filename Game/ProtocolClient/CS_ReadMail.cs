using VALBEZA;

namespace ProtocolClient 
{
	public class CS_ReadMail:IWriteMessage
	{
		public int mailId;//<br> * from field Id of mail
		
		/** 
	 * Constructor
	 */ 
		public CS_ReadMail()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// Sends a single mailId, unlike the id list in CS_GetMailAttachment.
			buffer.WriteInt(this.mailId);
		}
		public short getProtocol()
		{
			return 280;
		}
	}
}
