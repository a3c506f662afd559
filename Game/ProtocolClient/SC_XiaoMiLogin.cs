/*
 * Reads the same layout as SC_WXLogin: a presence byte, then the optional account info.
 */
using VALBEZA;

namespace ProtocolClient {

    public class SC_XiaoMiLogin: IReadMessage {
        public LoginInfo info;

        public SC_XiaoMiLogin(OutStream buffer) {
            sbyte infoSign = buffer.ReadSByte();
            // Sign 1 reads id, account, charge list and change type; any other value leaves info
            // null.
            if(infoSign == 1) {
                this.info = new LoginInfo();
                this.info.accountId = buffer.ReadInt();
                this.info.account = buffer.ReadString();
                this.info.chargeList = buffer.ReadString();
                this.info.firstChangeType = buffer.ReadSByte();
            }
        }

    }

}
