/*
 * Frames a message as a zero placeholder short, the protocol number, then the body; the size from
 * GetSize is then written back over the placeholder at offset 0.
 */
using VALBEZA;

namespace ProtocolClient 
{
	public class Message
	{
		
		private short protocol;//<br>* from field
		private IWriteMessage message;//<br> * from field
		
		public Message(IWriteMessage message)
		{
			this.protocol = message.getProtocol();
			this.message = message;
		}

		public byte[]  ToBytes () {
			InStream buff = new InStream ();

			buff.WriteShort ((short)0);	
			buff.WriteShort (this.protocol);

			message.write (buff);
			short len = (short)buff.GetSize ();

			buff.WriteShort (0, len);

			return buff.GetByteStream ();
		}
	}
}
