/*
 * Decodes a login reply: an optional LoginInfo behind a presence byte, then an ext string that is
 * read whether or not the info block was sent.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_SDKLogin : IReadMessage
	{
		public LoginInfo info;
		public string ext;
		public SC_SDKLogin(OutStream buffer)
		{
			sbyte isExist = buffer.ReadSByte();
			if (isExist == 1)
			{
				info = new LoginInfo();
				info.accountId = buffer.ReadInt();
				info.account = buffer.ReadString();
				info.chargeList = buffer.ReadString();
				info.firstChangeType = buffer.ReadSByte();
			}
			ext = buffer.ReadString();
		}
	}
}
