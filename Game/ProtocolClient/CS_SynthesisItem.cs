using VALBEZA;

namespace ProtocolClient 
{
	public class CS_SynthesisItem:IWriteMessage
	{
		public int itemId;//<br> * from field
		public bool oneKey;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_SynthesisItem()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// itemId as an int, then oneKey as a bool. Keep this order for the reader.
			buffer.WriteInt(this.itemId);
			buffer.WriteBool(this.oneKey);
		}
		public short getProtocol()
		{
			return 354;
		}
	}
}
