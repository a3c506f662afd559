/*
 * Decodes a short-counted array of Role records, each read as id, name, power, fa, silver, gold,
 * gender, pvpPoint, iconId and nameModifyTimes. This is the same Role layout used inside the
 * match-start message; zero yields an empty list.
 */
namespace ProtocolClient
{
    public class SC_RoleList: IReadMessage
    {
		public VALBEZA.Role[] list;
		public SC_RoleList(VALBEZA.OutStream buffer)
		{
short size_list=buffer.ReadShort();
list=new VALBEZA.Role[size_list];
for(short i_list=0;i_list<size_list;i_list++)
{
list[i_list]=new VALBEZA.Role();
list[i_list].id=buffer.ReadInt();
list[i_list].name=buffer.ReadString();
list[i_list].power=buffer.ReadShort();
list[i_list].fa=buffer.ReadInt();
list[i_list].silver=buffer.ReadLong();
list[i_list].gold=buffer.ReadLong();
list[i_list].gender=buffer.ReadSByte();
list[i_list].pvpPoint=buffer.ReadInt();
list[i_list].iconId=buffer.ReadInt();
list[i_list].nameModifyTimes=buffer.ReadShort();
}
}    
    }
} 
