/*
 * Decodes a friend chat reply as a result byte, an int fromID and a contentServer string.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_FriendLinkChat : IReadMessage
	{
		public sbyte result;
		public int fromID;
		public string contentServer;

		public SC_FriendLinkChat(OutStream buffer)
		{
			result = buffer.ReadSByte();
			fromID = buffer.ReadInt();
			contentServer = buffer.ReadString();
		}
	}
}
