/*
 * Decodes a forgot-password reply as a result byte followed by a phone string.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_ForgotPassword : IReadMessage
	{
		public sbyte result;
		public string phone;

		public SC_ForgotPassword(OutStream buffer)
		{
			result = buffer.ReadSByte();
			phone = buffer.ReadString();
		}
	}
}
