/*
 * Decodes a result code followed by a counted array of UnionInfoSC records. Each record is a fixed
 * run of ints and strings read in wire order.
 */
namespace ProtocolClient
{
    public class SC_CreateUnion : IReadMessage
    {    
        public sbyte result;
        public VALBEZA.UnionInfoSC[] unionInfo;
        public SC_CreateUnion(VALBEZA.OutStream buffer)
        {
			this.result = buffer.ReadSByte();		
            // A count of 0 gives an empty unionInfo array rather than null.
            short unionInfoCount = buffer.ReadShort();
            this.unionInfo = new VALBEZA.UnionInfoSC[unionInfoCount];
            for(short i=0;i<unionInfoCount;i++){
				this.unionInfo[i] = new VALBEZA.UnionInfoSC();
				this.unionInfo[i].unionid = buffer.ReadInt();		
				// Strings and ints interleave within each record. Adding or moving one field
				// shifts every later field in this record and in all the records after it.
				this.unionInfo[i].unionname = buffer.ReadString();		
				this.unionInfo[i].uniontype = buffer.ReadInt();		
				this.unionInfo[i].iconid = buffer.ReadInt();		
				this.unionInfo[i].players = buffer.ReadString();		
				this.unionInfo[i].chatinfo = buffer.ReadString();		
				this.unionInfo[i].title = buffer.ReadString();		
				this.unionInfo[i].limitpoints = buffer.ReadInt();		
				this.unionInfo[i].limitposition = buffer.ReadInt();		
				this.unionInfo[i].points = buffer.ReadInt();		
				this.unionInfo[i].limitperson = buffer.ReadInt();		
				this.unionInfo[i].applyplayer = buffer.ReadString();		
				this.unionInfo[i].inviteplayer = buffer.ReadString();		
				this.unionInfo[i].online = buffer.ReadInt();		
				this.unionInfo[i].playercount = buffer.ReadInt();		
				this.unionInfo[i].presentgifts = buffer.ReadInt();		
            }
        }
    }
}
