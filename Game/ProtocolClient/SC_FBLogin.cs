/*
 * Decodes a login reply whose only payload is an optional LoginInfo record.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_FBLogin : IReadMessage
	{
		public LoginInfo info;

		public SC_FBLogin(OutStream buffer)
		{
			sbyte info_state = buffer.ReadSByte();
			// Only flag 1 creates info; any other value leaves it null and reads nothing further.
			if (info_state == 1) {
				info = new LoginInfo();
				info.accountId = buffer.ReadInt();
				info.account = buffer.ReadString();
				info.chargeList = buffer.ReadString();
				info.firstChangeType = buffer.ReadSByte();
			}
		}
	}
}
