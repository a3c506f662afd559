using VALBEZA;

namespace ProtocolClient 
{
	public class CS_ModifyIconId:IWriteMessage
	{
		public int IconId;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_ModifyIconId()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// IconId goes out as an int, not a string.
			buffer.WriteInt(this.IconId);
		}
		public short getProtocol()
		{
			return 451;
		}
	}
}
