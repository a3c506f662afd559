/*
 * Decodes a short-counted list of RewardStar entries, each read as index, starCount, getreward,
 * reward and rewardcount in that order; a count of 0 yields an empty list.
 */
namespace ProtocolClient
{
    public class SC_RewardList: IReadMessage
    {
		public VALBEZA.RewardStar[] list;
		public SC_RewardList(VALBEZA.OutStream buffer)
		{
short size_list=buffer.ReadShort();
list=new VALBEZA.RewardStar[size_list];
for(short i_list=0;i_list<size_list;i_list++)
{
list[i_list]=new VALBEZA.RewardStar();
list[i_list].index=buffer.ReadInt();
list[i_list].starCount=buffer.ReadInt();
list[i_list].getreward=buffer.ReadSByte();
list[i_list].reward=buffer.ReadInt();
list[i_list].rewardcount=buffer.ReadInt();
}
}    
    }
} 
