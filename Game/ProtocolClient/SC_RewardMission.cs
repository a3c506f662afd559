/*
 * Decodes type and result sbytes followed by a short-counted Item array, each item read as five
 * ints: itemId, count, itemType, skillid and level. Zero items gives an empty array.
 */
namespace ProtocolClient
{
    public class SC_RewardMission: IReadMessage
    {
		public sbyte type;
		public sbyte result;
		public VALBEZA.Item[] items;
		public SC_RewardMission(VALBEZA.OutStream buffer)
		{
type=buffer.ReadSByte();
result=buffer.ReadSByte();
short size_items=buffer.ReadShort();
items=new VALBEZA.Item[size_items];
for(short i_items=0;i_items<size_items;i_items++)
{
items[i_items]=new VALBEZA.Item();
items[i_items].itemId=buffer.ReadInt();
items[i_items].count=buffer.ReadInt();
items[i_items].itemType=buffer.ReadInt();
items[i_items].skillid=buffer.ReadInt();
items[i_items].level=buffer.ReadInt();
}
}    
    }
} 
