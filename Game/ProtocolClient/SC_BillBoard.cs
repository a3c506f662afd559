/*
 * Decodes a result code, an int type, an int version and a counted list of BillBoardInfo entries.
 * Each entry is an int index followed by a string content.
 */
namespace ProtocolClient
{
    public class SC_BillBoard : IReadMessage
    {    
        public sbyte result;
        public int type;
        public int version;
        public VALBEZA.BillBoardInfo[] listinfo;
        public SC_BillBoard(VALBEZA.OutStream buffer)
        {
			this.result = buffer.ReadSByte();		
			this.type = buffer.ReadInt();		
			this.version = buffer.ReadInt();		
            // A count of 0 yields an empty listinfo array, never null.
            short listinfoCount = buffer.ReadShort();
            this.listinfo = new VALBEZA.BillBoardInfo[listinfoCount];
            for(short i=0;i<listinfoCount;i++){
				this.listinfo[i] = new VALBEZA.BillBoardInfo();
				this.listinfo[i].index = buffer.ReadInt();		
				this.listinfo[i].content = buffer.ReadString();		
            }
        }
    }
}
