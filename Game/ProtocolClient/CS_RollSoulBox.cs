using VALBEZA;

namespace ProtocolClient 
{
	public class CS_RollSoulBox:IWriteMessage
	{
		public sbyte id;//<br> * from field
		public sbyte type;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_RollSoulBox()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// id, then type, both signed bytes. Keep this order for the reader.
			buffer.WriteSByte(this.id);
			buffer.WriteSByte(this.type);
		}
		public short getProtocol()
		{
			return 459;
		}
	}
}
