/*
 * Serializes a request carrying two ints, type then index, under protocol id 512.
 */
using VALBEZA;
namespace ProtocolClient
{
	public class CS_FreshPersonMission : IWriteMessage
	{
		public int type;
		public int index;
		public CS_FreshPersonMission ()
		{
		}
		public void write (InStream buffer)
		{
			buffer.WriteInt(type);
			buffer.WriteInt(index);
		}
		public short getProtocol ()
		{
			return 512;
		}
	};
}
