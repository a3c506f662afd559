using VALBEZA;

namespace ProtocolClient 
{
	public class CS_StrengthenLevel:IWriteMessage
	{
		public int type;//<br> * from field
		public bool useReplace;//<br> * from field
		public string itemId;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_StrengthenLevel()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// An int type, a bool useReplace, then a string itemId. Here itemId is text, unlike in
			// CS_SynthesisItem.
			buffer.WriteInt(this.type);
			buffer.WriteBool(this.useReplace);
			buffer.WriteString(this.itemId);
		}
		public short getProtocol()
		{
			return 502;
		}
	}
}
