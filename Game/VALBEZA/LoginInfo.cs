/*
 * Plain record of an account id and name, a chargeList string and an sbyte flag.
 */
namespace VALBEZA
{
    public class LoginInfo
    {
        /*账户编码*/
        public int accountId;
        public string account;//LoginInfo.account   
        public string chargeList;//LoginInfo.chargeList   
        public sbyte firstChangeType;//LoginInfo.firstChangeType  第七天签到是否是有钱版的标志   
    }
}
