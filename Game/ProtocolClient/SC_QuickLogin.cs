/*
 * Decodes an optional LoginInfo: only a leading flag of 1 reads accountId, account, chargeList and
 * firstChangeType; otherwise info stays null.
 */
namespace ProtocolClient
{
    public class SC_QuickLogin: IReadMessage
    {
		public VALBEZA.LoginInfo info;
		public SC_QuickLogin(VALBEZA.OutStream buffer)
		{
sbyte select_info=buffer.ReadSByte();
if(select_info==1)
{
info=new VALBEZA.LoginInfo();
info.accountId=buffer.ReadInt();
info.account=buffer.ReadString();
info.chargeList=buffer.ReadString();
info.firstChangeType=buffer.ReadSByte();
}
}    
    }
} 
