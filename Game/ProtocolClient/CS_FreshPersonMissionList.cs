/*
 * Serializes a request carrying a single int, type, under protocol id 514.
 */
using VALBEZA;
namespace ProtocolClient
{
	public class CS_FreshPersonMissionList : IWriteMessage
	{
		public int type;
		public CS_FreshPersonMissionList ()
		{
		}
		public void write (InStream buffer)
		{
			buffer.WriteInt(type);
		}
		public short getProtocol ()
		{
			return 514;
		}
	};
}
