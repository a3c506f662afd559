/*
 * Decodes a session open reply: an open type byte, a session id string, then a key sent as a short
 * length followed by that many signed bytes.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_SESSION_OPEN : IReadMessage
	{
		public sbyte openType;
		public string sessionId;
		public sbyte[] key;
		public SC_SESSION_OPEN(OutStream buffer)
		{
			this.openType = buffer.ReadSByte();
			this.sessionId = buffer.ReadString();
			short keyLen = buffer.ReadShort();
			this.key = new sbyte[keyLen];
			for (short i = 0; i < keyLen; i++)
			{
				this.key[i] = buffer.ReadSByte();
			}
		}
	}
}
