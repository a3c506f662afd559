/*
 * Decodes a result code followed by a counted array of int mail ids. A count of 0 gives an empty
 * array.
 */
namespace ProtocolClient
{
    public class SC_DeleteMail : IReadMessage
    {    
        public sbyte result;
        public int[] mailId;
        public SC_DeleteMail(VALBEZA.OutStream buffer)
        {
			this.result = buffer.ReadSByte();		
            short mailIdCount = buffer.ReadShort();
            this.mailId = new int[mailIdCount];
            for(short i=0;i<mailIdCount;i++){
				this.mailId[i] = buffer.ReadInt();		
            }
        }
    }
}
