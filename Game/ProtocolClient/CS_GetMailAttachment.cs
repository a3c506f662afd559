using VALBEZA;

namespace ProtocolClient 
{
	public class CS_GetMailAttachment:IWriteMessage
	{
		public int[] mailId;//<br> * from field Id list of mails
		
		/** 
	 * Constructor
	 */ 
		public CS_GetMailAttachment()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// A null array goes out as count zero. The short count limits the list.
			int mailIdLen = this.mailId != null ? this.mailId.Length : 0;
			buffer.WriteShort((short)mailIdLen);
			for (short i = 0; i < mailIdLen; i++)
			{
				buffer.WriteInt(this.mailId[i]);
			}
		}
		public short getProtocol()
		{
			return 282;
		}
	}
}
