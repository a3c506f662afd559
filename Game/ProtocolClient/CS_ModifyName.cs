using VALBEZA;

namespace ProtocolClient 
{
	public class CS_ModifyName:IWriteMessage
	{
		public string name;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_ModifyName()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			// The new name is the only string in the body.
			buffer.WriteString(this.name);
		}
		public short getProtocol()
		{
			return 449;
		}
	}
}
