/*
 * Decodes an sbyte result followed by an int currentStageId, with no optional parts.
 */
namespace ProtocolClient
{
    public class SC_EnterGame : IReadMessage
    {    
        public sbyte result;
        public int currentStageId;
        public SC_EnterGame(VALBEZA.OutStream buffer)
        {
			this.result = buffer.ReadSByte();		
		    this.currentStageId = buffer.ReadInt();
        }
    }
}
