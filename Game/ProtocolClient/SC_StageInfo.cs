/*
 * Decodes an optional Stage. After a presence byte of 1 come an id int, a name string, finished
 * and open bools, then remaining times and star bytes; otherwise stage stays null.
 */
using VALBEZA;

namespace ProtocolClient
{
	public class SC_StageInfo : IReadMessage
	{
		public Stage stage;
		public SC_StageInfo(OutStream buffer)
		{
			sbyte isExist = buffer.ReadSByte();
			if (isExist == 1)
			{
				stage = new Stage();
				stage.stageId = buffer.ReadInt();
				stage.name = buffer.ReadString();
				stage.finished = buffer.ReadBool();
				stage.open = buffer.ReadBool();
				stage.remainTimes = buffer.ReadSByte();
				stage.star = buffer.ReadSByte();
			}
		}
	}
}
