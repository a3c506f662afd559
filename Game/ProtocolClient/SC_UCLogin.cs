/*
 * Decodes an optional LoginInfo behind a presence byte, with the same field order as the SDK login
 * reply but no trailing ext string.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_UCLogin : IReadMessage
	{
		public LoginInfo info;
		public SC_UCLogin(OutStream buffer)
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
		}
	}
}
