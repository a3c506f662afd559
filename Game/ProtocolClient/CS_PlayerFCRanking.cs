using VALBEZA;

namespace ProtocolClient 
{
	public class CS_PlayerFCRanking:IWriteMessage
	{
		public short page;//<br> * from field
		public short pageSize;//<br> * from field
		public sbyte type;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_PlayerFCRanking()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// page and pageSize are shorts here, unlike the byte fields of CS_MailList. type comes
			// last.
			buffer.WriteShort(this.page);
			buffer.WriteShort(this.pageSize);
			buffer.WriteSByte(this.type);
		}
		public short getProtocol()
		{
			return 410;
		}
	}
}
